/*
 * Abstract base for 2D trigger zones that forwards Unity trigger callbacks to virtual hooks when
 * triggerType matches and every requirement passes. EnterAndExit forwards enter and exit. Stay
 * forwards each stay callback once stayTime seconds have passed since the last enter or exit; a
 * negative stayTime means immediately. In the editor it also draws box gizmos and can snap the
 * transform to half units.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[RequireComponent(typeof(Collider2D))]
public abstract class TriggerArea : SerializedMonoBehaviour
{
    public Color areaColor = new Color(0f, 1f, 0f, 0.5f);
    public List<ITriggerRequirement> triggerRequirements;
    public TriggerType triggerType;

    /// <summary>
    /// Starts at MaxValue so that, with stayTime &gt;= 0, Time.time - enterTime is negative and
    /// Stay cannot fire before an enter. It is one shared value for all colliders.
    /// </summary>
    float enterTime = float.MaxValue;
    public float stayTime = -1.0f;

    void OnTriggerEnter2D(Collider2D collider)
    {
        enterTime = Time.time;
        if ((TriggerType.EnterAndExit == triggerType) && requirementsAreMet)
        {
            OnTriggerEnterAction(collider);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Exit also restarts the timer, so any collider entering or leaving resets the stay delay
        // for all.
        enterTime = Time.time;
        if (TriggerType.EnterAndExit == triggerType && requirementsAreMet)
        {
            OnTriggerExitAction(collider);
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (TriggerType.Stay == triggerType)
        {
            // Example: stayTime 2 and an enter at time 10 let stay actions fire only after time
            // 12.
            if (stayTime < 0 || (Time.time - enterTime) > stayTime)
            {
                if (requirementsAreMet)
                {
                    OnTriggerStayAction(collider);
                }
            }
        }
    }

    protected virtual void OnTriggerStayAction(Collider2D collider) { }
    protected virtual void OnTriggerEnterAction(Collider2D collider) { }
    protected virtual void OnTriggerExitAction(Collider2D collider) { }

    protected bool requirementsAreMet
    {
        get
        {
            // A null or empty list counts as met; the loop does not stop early, so every
            // requirement's CheckRequirement runs.
            bool requirementsMet = true;

            if (triggerRequirements != null)
            {
                foreach (var requirement in triggerRequirements)
                {
                    if (!requirement.CheckRequirement())
                    {
                        requirementsMet = false;
                    }
                }
            }
            return requirementsMet;
        }
    }

    protected virtual void OnDrawGizmos()
    {
        if (Application.isEditor)
        {
            // Exact type match, so other collider shapes draw no gizmo.
            if (trigger.GetType() == typeof(BoxCollider2D))
            {
                Gizmos.color = areaColor;
                BoxCollider2D boxTrigger = GetComponent<BoxCollider2D>();
                // Size is scaled by local scale, but the offset is not scaled and rotation is
                // ignored.
                var boxSize = new Vector3(boxTrigger.size.x * transform.localScale.x, boxTrigger.size.y * transform.localScale.y, 0.2f);
                Gizmos.DrawCube(transform.position + (Vector3)boxTrigger.offset, boxSize);
            }
        }
    }

    Collider2D trigger_;

    /// <summary>
    /// Looks up the Collider2D on first use and caches it.
    /// </summary>
    Collider2D trigger
    {
        get
        {
            if (trigger_ == null)
            {
                trigger_ = GetComponent<Collider2D>();
            }
            return trigger_;
        }
    }

    public bool fitPosition;

    void OnDrawGizmosSelected()
    {
        if (!Application.isPlaying)
        {
            if (fitPosition)
            {
                // Rounds to the nearest 0.5 while selected outside play mode; for example, 1.3
                // becomes 1.5 and 1.2 becomes 1.0.
                transform.position = new Vector3(Mathf.Round(transform.position.x / 0.5f) * 0.5f, Mathf.Round(transform.position.y / 0.5f) * 0.5f, Mathf.Round(transform.position.z / 0.5f) * 0.5f);
                transform.localScale = new Vector3(Mathf.Round(transform.localScale.x / 0.5f) * 0.5f, Mathf.Round(transform.localScale.y / 0.5f) * 0.5f, Mathf.Round(transform.localScale.z / 0.5f) * 0.5f);
            }
        }
    }
}
