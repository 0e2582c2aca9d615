/*
 * A one-shot switch: the first damage or trigger contact halves its width and sends an Activate
 * message to the target object. In the editor, a gizmo line joins the switch to its target.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/Switch")]
    public class Switch : MonoBehaviour
    {
        public GameObject target;

        /// <summary>
        /// Set on first use so later hits neither shrink the switch again nor re-send the message.
        /// </summary>
        private bool used;

        void Start()
        {
            // Forces the collider into trigger mode so overlaps call OnTriggerEnter2D instead of
            // colliding.
            GetComponent<Collider2D>().isTrigger = true;
        }

        void OnDamage(int amount)
        {
            if (!used)
            {
                used = true;
                // Halving only the X scale is the visible sign that the switch has been used.
                transform.localScale = new Vector3(transform.localScale.x * 0.5f, transform.localScale.y, transform.localScale.z);

                // DontRequireReceiver means a target with no Activate method gives no error; the
                // target itself is passed as the argument.
                target.SendMessage("Activate", target, SendMessageOptions.DontRequireReceiver);
            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            // Any overlap counts as one point of damage, so touching the switch works the same as
            // hitting it.
            OnDamage(1);
        }

        void OnDrawGizmos()
        {
            if (target != null)
            {
                // Drawn only in the editor scene view and only when a target is set.
                Gizmos.DrawLine(transform.position, target.transform.position);
            }
        }
    }
}
