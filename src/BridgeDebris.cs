/*
 * Throws a debris piece along a random arc with one DOTween sequence, then destroys it when the
 * sequence ends. All tweens start together except the fall and the shrink, which start partway
 * through the flight time t.
 */
using DG.Tweening;
using UnityEngine;

public class BridgeDebris : MonoBehaviour
{
    void Start()
    {
        Sequence s = DOTween.Sequence();
        float h = Random.Range(1f, 2f);
        float t = Random.Range(0.5f, 2f);
        s.Insert(0f, transform.DOMoveX(transform.position.x + Random.Range(-5f, 5f), t*2.5f).SetEase(Ease.Linear));
        s.Insert(0f, transform.DORotate(Vector3.forward * Random.Range(-90f, 90f), t, RotateMode.Fast).SetEase(Ease.OutQuad));
        s.Insert(0f, transform.DOMoveY(transform.position.y + h, t*0.5f).SetEase(Ease.OutQuad));
        // The fall target is worked out from the starting y, not from the peak, so it ends 2h
        // below the start. For example, h = 1.5 rises 1.5 and then drops to 3 below the start.
        s.Insert(t * 0.5f, transform.DOMoveY(transform.position.y - h*2, t*0.5f).SetEase(Ease.InQuad));
        s.Insert(t * 0.95f, transform.DOScale(0, t * 0.05f).SetEase(Ease.InQuad));

        s.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }


}
