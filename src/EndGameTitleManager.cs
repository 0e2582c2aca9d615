using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>
/// The title cards of the final ending: a title fades in, stays its time and fades out.
/// </summary>
public class EndGameTitleManager : MonoBehaviour
{
    private static EndGameTitleManager instance;

    [SerializeField] private CanvasGroup panel;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private float fadeTime = .5f;

    private void Awake()
    {
        instance = this;
        panel.alpha = 0f;
    }

    /// <summary>
    /// The fades are part of the time, so the card is gone when it has passed.
    /// </summary>
    public static void ShowTitle(LocalizedString text, float time)
    {
        instance.title.text = text;
        instance.panel.DOKill();
        DOTween.Sequence()
            .Append(instance.panel.DOFade(1f, instance.fadeTime))
            .AppendInterval(Mathf.Max(0f, time - 2f * instance.fadeTime))
            .Append(instance.panel.DOFade(0f, instance.fadeTime))
            .SetTarget(instance.panel);
    }
}
