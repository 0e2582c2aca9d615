/*
 * Makes the inherited protected unlock callable from outside the component.
 */
using UnityEngine;

public class GenericOptionalProgressionComponent : OptionalProgressionComponent
{
    public void TriggerUnlock()
    {
        Unlock();
    }
}
