/*
 * Counts this object's children at Start, then loads the DestroyAllPots ending once RegisterBreak
 * has been called that many times.
 */
using UnityEngine;

public class PotManager : MonoBehaviour
{
    int childCount;
    void Start()
    {
        childCount = transform.childCount;
    }

    public void RegisterBreak()
    {
        childCount--;
        // With no children at Start, the first break already loads the ending, and every later
        // break loads it again.
        if (childCount <= 0)
            GameplayDirector.LoadEnding(EndingTypes.DestroyAllPots, 0.5f);
    }
}
