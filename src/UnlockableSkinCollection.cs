/*
 * Serves the built-in hero skins as a collection whose promises are already settled. The
 * constructor first loads every skin type's sprites from Resources and its localized name, then
 * builds the unlocked list from progression, and only then subscribes to events. Queries answer at
 * once through dummy promises and read only the unlocked list, while Get wraps the dictionary
 * entry without consulting that list. After construction, a language change renames every skin in
 * place, an unlocked ending adds its skin, and a progression load rebuilds the unlocked list from
 * scratch. Remove and Set only log a warning, so the contents change only through these events.
 */
using RSG;
using System;
using System.Collections.Generic;

/// <summary>
/// Built-in skins. Every skin type is in the dictionary from construction, but only the IDs in
/// unlockedSkinsCache count as available. Normal is always in that cache.
/// </summary>
public class UnlockableSkinCollection : SkinCollection
{

    private const string SKIN_PATH_FORMAT = "Sprites/Skins/Hero/{0}";
    private const string LOCALIZED_NAME_FORMAT = "ui/options/skin/lonk/{0}";

    /// <summary>
    /// Key checked in the optional progression service; when it is unlocked, the Egg skin joins the
    /// unlocked list.
    /// </summary>
    private const string EGG_OPTIONAL_PROGRESSION = "CHICKEN_TO_THE_BARN";

    /// <summary>
    /// Placeholder and Default wrap their entries straight from the dictionary, which holds every
    /// skin type, so neither depends on being unlocked.
    /// </summary>
    public SkinDataInfo Placeholder => Wrap((ulong)HeroSkinTypes.Placeholder);
    public SkinDataInfo Default => Wrap((ulong)HeroSkinTypes.Normal);


    private readonly ILocalizationService localization = Bridavia.Core.Get<ILocalizationService>();
    /// <summary>
    /// Resolved from the core on every access rather than stored in a field, unlike localization.
    /// </summary>
    private IProgressionService progression => Bridavia.Core.Get<IProgressionService>();

    private readonly List<ulong> unlockedSkinsCache = new List<ulong>();

    public override IPromise<SkinDataInfo[]> AllAvailableSkins => PromiseUtils.CreateDummyPromise<SkinDataInfo[]>(_AllAvailableSkins);
    public override IPromise<int> AvailableCount => PromiseUtils.CreateDummyPromise<int>(unlockedSkinsCache.Count);
    /// <summary>
    /// The cache always holds at least Normal, so the index range is never empty.
    /// </summary>
    public override IPromise<ulong> RandomID => PromiseUtils.CreateDummyPromise<ulong>(unlockedSkinsCache[UnityEngine.Random.Range(0, unlockedSkinsCache.Count)]);
    public override IPromise Refresh() => PromiseUtils.CreateDummyPromise();

    /// <summary>
    /// Waits for skinRequest to succeed, passes the same request to Set, then resolves with the
    /// received skin.
    /// </summary>
    public override IPromise<SkinDataInfo> SetAsync(ulong id, IPromise<SkinDataInfo> skinRequest)
    {
        var promise = new Promise<SkinDataInfo>();
        skinRequest.Then(skin =>
        {
            Set(id, skinRequest);
            promise.Resolve(skin);
        });
        return promise;
    }

    /// <summary>
    /// The dictionary and the unlocked list are built before the handlers are attached, so every
    /// handler finds them already populated.
    /// </summary>
    public UnlockableSkinCollection()
    {
        FillDictionary();
        FillUnlockedSkins();
        SuscribeEvents();
    }

    public override IPromise<bool> Remove(ulong id)
    {
        UnityEngine.Debug.LogWarning("Cannot remove: unlockable collection is readonly");
        return PromiseUtils.CreateDummyPromise<bool>(false);
    }
    protected override SkinSourceType SourceType => SkinSourceType.Unlockable;

    //information methods
    protected override IPromise<SkinDataInfo> Get(ulong ID)
    {
        var promise = new Promise<SkinDataInfo>();
        promise.Resolve(Wrap(ID));
        return promise;
    }
    //to set information
    protected override void Set(ulong id, IPromise<SkinDataInfo> value)
    {
        UnityEngine.Debug.LogWarning("Cannot set: unlockable collection is readonly");
    }

    private void FillDictionary()
    {
        // Adds one entry per HeroSkinTypes value, Placeholder and Normal included, so Placeholder
        // and Default always find their IDs.
        foreach (HeroSkinTypes skin in EnumUtils<HeroSkinTypes>.Values)
        {
            Add(skin);
        }
    }

    private void RefreshNames()
    {
        // Names are replaced on the existing SkinData objects, and each key is cast back to
        // HeroSkinTypes, which holds because every key came from that enum.
        foreach (var skin in dictionary)
        {
            skin.Value.name = LocalizeName((HeroSkinTypes)skin.Key);
        }
    }

    private SkinDataInfo[] _AllAvailableSkins
    {
        get
        {
            List<SkinDataInfo> avaiable = new List<SkinDataInfo>();
            foreach (var skinId in unlockedSkinsCache)
            {
                // Normal is inserted at index 0 so the default skin always comes first in the list.
                if (skinId == (ulong)HeroSkinTypes.Normal)
                {
                    avaiable.Insert(0, Wrap(skinId));
                }
                else
                {
                    avaiable.Add(Wrap(skinId));
                }
            }
            return avaiable.ToArray();
        }
    }


    /// <summary>
    /// The enum value itself becomes the dictionary key, so Wrap((ulong)HeroSkinTypes.X) finds the
    /// entry.
    /// </summary>
    private void Add(HeroSkinTypes skin)
    {
        ulong skinID = (ulong)skin;
        SkinData skinData = new SkinData()
        {
            ID = skinID,
            name = LocalizeName(skin),
        };
        skinData.sprites.Value = CreateSpriteDictionary(skin);
        dictionary[skinID] = skinData;
    }

    private string LocalizeName(HeroSkinTypes skin)
    {
        // The key uses the lower-case enum name, for example Normal becomes
        // "ui/options/skin/lonk/normal".
        return localization.GetLocalizedString(string.Format(LOCALIZED_NAME_FORMAT, skin.ToString().ToLower()));
    }

    /// <summary>
    /// Sprites are keyed by their asset name; if two loaded sprites share a name, the later one
    /// replaces the earlier.
    /// </summary>
    private Dictionary<string, UnityEngine.Sprite> CreateSpriteDictionary(HeroSkinTypes skin)
    {
        var spritesDict = new Dictionary<string, UnityEngine.Sprite>();
        foreach (var sprite in LoadSprites(skin))
        {
            spritesDict[sprite.name] = sprite;
        }
        return spritesDict;
    }

    private UnityEngine.Sprite[] LoadSprites(HeroSkinTypes skin)
    {
        // The folder uses the enum name as written, not lower-cased as in LocalizeName; for
        // example, Normal gives "Sprites/Skins/Hero/Normal".
        return UnityEngine.Resources.LoadAll<UnityEngine.Sprite>(string.Format(SKIN_PATH_FORMAT, skin.ToString()));
    }

    /// <summary>
    /// Rebuilds the list from scratch: clears it, adds Normal first, then one skin per unlocked
    /// ending, and Egg when its key is unlocked. AddSkin skips IDs already present, so two endings
    /// that grant the same skin add it only once.
    /// </summary>
    private void FillUnlockedSkins()
    {
        unlockedSkinsCache.Clear();
        unlockedSkinsCache.Add((ulong)HeroSkinTypes.Normal);
        foreach (EndingTypes unlockedEnding in progression.UnlockedEndings)
        {
            TryAddUnlockedSkin(progression.GetEndingData(unlockedEnding));
        }
        IOptionalProgressionService optionalProgression = Bridavia.Core.Get<IOptionalProgressionService>();

        if (optionalProgression.IsUnlocked(EGG_OPTIONAL_PROGRESSION))
        {
            AddSkin((ulong)HeroSkinTypes.Egg);
        }
    }

    private void SuscribeEvents()
    {
        localization.onLocalizeEvent += RefreshNames;
        // Endings unlocked after construction reach TryAddUnlockedSkin directly, while a
        // progression load replaces the whole list.
        progression.onEndingUnlocked += TryAddUnlockedSkin;
        progression.onProgressionLoaded += FillUnlockedSkins;
    }

    /// <summary>
    /// The ending's skinToChange value, cast to ulong, is the ID that is added.
    /// </summary>
    private void TryAddUnlockedSkin(EndingData ending)
    {
        ulong gainedSkinID = (ulong)ending.skinToChange;
        AddSkin(gainedSkinID);
    }

    private void AddSkin(ulong id)
    {
        if (!unlockedSkinsCache.Contains(id))
        {
            unlockedSkinsCache.Add(id);
        }

    }
}
