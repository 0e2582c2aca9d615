/*
 * At Awake, subscribes so that each event of the configured event's runtime type calls the
 * inherited Alter.
 */
using UnityEngine;

public class AlterWithEvent : AlterWithRestrictions
{
    [SerializeField] IEvent eventType;

    void Awake()
    {
        Bridavia.Core.Get<IEventService>().Subscribe(gameObject, eventType.GetType(), ()=> { Alter(); });
    }
}
