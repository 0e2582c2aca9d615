/*
 * Swaps an Image's sprite to follow a UIInputAxis, using positive, negative or neutral for values
 * above, below or at zero. It updates only when the axis raises its change event, so the initial
 * sprite stays until the first change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIInputAxisSpriteReplacement : MonoBehaviour
{
    public UIInputAxis axis;

    [Header("Sprites")]
    public Sprite neutral;
    public Sprite positive;
    public Sprite negative;

    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        axis.OnAxisChange += ChangeSprite;
    }
    void OnDestroy()
    {
        axis.OnAxisChange -= ChangeSprite;
    }

    void ChangeSprite(int axisValue)
    {
        if(axisValue > 0) { image.sprite = positive; }
        else if(axisValue < 0) { image.sprite = negative; }
        else { image.sprite = neutral; }
    }
}
