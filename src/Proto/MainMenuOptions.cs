/*
 * Runs the main menu. It wires the play and exit buttons, plays the camera entry transition only
 * on a first visit and makes the buttons non-interactive while the prototype service reports a
 * pause. Play fades the fader canvas group in over half a second and then asks the scene service
 * for gameplay. Exit runs the camera exit transition and shuts the prototype service down when it
 * ends. A shared fading flag lets only the first of these calls act.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Proto.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Proto
{
    [AddComponentMenu("Proto/MainMenuOptions")]
    public class MainMenuOptions : MonoBehaviour {

        /// <summary>
        /// Static, so the value survives reloading the menu scene. Exit sets it back to true so the
        /// next menu load plays the entry transition again.
        /// </summary>
        static bool firstTime = true; 
        ProCamera2DTransitionsFX transitions;
        public CanvasGroup buttonGroup;
        public Button playButton, exitButton;
        public LoadingScreen gameplayLoader;
        public CanvasGroup fader;

        ISceneService sceneService;
        IPrototypeService protoService;
        bool fading;

        void Awake() {
            sceneService = Bridavia.Core.Get<ISceneService>();
            protoService = Bridavia.Core.Get<IPrototypeService>();

            transitions = ProCamera2D.Instance.GetComponent<ProCamera2DTransitionsFX>();
        }

        void OnPause() {
            buttonGroup.interactable = false;
        }
        
        void OnUnpause() {
            buttonGroup.interactable = true;
            // Unpausing returns focus to the play button so keyboard or pad navigation works
            // again.
            SelectPlayButton();
        }

        void SelectPlayButton() {
            StartCoroutine(SelectPlayButtonCoroutine());
        }

        IEnumerator SelectPlayButtonCoroutine() {
            // Waits one frame before selecting the play button.
            yield return null;
            playButton.Select();
        }
        
        void Start() {
            SubscritbeListeners();
            SetInitialTransition();
            SelectPlayButton();
        }

        /// <summary>
        /// Removes the handlers added in SubscritbeListeners so the service no longer calls into a
        /// destroyed menu.
        /// </summary>
        private void OnDestroy() {
            protoService.onPause -= OnPause;
            protoService.onUnpause -= OnUnpause;
        }

        void SubscritbeListeners() {
            protoService.onPause += OnPause;
            protoService.onUnpause += OnUnpause;
            
            playButton.onClick.AddListener(Play);
            exitButton.onClick.AddListener(Exit);
        }

        void SetInitialTransition() {
            if (firstTime) {
                transitions.TransitionEnter();
                firstTime = false;
            }
            else {
                // On later visits the transition overlay is cleared instead of being played.
                transitions.Clear();
            }
        }

        public void Play()
        {
            if (fading)
            {
                return;
            }
            fading = true;
            Sequence s = DOTween.Sequence();
            s.Append(fader.DOFade(1, 0.5f));
            s.AppendCallback(sceneService.GoToGameplay);
        }
        
        public void Exit() {
            if (fading) {
                return;
            }
            fading = true;
            // Replaces any exit-end callback set earlier on the shared transitions component, so
            // this exit ends in a shutdown.
            transitions.OnTransitionExitEnded = () => {
                firstTime = true;
                protoService.Shutdown();
            };
            transitions.TransitionExit();
        }

        
    }
}
