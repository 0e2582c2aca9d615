using RSG;

/// <summary>
/// The chosen hero skin, kept in the current save slot as its id and source.
/// </summary>
public static class SaveUtils
{
    private const string SKIN_ID_KEY = "skinID";
    private const string SKIN_SOURCE_KEY = "skinSource";

    public static ISaveSlotService saveService => Bridavia.Core.Get<ISaveSlotService>();

    /// <summary>
    /// A slot with no skin saved answers the normal skin.
    /// </summary>
    public static IPromise<SkinDataInfo> LoadCurrentSkin()
    {
        return saveService.Load(SKIN_ID_KEY, (ulong)HeroSkinTypes.Normal)
            .Then(id => saveService.Load(SKIN_SOURCE_KEY, SkinSourceType.Unlockable)
                .Then(source => PromiseUtils.CreateDummyPromise(new SkinDataInfo { ID = id, source = source })));
    }

    public static void SaveSkin(SkinDataInfo skin)
    {
        saveService.Save(SKIN_ID_KEY, skin.ID);
        saveService.Save(SKIN_SOURCE_KEY, skin.source);
    }
}
