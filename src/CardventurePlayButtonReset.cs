/*
 * Puts the play button back to its available sprite and turns its collider on again, so the button
 * can be clicked again; both components are required on this object.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer), typeof(Collider2D))]
public class CardventurePlayButtonReset : MonoBehaviour
{
    public Sprite availableButtonSprite;
    SpriteRenderer renderer;
    Collider2D collider;

    void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
    }

    public void ResetButton()
    {
        renderer.sprite = availableButtonSprite;
        collider.enabled = true;
    }
}
