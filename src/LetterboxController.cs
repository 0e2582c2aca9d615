/*
 * Extends the ProCamera2D letterbox with an off amount (x), an on amount (y) and a duration.
 * Activate and Deactivate start the tween and then raise OnLetterboxAction with the new state,
 * which LetterBoxPanel uses to follow the bars.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class LetterboxController : ProCamera2DLetterbox
{
    public Vector2 letterboxRange;
    public float animationTime;

    public event Action<bool> OnLetterboxAction;
    public void Set(bool value = true)
    {
        if (value)
        {
            Activate();
        }
        else
        {
            Deactivate();
        }
    }

    public void Activate()
    {
        TweenTo(letterboxRange.y, animationTime);
        if (OnLetterboxAction != null)
        {
            OnLetterboxAction(true);
        }
    }

    public void Deactivate()
    {
        TweenTo(letterboxRange.x, animationTime);
        if (OnLetterboxAction != null)
        {
            OnLetterboxAction(false);
        }
    }
}
