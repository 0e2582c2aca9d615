/*
 * Builds the endings grid by cloning a template cell found under the grid and giving each clone a
 * status. It keeps a lookup from ending type to cell, so the gallery can scroll to a cell through
 * the scroll tweener. Setup must supply the gallery before FillEndingsGrid, because every cell's
 * Setup receives it. Starting a drag cancels any automatic scroll.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable 0649
[RequireComponent(typeof(ScrollRect))]
public class EndingsGridController : MonoBehaviour, IBeginDragHandler
{
    [SerializeField] private GridLayoutGroup gridLayout;
    [SerializeField] private VerticalScrollTweener automaticScroll;

    private readonly Dictionary<EndingTypes, EndingCellController> cells = new Dictionary<EndingTypes, EndingCellController>();

    private GalleryController galleryController;
    /// <summary>
    /// Guards the resize callback, which can fire before Awake has set up the scroll tweener.
    /// </summary>
    private bool initialized = false;

    private EndingTypes lastHintEnding;

    /// <summary>
    /// Endings at positions from this count onward get a cell only if they are unlocked.
    /// </summary>
    public int maxEndingsToShow = 100;

    private void Awake()
    {
        automaticScroll.Setup(transform, this.gridLayout);

        initialized = true;
    }

    private void OnRectTransformDimensionsChange()
    {
        if (initialized)
        {
            automaticScroll.RecalculateParameters();
        }
    }

    public void Setup(GalleryController galleryController)
    {
        this.galleryController = galleryController;
    }

    public void FillEndingsGrid(List<EndingData> endings)
    {
        // The template is the first cell found under the grid, inactive ones included. It is
        // hidden after cloning, so clones copy its original active state.
        EndingCellController cellPrefab = gridLayout.GetComponentInChildren<EndingCellController>(true);

        var progression = Bridavia.Core.Get<IProgressionService>();

        if (cellPrefab != null)
        {
            // Index of the last position that is always shown. For example, 120 endings with a max
            // of 100 gives 99: positions 100 and up appear only when unlocked, and all others get
            // no cell.
            int lastUnlockedEndingsIndex = Mathf.Min(endings.Count, maxEndingsToShow) - 1;

            for (var i = 0; i < endings.Count; i++)
            {
                EndingData endingData = endings[i];
                EndingTypes endingType = endingData.endingType;

                bool isUnlocked = progression.IsEndingUnlocked(endingType);


                // All that are out of still endings max or unleashed endings are FULLY UNLOCKED

                if (isUnlocked && i > lastUnlockedEndingsIndex)
                {

                    EndingCellController cell = Instantiate(cellPrefab, gridLayout.transform, false);
                    cell.Setup(endingType,
                                       galleryController,
                                       CellStatus.Unlocked);

                    // A repeated ending type overwrites the earlier entry, leaving the earlier
                    // clone in the grid but unreachable through GetCell.
                    cells[endingType] = cell;
                }
                else if (i <= lastUnlockedEndingsIndex)
                {

                    EndingCellController cell = Instantiate(cellPrefab, gridLayout.transform, false);

                    // Status priority within the shown range: disabled data gives ComingSoon even
                    // when unlocked, then Unlocked, then Hint if progression has one, otherwise
                    // Locked.
                    if (!endingData.enabled)
                    {
                        cell.Setup(endingType,
                                   galleryController,
                                   CellStatus.ComingSoon);
                    }
                    else if (isUnlocked)
                    {
                        cell.Setup(endingType,
                                   galleryController,
                                   CellStatus.Unlocked);
                    }
                    else
                    {
                        if (progression.HasHint(endingType))
                        {
                            cell.Setup(endingType,
                                   galleryController,
                                   CellStatus.Hint);
                        }
                        else
                        {
                            cell.Setup(endingType,
                                   galleryController,
                                   CellStatus.Locked);
                        }
                    }



                    cells[endingType] = cell;
                }
            }

            // Hides the template itself. Without a template, no cells are built at all.
            cellPrefab.gameObject.SetActive(false);
        }
    }


    public EndingCellController GetCell(EndingTypes type)
    {
        // Throws KeyNotFoundException for an ending that got no cell, such as a locked one beyond
        // the max.
        return cells[type];
    }

    public Tweener MoveToEnding(EndingTypes type)
    {
        // Scrolls toward the cell's local y position within the grid.
        return automaticScroll.GetScrollTween(GetCell(type).transform.localPosition.y);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        automaticScroll.killTween();
    }
}
