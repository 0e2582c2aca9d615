/*
 * Carries one hit's data. WithWeapon is true only for Sword and Shotgun hits, so SuperSword hits
 * do not count.
 */
using UnityEngine;

public class Damage
{
    public int ID;
    public int amount;
    public Vector2 position;
    public ItemTypes item;
    public Transform source;
    public CharacterItem itemObject;

    public bool WithWeapon => item is ItemTypes.Sword or ItemTypes.Shotgun;
}
