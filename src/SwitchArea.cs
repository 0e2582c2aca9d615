/*
 * A one-shot switch. In EnterAndExit mode it fires on enter; in Stay mode it fires on stay once
 * the base class's delay allows. The first use sends messageToSend to the target via SendMessage,
 * and target falls back to this object in Reset and Start.
 */
using UnityEngine;

public class SwitchArea : TriggerArea
{
    public string messageToSend = "Activate_";

    public GameObject target;

    protected bool used;

    void Reset()
    {
        target = gameObject;
    }

    void Start()
    {
        if (target == null)
        {
            target = gameObject;
        }
    }

    protected override void OnTriggerEnterAction(Collider2D collision)
    {
        if (TriggerType.EnterAndExit == triggerType)
        {
            UseSwitch();
        }
    }

    protected override void OnTriggerStayAction(Collider2D collider)
    {
        if (TriggerType.Stay == triggerType)
        {
            UseSwitch();
        }
    }

    protected virtual void UseSwitch()
    {
        if (!used)
        {
            used = true;
            // The target object itself is passed as the argument, and DontRequireReceiver avoids
            // an error when no method matches.
            target.SendMessage(messageToSend, target, SendMessageOptions.DontRequireReceiver);
        }
    }
}
