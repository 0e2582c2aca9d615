/*
 * Animates a panel and its shadow image in and out with DOTween, without the event queue the other
 * popups use. Awake stores the panel's resting anchored position and makes sure a CanvasGroup
 * exists for fading. Show slides the panel down from 50 units above while fading the shadow to
 * 0.75 and the panel to full. Hide moves the panel 50 units up and fades both out, then
 * deactivates them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupController : MonoBehaviour
{
    [SerializeField]
    private Image backgroundShadow;
    [SerializeField]
    private RectTransform panel;

    private Vector2 originalPanelPosition;
    private CanvasGroup panelCanvasGroup;

    private void Awake()
    {
        // Read once, so every show returns to this spot and every hide moves away from it.
        originalPanelPosition = panel.anchoredPosition;
        panelCanvasGroup = panel.GetComponent<CanvasGroup>();

        // Adds a CanvasGroup when the panel has none, so the panel fade always has a target.
        if (panelCanvasGroup == null)
        {
            panelCanvasGroup = panel.gameObject.AddComponent<CanvasGroup>();
        }
    }

    public void Show()
    {
        panel.gameObject.SetActive(true);
        // Undoes the offset left by a previous Hide before the From tween runs.
        panel.anchoredPosition = originalPanelPosition;
        backgroundShadow.gameObject.SetActive(true);

        // From() makes the panel start at y+50 and ease down to its resting y over 0.7 s; e.g. a
        // resting y of 0 starts at 50.
        DOTween.Sequence()
            .Join(backgroundShadow.DOFade(0.75f, 0.5f))
            .Join(panel.DOAnchorPosY(originalPanelPosition.y + 50, 0.7f)
                       .From()
                       .SetEase(Ease.OutExpo))
            .Join(panelCanvasGroup.DOFade(1, 0.5f));
    }

    public void Hide()
    {
        // The objects are deactivated only in OnComplete, so they stay visible while they fade.
        DOTween.Sequence()
            .Join(panel.DOAnchorPos(originalPanelPosition + Vector2.up * 50, 0.3f))
            .Join(backgroundShadow.DOFade(0, 0.3f))
            .Join(panelCanvasGroup.DOFade(0, 0.3f))
            .OnComplete(() =>
            {
                panel.gameObject.SetActive(false);
                backgroundShadow.gameObject.SetActive(false);
            });     
    }
}
