// Stand-in for ProCamera2D's letterbox extension: plain stand-in. Amount is the share of the screen
// height each bar covers; TweenTo moves it on the frame loop's scaled time. Nothing is drawn.
using DG.Tweening;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DLetterbox : MonoBehaviour
    {
        public float Amount;

        Tween tween;

        public void TweenTo(float targetAmount, float duration)
        {
            tween?.Kill();
            tween = DOTween.To(() => Amount, v => Amount = v, targetAmount, duration);
        }
    }
}
