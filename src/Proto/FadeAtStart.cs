/*
 * Plays the entering transition of the ProCamera2D transitions effect on this same object once,
 * when the scene starts.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/FadeAtStart")]
    public class FadeAtStart : MonoBehaviour
    {
        ProCamera2DTransitionsFX transition;
        void Start()
        {
            transition = GetComponent<ProCamera2DTransitionsFX>();
            transition.TransitionEnter();
        }
    }
}
