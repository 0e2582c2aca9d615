/*
 * A destructible object: damage lowers its health, and at zero or below it turns off its collider,
 * shrinks away over 0.2s and is destroyed.
 */
using DG.Tweening;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/Slashable")]
    public class Slashable : MonoBehaviour
    {
        /// <summary>
        /// Starts at 1, so by default any positive damage destroys it.
        /// </summary>
        public int health = 1;

        void OnDamage(int amount)
        {
            health -= amount;
            if (health <= 0)
            {
                Sequence anim = DOTween.Sequence();
                anim.AppendCallback(() =>
                {
                    // The collider goes off first, so nothing can hit the object again while it
                    // shrinks.
                    GetComponent<BoxCollider2D>().enabled = false;
                });
                anim.Append(transform.DOScale(0, 0.2f));
                anim.AppendCallback(() => { Destroy(gameObject); });
            }
        }
    }
}
