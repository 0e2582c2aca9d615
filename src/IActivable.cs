/*
 * Contract for activating a game object together with a condition callback that governs its
 * deactivation.
 */
using System;
using UnityEngine;

public interface IActivable
{
    void Activate( GameObject gameObject, Func< bool > deactivateCondition );
}
