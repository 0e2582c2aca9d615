/*
 * Scene provider that gates gameplay on lives when the full game is not owned. Starting a run
 * spends a life and then decides, possibly twice, between gameplay and the life scene. Leaving the
 * gallery or an ending also falls back to the life scene for players without the full game.
 */
using UnityEngine;

public class FreeGameSceneProvider : SceneProvider
{
    #region FIELDS
    #endregion
    #region PROPERTIES
    private ILifeService Life => Bridavia.Core.Get<ILifeService>();
    private ILifeSceneService LifeScene => Bridavia.Core.Get<ILifeSceneService>();
    private ISessionService Session => Bridavia.Core.Get<ISessionService>();
    private IIAPService IAP => Bridavia.Core.Get<IIAPService>();
    #endregion
    #region METHODS
    /// <summary>
    /// ContinueCheckingLife runs once right away and again from the Decrease callback when a life
    /// is spent; its scene guards keep the second run from loading a scene already reached.
    /// </summary>
    public override void GoToGameplayAsync()
    {
        Life.MatchSpoofWithReal();
        Life.SpoofedLife--; //skip warnings
        // Captured before any decrease, so a player who started on exactly one life still counts
        // as last after Decrease takes it.
        var last = Life.Metadata.data.current == 1;
        ContinueCheckingLife();

        if (Life.Has && !Session.HasRespawn())
        {
            //decrase life
            Life.Decrease(ContinueCheckingLife);
        }

        void ContinueCheckingLife()
        {
            // Gameplay is allowed when lives remain, the full game is owned, or the final life was
            // just used; for example current 1, then Has false, still enters gameplay.
            if ((last && !Life.Has) || Life.Has || IAP.HasFullGame)
            {
                if (!CurrentScene.HasSame(SceneTypes.Gameplay, SceneFamilies.Main))
                {
                    base.GoToGameplayAsync();
                }
            }
            else
            {
                if (!CurrentScene.HasSame(SceneTypes.Life, SceneFamilies.Main))
                {
                    LifeScene.Enter();

                }
            }
        }
    }
    /// <summary>
    /// Only a player without the full game who is in a read-only gallery is sent to the life scene;
    /// everyone else starts a new run through the base method.
    /// </summary>
    public override void ExitGallery()
    {
        if (IAP.HasFullGame || !GalleryOnlyView) { base.ExitGallery(); return; }
        LifeScene.Enter();
    }
    /// <summary>
    /// Without the full game, with all endings discovered, not coming from the gallery and no
    /// respawn left, the player goes to the life scene instead of the base respawn or gallery flow.
    /// </summary>
    public override void ExitEnding()
    {
        if (!IAP.HasFullGame && Session.HasAllEndingsUnlockedDiscovered())
        {
            if (!PreviousScene.HasSame(SceneTypes.Galery, SceneFamilies.Main))
            {
                if (!Session.HasRespawn())
                {
                    LifeScene.Enter();
                    return;
                }
            }
        }

        base.ExitEnding();
    }
    #endregion
}
