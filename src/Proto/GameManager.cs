/*
 * Keeps a static reference to the scene's manager so ending triggers can call LoadEnding.
 * LoadEnding unlocks the ending in progression, records it in lastEnding and starts the camera
 * exit transition. When that transition ends, its callback passes control to the scene service's
 * GoToEnding.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/GameManager")]
    public class GameManager : MonoBehaviour {
        private IInputService input;
        private IProgressionService progression;
        ProCamera2DTransitionsFX transitions;
        /// <summary>
        /// Assigned in Awake. LoadEnding reads it, so some manager must have awoken before any
        /// ending loads.
        /// </summary>
        public static GameManager instance;
        public EndingTypes lastEnding;
        Sequence sequence;

        void Awake() {
            transitions = ProCamera2D.Instance.GetComponent<ProCamera2DTransitionsFX>();
            transitions.OnTransitionExitEnded = Bridavia.Core.Get<ISceneService>().GoToEnding;

            instance = this;
            
            this.input = Bridavia.Core.Get<IInputService>();
            this.progression = Bridavia.Core.Get<IProgressionService>();
        }

        public static void LoadEnding(EndingTypes endingType)
        {
            instance.progression.UnlockProtoEnding(endingType);
            Debug.Log("Loading ending: " + endingType.ToString());
            instance.lastEnding = endingType;
            instance.transitions.TransitionExit();
        }
    }
}
