/*
 * Shared entry pairing an observable current sprite with its original.
 */
using UnityEngine;

public class SpriteModData
{
    public Observable<Sprite> sprite;
    public Sprite original;

    public static implicit operator Sprite(SpriteModData data) => data.sprite;
}
