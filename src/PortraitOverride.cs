/*
 * Holds a sprite set in the inspector for other code to read.
 */
using UnityEngine;

public class PortraitOverride : MonoBehaviour
{
    public Sprite sprite;
}
