/*
 * Runs the prototype scene family: it switches scenes in and out of the Prototype family, shows
 * and steps a pause controller while that family is loaded, and relays pause and unpause
 * notifications as events. The constructor gets the scene and input services from Core, subscribes
 * to scene changes and registers Update with GlobalUpdate. The scene-change handler, DisplayPause
 * and Update all use the pause controller, so Pause must be set before any of them runs.
 */
using System;
using Bridavia;
using RSG;
using UnityEngine;

namespace Proto.Services
{
    public class PrototypeProvider : IPrototypeService
    {
        private PauseController pause;

        public PauseController Pause
        {
            // On assignment the controller is shown only if the current scene is already a
            // Prototype scene, and it always starts unpaused.
            set
            {
                pause = value;
                pause.gameObject.SetActive(Loaded);
                pause.Paused = false;
            }
        }

        #region Listeners
        private readonly ISceneService scenes;
        private readonly IInputService input;
        #endregion

        #region IPrototypeService implementation
        public event Action onPause;
        public event Action onUnpause;

        /// <summary>
        /// Read from the current scene's family, not from the SceneFamily setting that Initialize
        /// and Shutdown change.
        /// </summary>
        public bool Loaded => scenes.CurrentScene.family == SceneFamilies.Prototype;
        #endregion

        public PrototypeProvider()
        {
            scenes = Core.Get<ISceneService>();
            input = Core.Get<IInputService>();

            AddListeners();

            GlobalUpdate.Add(Update);
        }

        #region Listeners
        private void AddListeners()
        {
            // On every scene change the pause controller is made active for Prototype scenes and
            // inactive for any other family.
            scenes.onSceneChanged += (SceneData data) =>
            {
                pause.Active = data.family == SceneFamilies.Prototype;
            };
        }
        #endregion

        #region IPrototypeService implementation
        public void Initialize()
        {
            // Loads the prototype scene first, then marks Prototype as the active scene family.
            scenes.GoToPrototype();
            scenes.SceneFamily = SceneFamilies.Prototype;
        }

        public void DisplayPause()
        {
            if(Loaded)
                pause.Show();
        }

        public void Shutdown()
        {
            // Sets the family back to Main before going to the gallery, the reverse of Initialize.
            scenes.SceneFamily = SceneFamilies.Main;
            scenes.GoToGallery(false);
        }

        public void Reset()
        {
            // Outside the prototype this does nothing; inside, it goes back to the title scene.
            if(Loaded)
                scenes.GoToTitle();
        }
        #endregion

        #region Update
        private void Update()
        {
            // Polled on each global update tick; a pause press only steps the controller while a
            // Prototype scene is loaded.
            if (input.PauseDown && Loaded)
            {
                pause.Step();
            }
        }
        #endregion

        #region Notifyers
        public void NotifyPause()
        {
            // The null-conditional call means raising with no subscribers does nothing.
            onPause?.Invoke();
        }

        public void NotifyUnpause()
        {
            onUnpause?.Invoke();
        }
        #endregion
    }
}
