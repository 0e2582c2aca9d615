/*
 * Contract for things the hero can hug, with a hug target and flags for enabling and passing
 * obstacles.
 */
using UnityEngine;

public interface IHuggable
{
    GameObject hugTarget { get; }
    void       Hug();
    
    bool       IsHugEnabled     { get; }
    bool       CanPassObstacles { get; }
}
