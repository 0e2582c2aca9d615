/*
 * A trap door that swings open once when damaged, rotating its parent hinge back to zero rotation
 * with a bouncing ease.
 */
using DG.Tweening;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/TrapDoor")]
    public class TrapDoor : MonoBehaviour
    {
        /// <summary>
        /// Seconds the hinge takes to swing open.
        /// </summary>
        public float fallTime = 1.5f;

        private bool folded = true;
        private Transform jointTransform;

        void Start()
        {
            // The parent transform acts as the hinge, so the door must be a child of the object
            // that rotates.
            jointTransform = transform.parent;
        }

        void OnDamage(int amount)
        {
            if (folded)
            {
                // Rotating to Vector3.zero means the door's resting open pose is the parent's zero
                // rotation; the folded flag stops later damage from starting it again.
                jointTransform.DORotate(Vector3.zero, fallTime, RotateMode.Fast).SetEase(Ease.OutBounce);
                folded = false;
            }
        }
    }
}
