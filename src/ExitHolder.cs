using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hold-to-quit indicator of the title: it fills in while cancel is held and quits the game
/// when full; cancelling empties it.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ExitHolder : MonoBehaviour
{
    public float timeToExit = 1.5f;

    private CanvasGroup canvasGroup;
    private Tween exitTween;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
    }

    public void StartExitingAnimation()
    {
        exitTween?.Kill();
        exitTween = canvasGroup.DOFade(1, timeToExit).OnComplete(Application.Quit);
    }

    public void CancelAnimation()
    {
        exitTween?.Kill();
        canvasGroup.alpha = 0;
    }
}
