/*
 * Ending kinds of the prototype, with None as the zero default.
 */
namespace Proto
{
    public enum EndingTypes
    {
        None,
        Anvil,
        Stairs,
        Princess,
        Dragon,
        Treasure,
        Fishing,
        LavaPit,
        Cliff,
        PrincessNoEquipment
    }
}
