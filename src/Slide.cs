/*
 * One slide: a sprite and a float time, serializable as a Unity field.
 */
using UnityEngine;

[System.Serializable]
public struct Slide
{
    public Sprite slide;
    public float time;
}
