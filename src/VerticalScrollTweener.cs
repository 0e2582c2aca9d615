using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a vertical ScrollRect over a grid with a tween, so that a row at a given local height of
/// the grid comes to the middle of the viewport.
/// </summary>
[Serializable]
public class VerticalScrollTweener
{
    public float duration = 0.5f;
    public Ease ease = Ease.OutQuad;

    private ScrollRect scrollRect;
    private GridLayoutGroup grid;
    private float viewportHeight;
    private float scrollableHeight;
    private Tweener tween;

    public void Setup(Transform scrollTransform, GridLayoutGroup grid)
    {
        scrollRect = scrollTransform.GetComponent<ScrollRect>();
        this.grid = grid;
        RecalculateParameters();
    }

    /// <summary>
    /// The grid's height comes from its rows of cells, since the grid grows with its content.
    /// </summary>
    public void RecalculateParameters()
    {
        int cells = 0;
        foreach (Transform child in grid.transform)
            if (child.gameObject.activeSelf) cells++;

        int rows = Mathf.CeilToInt(cells / (float)Mathf.Max(1, grid.constraintCount));
        float contentHeight = rows * (grid.cellSize.y + grid.spacing.y) - grid.spacing.y;
        RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
        viewportHeight = viewport.rect.height;
        scrollableHeight = Mathf.Max(0, contentHeight - viewportHeight);
    }

    /// <summary>
    /// localY is the position of a cell in the grid, 0 at its top and negative below.
    /// </summary>
    public Tweener GetScrollTween(float localY)
    {
        killTween();
        RecalculateParameters();
        float target = scrollableHeight <= 0 ? 1 : 1 - Mathf.Clamp01((-localY - viewportHeight / 2) / scrollableHeight);
        tween = DOTween.To(() => scrollRect.verticalNormalizedPosition, v => scrollRect.verticalNormalizedPosition = v, target, duration)
            .SetEase(ease);
        return tween;
    }

    public void killTween()
    {
        tween?.Kill();
    }
}
