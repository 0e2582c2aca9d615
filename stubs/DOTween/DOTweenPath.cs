// Stand-in for DOTween Pro's DOTweenPath component (a path drawn in the inspector): working
// replacement for what the game uses — its waypoints, duration and ease curve, and DOPlay, which
// moves the object through the waypoints in that time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;
        public AnimationCurve easeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        public void DOPlay() => transform.DOPath(wps.ToArray(), duration).SetEase(Ease.Linear);
    }
}
