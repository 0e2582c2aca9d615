/// <summary>
/// Values 0 to 11 match the order of ItemTypes; Rod stands where ItemTypes has PhishingRod.
/// </summary>
public enum SkillTypes
{
    None,
    Sword,
    Boomerang,
    Bomb,
    Shovel,
    Bag,
    Hook,
    Rod,
    Anvil,
    Gem,
    Shield,
    Princess,
}
