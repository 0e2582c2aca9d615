/*
 * Plays a one-time pickup animation: the rupee rises one unit while growing to 1.5 scale over 0.25
 * s, then squashes its X scale to zero. After that it adds one rupee to the given bag and destroys
 * itself.
 */
using DG.Tweening;
using UnityEngine;

public class Rupee : MonoBehaviour
{
    public bool picked;

    void Start()
    {
        picked = false;
    }

    public void Pick(CharacterItem_Bag targetBag)
    {
        if (!picked)
        {
            // Set before the tween starts, so repeated `Pick` calls during the animation add
            // nothing.
            picked = true;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOMove(transform.position + Vector3.up, 0.25f).SetEase(Ease.OutExpo));
            sequence.Join(transform.DOScale(1.5f, 0.25f).SetEase(Ease.OutExpo));
            sequence.Append(transform.DOScaleX(0f, 0.25f));
            sequence.AppendCallback(() => targetBag.AddRupees(1));
            sequence.AppendCallback(() => Destroy(gameObject));
        }
    }
}
