/*
 * Plays a recoil animation with particles on each use and damages whatever its trigger collider
 * touches. The shooting flag blocks new shots until the recoil sequence has finished and restored
 * the held object's local position.
 */
using Bridavia;
using DG.Tweening;
using UnityEngine;

public class CharacterItem_Shotgun : CharacterItem
{
    public ParticleSystem shootParticles;
    
    private bool shooting = false;

    protected override void Start() {
        base.Start();
        Core.Get<IEventService>().Trigger(new E_ShotgunPicked());
    }

    protected override void OnUse(object data)
    {
        if(!shooting)
        {
            shooting = true;
            
            Vector3 startPos = activeGameObject.transform.localPosition;
            
            shootParticles.Play();
            Sequence mySequence = DOTween.Sequence();
            // Pulls back 0.25 units over actionDuration, while the joined tween tilts 10 degrees
            // and back within the same time through a two-loop yoyo.
            mySequence.Append(activeGameObject.transform.DOLocalMoveX(-.25f, actionDuration).SetLoops(1, LoopType.Restart).SetRelative().SetEase(Ease.OutQuad));
            mySequence.Join(activeGameObject.transform.DOLocalRotate(Vector3.forward * 10, actionDuration *.5f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutQuad));
            mySequence.AppendCallback(() => activeGameObject.transform.localPosition = startPos);
            mySequence.AppendCallback(() => shooting = false);
        }
    }

    private void DigGround(object data)
    {
        TilemapManager.instance.RemoveTile((Vector3Int)data);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Builds a new damage record for each contact, with a random ID from 0 up to 100000.
        Damage damage = new Damage() {
            ID = (int)(Random.value * 100000),
            amount = 1,
            position = (Vector2)transform.position,
            item = ItemTypes.Shotgun,
            source = owner.transform,
            itemObject = this
        };

        // Colliders without an OnDamage receiver are skipped without error.
        collision.SendMessage("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
    }
}
