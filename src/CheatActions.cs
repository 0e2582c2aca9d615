/*
 * Cheat handlers with one public method for each effect, acting through Bridavia.Core services.
 * They unlock all character customization, set a hero skin, or raise E_GottaGoFast.
 */
using UnityEngine;
public class CheatActions : MonoBehaviour
{
    IOptionsService optionsService;

    void Awake()
    {
        optionsService = Bridavia.Core.Get<IOptionsService>();
    }

    public void UnlockAllCharacterNameCustomization()
    {
        optionsService.UnlockAllCharacterCustomization();
    }

    /// <summary>
    /// Goes through UnlockSkin, so setting the Normal skin is held to the same super-skin check as
    /// the unlocks.
    /// </summary>
    public void RestoreDefaultSkin()
    {
        UnlockSkin(HeroSkinTypes.Normal);
    }

    public void UnlockKopuSkin()
    {
        UnlockSkin(HeroSkinTypes.Kopu);
    }

    public void UnlockPazosSkin()
    {
        UnlockSkin(HeroSkinTypes.Pazos);
    }

    public void UnlockNicocoreSkin()
    {
        UnlockSkin(HeroSkinTypes.Nicocore);
    }

    public void UnlockLapizSkin()
    {
        UnlockSkin(HeroSkinTypes.Lapiz);
    }

    public void UnlockGrowlsSkin()
    {
        UnlockSkin(HeroSkinTypes.Growls);
    }

    public void UnlockSoldaire()
    {
        UnlockSkin(HeroSkinTypes.Soldaire);
    }

    public void UnlockGodlizard()
    {
        UnlockSkin(HeroSkinTypes.Godlizard);
    }

    public void UnlockMakiseSora()
    {
        UnlockSkin(HeroSkinTypes.MakiseSora);
    }

    public void UnlockRubiuh()
    {
        UnlockSkin(HeroSkinTypes.Rubiuh);
    }

    public void UnlockPenitent()
    {
        UnlockSkin(HeroSkinTypes.Penitent);
    }

    public void GottaGoFast()
    {
        Events.Trigger<E_GottaGoFast>();
    }

    /// <summary>
    /// The skins service is fetched on each call. A skin is set only when Current.IsSuper() is
    /// false, so none of these cheats replace the current skin while that check holds.
    /// </summary>
    void UnlockSkin(HeroSkinTypes skin)
    {
        var skinsService = Bridavia.Core.Get<IHeroSkinsService>();
        if (!skinsService.Current.IsSuper())
            skinsService.Set(skin);
    }
}
