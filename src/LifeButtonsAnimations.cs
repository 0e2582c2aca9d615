/*
 * Keeps a group of buttons hidden at zero scale and non-interactive until ShowAnimatedButtons
 * scales it up. When that scale tween completes, the CanvasGroup is enabled and a button is
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(CanvasGroup))]
public class LifeButtonsAnimations : MonoBehaviour
{
    public float scaleDuration;
    public Ease scaleEase;

    private Button[] buttons;
    private CanvasGroup canvasGroup;

    void Awake ()
    {
        buttons = GetComponentsInChildren<Button>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void Start ()
    {
        transform.localScale = Vector3.zero;

        SetInteractable(false);
    }

    void SetInteractable(bool interactable)
    {
        canvasGroup.interactable = interactable;
        canvasGroup.blocksRaycasts = interactable;

        // Runs when enabling and when disabling alike. It scans from the last child button
        // backwards and selects the last interactable one; if none is interactable, nothing is
        // selected.
        for (int i = buttons.Length - 1; i >= 0; i--)
        {
            Button b = buttons[i];
            if (b.interactable)
            {
                b.Select();
                break;
            }
        }
    }

    public Tween ShowAnimatedButtons ()
    {
        // Returns the tween so a caller can sequence it; clicks and raycasts stay blocked until
        // the scale-up completes.
        return transform.DOScale(Vector3.one, scaleDuration).SetEase(scaleEase).OnComplete(() => SetInteractable(true));
    }

    private void ResetScale()
    {
        // DORewind sends the tweens on this transform back to their start values.
        transform.DORewind();
    }
}
