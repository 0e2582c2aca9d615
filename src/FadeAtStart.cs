/*
 * On Start, runs the enter transition of the ProCamera2D transitions effect, which must be on the
 * same GameObject.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class FadeAtStart : MonoBehaviour
{
    private ProCamera2DTransitionsFX transition;

    private void Start()
    {
        transition = GetComponent<ProCamera2DTransitionsFX>();
        transition.TransitionEnter();
    }
}
