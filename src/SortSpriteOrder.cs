/*
 * Sets the SpriteRenderer's sorting order to its local y times sortScale, rounded; for example, y
 * 1.26 × 10 gives 13.
 */
using UnityEngine;

public class SortSpriteOrder : MonoBehaviour
{
    public float sortScale = 10;

    public void Sort()
    {
        GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt(transform.localPosition.y * sortScale);
    }
}
