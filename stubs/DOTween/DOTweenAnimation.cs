// Stand-in for DOTween Pro's DOTweenAnimation component (an inspector-configured tween): plain
// stand-in that records whether it was last played forward or backwards; a restart ends after its
// duration on the frame loop and calls onComplete.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public UnityEvent onComplete = new UnityEvent();

        Sequence restart;

        public bool PlayedBackwards { get; private set; }
        public bool Playing { get; private set; }

        public void DOPlayForward() { Playing = true; PlayedBackwards = false; }
        public void DOPlayBackwards() { Playing = true; PlayedBackwards = true; }

        public void DORestart()
        {
            DOPlayForward();
            restart?.Kill();
            restart = DOTween.Sequence().AppendInterval(duration).AppendCallback(() =>
            {
                Playing = false;
                onComplete.Invoke();
            });
        }
    }
}
