/// <summary>
/// Names the item kinds; None holds value zero, so an unset ItemTypes field reads as None.
/// </summary>
public enum ItemTypes
{
    None,
    Sword,
    Boomerang,
    Bomb,
    Shovel,
    Bag,
    Hook,
    PhishingRod,
    Anvil,
    Gem,
    Shield,
    Princess,
    Pizza,
    LavaTrinket,
    Nuke,
    MrHugs,
    DarkStone,
    Strawberry,
    Shotgun,
    Whistle,
    MyPhone,
    Hint,
    Chicken,
    XrayGoogles,
    TetraGem,
    Map,
    Compass,
    SuperSword,
    Prototype,
    Cardventure
}
