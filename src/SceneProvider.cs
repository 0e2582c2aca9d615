using System;
using Sirenix.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Central scene navigation. Change persists all databases, starts a SceneManager load and records
/// the new scene, optionally under another type, and the CurrentScene setter moves the old value
/// into PreviousScene. Flow methods such as ExitGameplay, ExitEnding and TryShowGallery choose the
/// next scene from unlocked endings, respawns and the previous scene, and subclasses override the
/// virtual ones. Each Unity sceneLoaded raises onSceneChanged with the recorded CurrentScene.
/// </summary>
public class SceneProvider : ISceneService
{
    #region EVENTS
    public event Action<SceneData> onSceneChanged;
    #endregion

    #region FIELDS
    private SceneData currentScene;
    private SceneData nextScene;
    protected IProgressionService progression;
    private ISessionService session;
    #endregion
    #region PROPERTIES
    public SceneFamilies SceneFamily
    {
        get => scenes.CurrentFamily;
        set => scenes.CurrentFamily = value;
    }
    public SceneData PreviousScene { get; private set; }
    public SceneData CurrentScene
    {
        get => currentScene;
        private set
        {
            PreviousScene = CurrentScene;
            currentScene = value;
        }
    }
    public bool GalleryOnlyView { get; private set; }
    #endregion
    #region CONSTRUCTOR
    public SceneProvider()
    {
        progression = Bridavia.Core.Get<IProgressionService>();
        session = Bridavia.Core.Get<ISessionService>();
        //scene loading event
        SceneManager.sceneLoaded += (Scene, sceneMode) => onSceneChanged?.Invoke(CurrentScene);
        // Replaces the empty collection from the field initializer with the one from the scene
        // model asset.
        scenes = Resources.Load<ScenesScriptableModel>("DataModels/SceneModel").scenes;
        // Reading scenes.CurrentScene also sets the family to the one holding the active scene.
        CurrentScene = scenes.CurrentScene;
        // Reset after the setter has copied the default currentScene into PreviousScene.
        PreviousScene = SceneData.Undefined;
    }
    #endregion

    #region METHODS

    /// <summary>
    /// CurrentScene changes only when the loader activates the scene, and scenes[scene] is read
    /// then, using the family current at that moment.
    /// </summary>
    public SceneAsyncLoader GetAsyncLoader(SceneTypes scene)
    {
        var loader = scenes.GetAsyncLoader(scene);
        loader.onSceneActivated += () => CurrentScene = scenes[scene];
        return loader;
    }

    /// <summary>
    /// With no ending unlocked the player returns to the title; otherwise to an editable gallery.
    /// </summary>
    public void ExitGameplay()
    {
        session.ResetRespawnUses();
        if (progression.UnlockedEndingsCount == 0)
        {
            GoToTitle();
        }
        else
        {
            GoToGallery(false);
        }
    }
    /// <summary>
    /// Players with any unlocked ending start in the editable gallery; others go straight into a
    /// run through the loading scene.
    /// </summary>
    public void StartGame()
    {
        if (progression.UnlockedEndingsCount > 0) GoToGallery(false);
        else GoToGameplayAsync();
    }
    private readonly SceneFamilyCollection scenes = new SceneFamilyCollection();


    public virtual void ExitGallery() => GoToGameplayAsync(); //go to gameplay new run
    /// <summary>
    /// An available respawn is counted as used and leads to the WhistleOfTime scene; without one,
    /// TryShowGallery decides.
    /// </summary>
    public virtual void ExitEnding()
    {
        if (session.HasRespawn())
        {
            session.IncreaseRespawnUses();
            Change(SceneTypes.WhistleOfTime);
        }
        else
        {
            TryShowGallery();
        }
    }
    /// <summary>
    /// Both branches clear respawn data before leaving and respawn uses after. With all endings
    /// discovered and not coming from the gallery, a new run starts. Otherwise the gallery opens
    /// read-only unless the previous scene was the gallery.
    /// </summary>
    public void TryShowGallery()
    {
        if (session.HasAllEndingsUnlockedDiscovered() && !PreviousScene.HasSame(SceneTypes.Galery, SceneFamilies.Main))
        {
            session.ResetRespawnData();
            GoToGameplayAsync();
            session.ResetRespawnUses();
        }
        else
        {
            session.ResetRespawnData();
            GoToGallery(!PreviousScene.HasSame(SceneTypes.Galery, SceneFamilies.Main));
            session.ResetRespawnUses();
        }
    }
    public void GoToGallery(bool @readonly)
    {
        GalleryOnlyView = @readonly;
        Change(SceneTypes.Galery);
    }
    public void GoToPrototype() => Change(SceneTypes.ProtoLoading);

    public void GoToInitialScreen() => Change(SceneTypes.InitialScreen);

    /// <summary>
    /// Loads the Loading scene but records Gameplay, so scene checks during the loading screen
    /// already see Gameplay.
    /// </summary>
    public virtual void GoToGameplayAsync() => Change(SceneTypes.Loading, SceneTypes.Gameplay);
    public void GoToGameplay() => Change(SceneTypes.Gameplay);
    public void GoToEnding() => Change(SceneTypes.Ending);
    public void GoToTitle() => Change(SceneTypes.Title);
    public void GoToWhistleOfTime() => Change(SceneTypes.WhistleOfTime);
    public void GoTo(SceneTypes scene) => Change(scene);

    /// <summary>
    /// Databases are persisted before the load starts. The SceneData is built before loading, with
    /// the current family. Example: Change(Loading, Gameplay) loads Loading and sets CurrentScene
    /// to Gameplay.
    /// </summary>
    public void Change(SceneTypes scene, SceneTypes overrideSceneType = SceneTypes.Undefined)
    {
        Bridavia.Core.Log.Debug($"Going to {scene} scene");
        DatabaseUtils.PersistAllDatabases();
        var sceneData = scenes[scene];
        scenes.Load(scene);

        //if sceneType is different, go to "alternative" the sceneType if defined
        if (overrideSceneType == SceneTypes.Undefined)
        {
            CurrentScene = sceneData;
        }
        else
        {
            CurrentScene = scenes[overrideSceneType];
        }
    }
    #endregion
}
