using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProgressStar : MonoBehaviour
{
    private void Start()
    {
        // Sibling index 0 maps to ending value 1, so the order of the stars must follow the
        // Proto.EndingTypes order, whose names the legacy prototype saves used as keys.
        if (PlayerPrefs.GetInt(((Proto.EndingTypes)(transform.GetSiblingIndex() + 1)).ToString()) == 1)
        {
            // Each star starts 0.01 seconds after the previous one, giving a quick ripple.
            var delayTime = transform.GetSiblingIndex() * 0.01f;

            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(delayTime);
            sequence.Append(transform.DOScale(0, 0.1f).SetEase(Ease.InBack));
            sequence.AppendCallback(() =>
            {
                GetComponent<Image>().color = Color.white;
                transform.localScale = Vector3.zero;
            });
            sequence.Append(transform.DOScale(1, 0.3f).SetEase(Ease.OutBack));
            // The endless wobble starts after a random delay of up to one second, so the stars do
            // not move in step.
            sequence.AppendCallback(()=> transform.DOPunchRotation(Vector3.forward * 15, 2, 2).SetLoops(-1).SetDelay(Random.value));
        }
    }
}
