/*
 * Runs the pause popup. SetPause freezes time through PlatformerPro's TimeManager, shows and
 * animates the popup and a dimmed background, and notifies the prototype service; Continue undoes
 * each of these steps. The paused state changes through the Paused property, Toggle, Step, the
 * popup buttons, the background button if there is one, and E_PauseProto events. Awake registers
 * this controller as the service's Pause.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Proto
{
    [AddComponentMenu("Proto/PauseController")]
    public class PauseController : MonoBehaviour {
        [SerializeField] float animationEnterTime = 0.5f, animationExitTime = 0.1f;
        /// <summary>
        /// Lazy delays the service lookup until ProtoService is first read, instead of doing it
        /// when the field is initialized.
        /// </summary>
        Lazy<Proto.Services.IPrototypeService> protoService = new Lazy<Proto.Services.IPrototypeService>(Bridavia.Core.Get<Proto.Services.IPrototypeService>);
        bool pause;
        [SerializeField] CanvasGroup canvasGroup;
        [SerializeField] GameObject structure;
        [SerializeField] Transform popup;
        [SerializeField] Image background;
        [SerializeField] Button continueButton, optionsButton, resetButton;
        [SerializeField]
        Selectable dummySelectable;
        IOptionsService options;
        
        public void Step() {
            // Step does nothing while this GameObject is inactive. If options are showing, it
            // closes them instead of unpausing.
            if (!Active) {
                return;
            }
            if (options.IsDisplayed) {
                options.Hide();
            }
            else {
                Toggle();
            }
        }

        public bool Paused {
            get {
                return pause;
            }
            set {
                // Acts only when the value changes, so assigning the current value triggers no
                // animation or notification.
                if (pause != value) {
                    if (value) {
                        SetPause();
                    }
                    else {
                        Continue();
                    }
                }
            }
        }

        public void Toggle() {
            Paused = !Paused;
        }

        /// <summary>
        /// Calls SetPause directly and skips the change check, so it replays the enter animation
        /// even when the game is already paused.
        /// </summary>
        public void Show() {
            SetPause();
        }

        public bool Active {
            get {
                return gameObject.activeSelf;
            }
            set {
                if (gameObject.activeSelf != value) {
                    gameObject.SetActive(value);
                }
            }
        }

        Proto.Services.IPrototypeService ProtoService => protoService.Value;

        private void Awake() {
            Bridavia.Core.Get<Proto.Services.IPrototypeService>().Pause = this;
            options = Bridavia.Core.Get<IOptionsService>();
            AddListeners();
        }

        void Start() {
            // The popup starts at zero scale and the background fully transparent, so the first
            // SetPause animates in from nothing.
            popup.localScale = Vector3.zero;
            background.color = new Color(background.color.r, background.color.g, background.color.b, 0);
        }

        void AddListeners() {
            continueButton.onClick.AddListener(Continue);
            optionsButton.onClick.AddListener(DisplayOptions);
            resetButton.onClick.AddListener(ResetProto);
            // The null-conditional skips hooking the background when it has no Button. If it does
            // have one, clicking it continues the game.
            background.GetComponent<Button>()?.onClick.AddListener(Continue);
            // When the options screen closes, the popup becomes interactive again and focus
            // returns to the options button.
            Bridavia.Core.Get<IEventService>().Subscribe<E_OnOptionsClosed>(gameObject, (e) => {
                SetCanvasGroupActive(true);
                optionsButton.Select();
            });
            Bridavia.Core.Get<IEventService>().Subscribe<E_PauseProto>(gameObject, (e) => {
                Paused = e.pause;
            });

        }

        void DisplayOptions() {
            options.DisplayOptions();
            SetCanvasGroupActive(false);
        }

        void SetCanvasGroupActive(bool active) {
            canvasGroup.interactable = active;
            canvasGroup.blocksRaycasts = active;
        }

        void ResetProto() {
            ProtoService.Reset();
            Continue();
        }

        void Continue() {
            pause = false;
            PlatformerPro.TimeManager.Instance.UnPause(true);
            SetCanvasGroupActive(false);
            ProtoService.NotifyUnpause();
            // Moves UI focus to a placeholder selectable so no popup button stays selected while
            // the game runs.
            dummySelectable.Select();
            // DOKill(true) completes any running tween first, so the new fade starts from that
            // tween's end value.
            background.DOKill(true);
            // SetUpdate(true) runs the fade on unscaled time. With the default animationEnterTime
            // of 0.5, it lasts 0.25 seconds.
            background.DOFade(0, animationEnterTime * 0.5f).SetUpdate(true);
            popup.DOKill(true);
            popup.DOScale(0f, animationExitTime).SetEase(Ease.Linear).OnComplete(() => {
                // The popup structure is hidden only after the shrink finishes.
                structure.SetActive(false);
            });
        }

        void SetPause() {
            PlatformerPro.TimeManager.Instance.Pause(true);
            structure.SetActive(true);
            SetCanvasGroupActive(true);
            continueButton.Select();
            ProtoService.NotifyPause();
            background.DOKill(true);
            // Fades to 0.8 alpha on unscaled time, so the fade still animates while TimeManager
            // has the game paused.
            background.DOFade(0.8f, animationEnterTime * 0.5f).SetUpdate(true);
            popup.DOKill(true);
            popup.DOScale(1f, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
            pause = true;
        }
    }
}
