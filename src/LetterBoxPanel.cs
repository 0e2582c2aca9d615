/*
 * Keeps a UI panel inside the letterbox bars. Each letterbox action records the final amount and
 * restarts a chronometer. While changed is set, Update matches the anchors to the controller's
 * live Amount. Once animationTime has passed in play mode, it snaps the anchors to the target and
 * stops.
 */
using UnityEngine;

public class LetterBoxPanel : MonoBehaviour
{
    RectTransform rectTransform;
    LetterboxController letterbox;
    Chronometer chronometer;
    bool changed;
    float target;

    void Awake()
    {
        rectTransform = (RectTransform)transform;
        letterbox = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GetComponent<LetterboxController>();
        chronometer = new Chronometer();
        letterbox.OnLetterboxAction += OnLetterboxAction;
    }

    private void OnLetterboxAction(bool activate)
    {
        target = activate ? letterbox.letterboxRange.y : letterbox.letterboxRange.x;
        chronometer.Start(0);
        changed = true;
    }

    void Update()
    {
        if (changed)
        {
            AdjustCanvasPanel(letterbox.Amount);
            // Outside play mode this condition never holds, so the panel keeps following Amount
            // every frame.
            if (Application.isPlaying && chronometer.Passed(letterbox.animationTime))
            {
                changed = false;
                AdjustCanvasPanel(target);
            }
        }
    }

    void OnDestroy()
    {
        letterbox.OnLetterboxAction -= OnLetterboxAction;
    }

    void AdjustCanvasPanel(float amount)
    {
        // Amount is the fraction of screen height covered by each bar; for example, 0.1 puts the
        // anchors at 0.1 and 0.9 vertically.
        rectTransform.anchorMax = new Vector2(1, 1 - amount);
        rectTransform.anchorMin = new Vector2(0, (amount));
    }
}
