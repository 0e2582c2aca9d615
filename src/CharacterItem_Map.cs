/*
 * Announces that the map is picked when it starts, and that it is no longer picked when prepared
 * for sacrifice, after resetting its scale to one.
 */
using Bridavia;
using DG.Tweening;
using RSG;
using UnityEngine;

public class CharacterItem_Map : CharacterItem
{
    protected override void Start() {
        base.Start();
        Core.Get<IEventService>().Trigger(new E_MapPicked() { picked = true });
    }
    
    void RemoveItem()
    {
        Hero.instance.RemoveTreasure(ItemType);
    }
    
    public override void PrepareToSacrifice()
    {
        base.PrepareToSacrifice();
        transform.localScale = Vector3.one;
        Events.Trigger(new E_MapPicked() { picked = false });
    }
}
