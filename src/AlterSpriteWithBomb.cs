/*
 * At Awake, swaps in the altered sprite when the chosen ending is already unlocked; otherwise the
 * sprite is left as it is.
 */
using UnityEngine;

public class AlterSpriteWithBomb : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public EndingTypes endingToAlter;
    public Sprite alteredSprite;

    void Awake()
    {
        if (Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(endingToAlter))
        {
            spriteRenderer.sprite = alteredSprite;
        }
    }
}
