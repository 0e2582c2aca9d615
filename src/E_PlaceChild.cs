/*
 * Event data holding a ChildManagerIDs id, a transform and a sibling index.
 */
using UnityEngine;

public class E_PlaceChild {
    public ChildManagerIDs id;
    public Transform transform;
    public int siblingIndex;
}
