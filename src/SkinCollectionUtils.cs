/// <summary>
/// Turns a collection's stored skin into the skin the services hand out.
/// </summary>
public static class SkinCollectionUtils
{
    public static SkinDataInfo Wrap(SkinSourceType source, SkinData skin)
    {
        return new SkinDataInfo { ID = skin.ID, source = source, data = skin };
    }
}
