/*
 * Each frame, makes the grid cells square: parent width divided by column count, minus vertical
 * spacing (for example 1000 / 4 − 20 = 230).
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingGridLayoutScaler : MonoBehaviour
{
    GridLayoutGroup gridLayout;

    private void Awake()
    {
        this.gridLayout = GetComponent<GridLayoutGroup>();
    }

    private void Update()
    {
        float cellSize = (((RectTransform)gridLayout.transform.parent).rect.width / gridLayout.constraintCount)
            - gridLayout.spacing.y;

        gridLayout.cellSize = new Vector2(cellSize, cellSize);
    }
}
