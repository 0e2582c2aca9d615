// Stand-in for ProCamera2D's screen transitions: plain stand-in. An exit covers the screen and an
// enter uncovers it over their durations on the frame loop's unscaled time, calling the Started
// callbacks at once and the Ended callbacks set when they end; Clear uncovers at once. Step tells how covered it is.
using System;
using DG.Tweening;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        public float DurationEnter = .5f;
        public float DurationExit = .5f;

        public Action OnTransitionEnterStarted;
        public Action OnTransitionEnterEnded;
        public Action OnTransitionExitStarted;
        public Action OnTransitionExitEnded;

        /// <summary>Stand-in only: 1 while the screen is covered, 0 while it shows the game.</summary>
        public float Step { get; private set; }

        Tween transition;

        public void TransitionEnter()
        {
            OnTransitionEnterStarted?.Invoke();
            Transition(1f, 0f, DurationEnter, () => OnTransitionEnterEnded?.Invoke());
        }

        public void TransitionExit()
        {
            OnTransitionExitStarted?.Invoke();
            Transition(0f, 1f, DurationExit, () => OnTransitionExitEnded?.Invoke());
        }

        /// <summary>Stops any transition and leaves the screen uncovered, calling nothing.</summary>
        public void Clear()
        {
            transition?.Kill();
            Step = 0f;
        }

        void Transition(float from, float to, float duration, Action ended)
        {
            transition?.Kill();
            Step = from;
            transition = DOTween.To(() => Step, v => Step = v, to, duration).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => ended());
        }
    }
}
