using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The narration of the final ending: each text fades in until it is told to vanish.
/// </summary>
public class EndGameNarrativeManager : MonoBehaviour
{
    private static EndGameNarrativeManager instance;

    [SerializeField] private CanvasGroup panel;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private float fadeTime = .5f;

    private void Awake()
    {
        instance = this;
        panel.alpha = 0f;
    }

    public static void Narrate(string narration)
    {
        instance.text.text = narration;
        instance.Fade(1f);
    }

    public static void Vanish()
    {
        instance.Fade(0f);
    }

    private void Fade(float alpha)
    {
        panel.DOKill();
        panel.DOFade(alpha, fadeTime);
    }
}
