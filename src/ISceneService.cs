/*
 * Scene navigation contract: GoTo and named shortcuts switch scenes, the Exit calls leave gallery,
 * ending or gameplay, and onSceneChanged hands listeners a SceneData. The current and previous
 * scenes stay readable, GetAsyncLoader gives a loader per scene type, and the scene family is
 * settable.
 */
using System;
using UnityEngine;

public interface ISceneService
{
    event Action<SceneData> onSceneChanged;

    bool GalleryOnlyView { get; }

    SceneFamilies SceneFamily { get; set; }

    SceneData PreviousScene { get; }
    SceneData CurrentScene { get; }
    SceneAsyncLoader GetAsyncLoader( SceneTypes scene );

    void GoTo( SceneTypes scene );
    void GoToInitialScreen();
    void GoToTitle();
    void GoToGallery( bool interactable );
    void GoToGameplayAsync();
    void GoToGameplay();
    void GoToEnding();
    void GoToWhistleOfTime();
    void GoToPrototype();
    void ExitGallery();
    void ExitEnding();
    void ExitGameplay();
    void StartGame();
    void TryShowGallery();
}
