/*
 * Shows the progression percentage and animates each increase. Awake subscribes to the progression
 * service's change event. When a new value exceeds the last one, the handler writes the new
 * percentage, flashes the main label white, and floats a yellow "+N%" label upward while scaling
 * and fading it. The increase is measured against previousValue, which is updated only after
 * Refresh has run.
 */
using DG.Tweening;
using System;
using UnityEngine;
using TMPro;

public class ProgressText : MonoBehaviour
{
    private static readonly string endingsUnlockedFormat = "{0}%";

    [SerializeField]
    private TextMeshProUGUI endingsUnlocked;
    public TextMeshProUGUI addPercentajeText;
    public Ease addPercentajeEase = Ease.OutQuad;
    public float addPercentajeFinalPosition;
    public float animationTime;
    public float colorStayTime;
    [Header("Punch")]
    public Vector3 targetScale;
    // When the text animation will start fading
    [Range(0,1)]
    public float fadingAtAnimationTime;

    private Color originalColor;
    private int previousValue;
    private float initialAddPercentajeY;
    private RectTransform addPercentajeTransform;
    private Sequence sequence;

    /// <summary>
    /// The service is looked up on every access, so Awake and OnDestroy each fetch it afresh.
    /// </summary>
    private IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();

    private void Awake()
    {
        Progression.onProgressionValueChanged += OnProgressionValueChanged;

        originalColor = endingsUnlocked.color;
        previousValue = Progression.ProgressionValue;
        addPercentajeTransform = addPercentajeText.transform as RectTransform;
        initialAddPercentajeY = addPercentajeTransform.anchoredPosition.y;

        SetPercentaje(previousValue);
    }

    private void OnProgressionValueChanged(int value)
    {
        Refresh(value);
        previousValue = value;
    }

    public void Refresh(int value)
    {
        // A value that is equal or lower changes nothing, not even the label text.
        if (value > previousValue)
        {    
            // Kill(true) completes the running sequence, which runs its callback that restores the
            // label color, before the new animation resets everything.
            sequence?.Kill(true);

            addPercentajeTransform.transform.localScale = Vector3.one;
            addPercentajeTransform.anchoredPosition = new Vector2(addPercentajeTransform.anchoredPosition.x, initialAddPercentajeY);
            addPercentajeText.color = Color.yellow;
            addPercentajeText.text = string.Format("+{0}%", value - previousValue);
            endingsUnlocked.color = Color.white;
            SetPercentaje(value);

            sequence = DOTween.Sequence();
            sequence.Append(addPercentajeTransform.DOAnchorPosY(addPercentajeFinalPosition, animationTime)
                .SetEase(addPercentajeEase));
            sequence.Join(addPercentajeTransform.DOScale(targetScale, animationTime));
            // The fade starts partway through the movement: with fadingAtAnimationTime 0.75 and
            // animationTime 2, it begins at 1.5s and lasts 0.5s, so it ends together with the
            // movement.
            sequence.Insert(fadingAtAnimationTime * animationTime, addPercentajeText.DOFade(0, (1 - fadingAtAnimationTime) * animationTime));
            sequence.AppendInterval(colorStayTime);
            sequence.AppendCallback(() => { endingsUnlocked.color = originalColor; });
        }
    }

    private void SetPercentaje(int value)
    {
        endingsUnlocked.text = string.Format(endingsUnlockedFormat, value);
    }

    private void OnDestroy()
    {
        Progression.onProgressionValueChanged -= OnProgressionValueChanged;
    }
}
