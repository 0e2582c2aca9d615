// Stand-in for DOTween Pro's DOTweenAnimation component (an inspector-configured tween): plain
// stand-in that records whether it was last played forward or backwards.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool PlayedBackwards { get; private set; }
        public bool Playing { get; private set; }

        public void DOPlayForward() { Playing = true; PlayedBackwards = false; }
        public void DOPlayBackwards() { Playing = true; PlayedBackwards = true; }
    }
}
