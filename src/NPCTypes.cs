/// <summary>
/// Non-player character kinds; Undefined is zero, so an unset field reads Undefined.
/// </summary>
public enum NPCTypes
{
    Undefined,
    King,
    Elder,
    Shopkeeper,
    Guard,
    Dragon,
    DarkLord,
    Princess,
    Chicken,
    Rock,
    BridgeMinion,
    Minion,
    Javi,
    Alberto,
    Miguel,
    Parejo,
    Juan,
    Cat,
    Mimic,
    JanitorMinion,
    Fairy
};
