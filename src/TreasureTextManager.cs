using System;
using Bridavia;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The big text shown for a treasure or a feat: a localized message that fades in, stays and fades
/// out. Nothing is shown while the scene holds no manager.
/// </summary>
public class TreasureTextManager : MonoBehaviour
{
    private static TreasureTextManager instance;

    [SerializeField] private CanvasGroup panel;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private float displayTime = 3f;
    [SerializeField] private float fadeTime = .25f;

    private void Awake()
    {
        instance = this;
        panel.alpha = 0f;
    }

    /// <summary>
    /// The arguments fill the {0}, {1}... of the translation. A negative time stays the default
    /// display time; onHidden runs once the text has gone.
    /// </summary>
    public static void DisplayMessageByLocalizationKey(string key, float time = -1, Action onHidden = null, params string[] args)
    {
        if (instance == null)
            return;

        string message = Core.Get<ILocalizationService>().GetLocalizedString(key);
        instance.Display(args.Length > 0 ? string.Format(message, args) : message, time < 0 ? instance.displayTime : time, onHidden);
    }

    private void Display(string message, float time, Action onHidden)
    {
        text.text = message;
        panel.DOKill();
        DOTween.Sequence()
            .Append(panel.DOFade(1f, fadeTime))
            .AppendInterval(time)
            .Append(panel.DOFade(0f, fadeTime))
            .AppendCallback(() => onHidden?.Invoke())
            .SetTarget(panel);
    }
}
