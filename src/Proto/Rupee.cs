/*
 * A pickup that, on its first bag call, plays a short pop animation, adds one to the bag's amount
 * and destroys itself.
 */
using DG.Tweening;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/Rupee")]
    public class Rupee : MonoBehaviour
    {
        public bool picked;

        void Start()
        {
            picked = false;
        }

        /// <summary>
        /// The picked guard makes repeat calls during the animation do nothing, so the bag counts
        /// this pickup once.
        /// </summary>
        void Bag(CharacterItem_Bag targetBag)
        {
            if (!picked)
            {
                picked = true;
                Sequence anim = DOTween.Sequence();
                // Rise 1 unit while scaling to 1.5 over 0.25s, then squash X to 0 over another
                // 0.25s; the amount only goes up after that, about 0.5s after the call.
                anim.Append(transform.DOMove(transform.position + Vector3.up, 0.25f).SetEase(Ease.OutExpo));
                anim.Join(transform.DOScale(1.5f, 0.25f).SetEase(Ease.OutExpo));
                anim.Append(transform.DOScaleX(0, 0.25f));
                anim.AppendCallback(() => { targetBag.currentAmount++; });
                anim.AppendCallback(() => { Destroy(gameObject); });
            }
        }
    }
}
