using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// Slides the panel in from below the screen and fades the background, using unscaled time.
/// </summary>
public class PopupAnimations : MonoBehaviour
{
    [Header("Parameters")]
    public float showAnimationTime = 0.2f;
    public float hideAnimationTime = 0.15f;
    public Ease panelEasing = Ease.OutBack;
    public Image background;
    public RectTransform panel;
    
    Sequence sequence;
    float initialAlpha;

    /// <summary>
    /// Moves the panel down by half the screen height plus half its own height, assuming a centred
    /// pivot. Example: screen 1080, panel 400 gives -740.
    /// </summary>
    float OutOfScreen => -(Screen.height + panel.rect.height) * 0.5f;

    void Awake()
    {
        // Remembers the alpha set in the editor, so Show fades back to it and not to full opacity.
        // Read in Awake, before a PopupManager's Start can hide the background.
        initialAlpha = background.color.a;
    }

    void Start()
    {
        background.color = new Color(background.color.r, background.color.g, background.color.b, 0);

        SetPanelPosition(OutOfScreen);
    }

    void SetPanelPosition(float y)
    {
        panel.localPosition = new Vector2(panel.localPosition.x, y);
    }

    internal void HideInmediate()
    {
        Hide();
        // Completing the kill snaps to the hidden end state at once.
        sequence.Kill(true);
    }

    public void Show(Action onComplete = null)
    {
        InitializeSequence();

        sequence.Append(background.DOFade(initialAlpha, showAnimationTime));
        sequence.Join(panel.DOLocalMoveY(0, showAnimationTime).SetEase(panelEasing));
        sequence.OnComplete(() => {onComplete?.Invoke();});
    }

    public void Hide(Action onComplete = null)
    {
        InitializeSequence();

        sequence.Append(background.DOFade(0, hideAnimationTime));
        sequence.Join(panel.DOLocalMoveY(OutOfScreen, hideAnimationTime).SetEase(Ease.Linear));
        sequence.OnComplete(() => {onComplete?.Invoke();});
    }

    private void InitializeSequence()
    {
        // Completing the previous sequence lets its onComplete fire first, so a queued popup never
        // loses its close or advance callback.
        sequence?.Kill(true);
        sequence = DOTween.Sequence();

        sequence.SetUpdate(true); // should animate even if game is paused.
    }
}
