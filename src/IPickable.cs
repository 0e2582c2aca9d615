/*
 * Contract for an item the hero picks up, with hooks for the pickup and for the end of its
 * animation.
 */
using UnityEngine;

public interface IPickable
{
    Transform Transform { get; }
    ItemTypes ItemToDisplay { get; }
    void OnItemPicked();
    void OnAnimationEnded();
}
