/// <summary>
/// Payload naming the item type that was picked up.
/// </summary>
public struct E_ItemPicked
{
    public ItemTypes item;
}
