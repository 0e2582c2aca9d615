/*
 * Contract for placing objects on the global canvas at an integer priority with an optional name;
 * Instantiate also returns the object it creates.
 */
using UnityEngine;

public interface IGlobalCanvasService
{
    void AddInstance( GameObject element, int priority, string name = null );

    GameObject Instantiate( GameObject element, int priority, string name = null);
}
