/*
 * Animates a dig on each use and then removes the tilemap tile whose cell arrives as the use data.
 * The digging flag rejects new uses until the sequence ends.
 */
using DG.Tweening;
using UnityEngine;

public class CharacterItem_Shovel : CharacterItem
{
    private bool digging = false;

    protected override void OnUse(object data)
    {
        if(!digging)
        {
            digging = true;
            
            Vector3 startPos = activeGameObject.transform.localPosition;
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(activeGameObject.transform.DOLocalMoveY(.125f, actionDuration).SetLoops(1, LoopType.Restart).SetEase(Ease.InOutSine));
            mySequence.AppendCallback(() => activeGameObject.transform.localPosition = startPos);
            mySequence.AppendCallback(() => DigGround(data));
            mySequence.AppendCallback(() => digging = false);
        }
    }

    private void DigGround(object data)
    {
        // data must box a Vector3Int; any other type makes the unboxing cast throw.
        TilemapManager.instance.RemoveTile((Vector3Int)data);
    }
}
