/*
 * Skin service limited to unlockable skins. Lookups and selection by HeroSkinTypes forward to
 * HeroSkinsUtils directly, while those taking a SkinDataInfo first check its source and return a
 * rejected promise for anything but Unlockable. Random new skins, subscribing and unsubscribing
 * always return promises rejected with NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RSG;
using UnityEngine;

public class HeroSkinsProvider : IHeroSkinsService
{
    #region EVENTS
    public event Action<Dictionary<string, Sprite>> onSpritesChange;
    #endregion

    #region PROPERTIES

    public SkinDataInfo Current => HeroSkinsUtils.Current;
    public ObservableCollection<SkinDataInfo> AllAvailable => HeroSkinsUtils.AllAvailable;
    /// <summary>
    /// Each read builds a new rejected promise instead of asking HeroSkinsUtils.
    /// </summary>
    public IPromise<SkinDataInfo> RandomNew => PromiseUtils.CreateDummyPromiseRejected<SkinDataInfo>(new NotSupportedException("Random new skins is not suported"));
    #endregion
    #region METHODS
    public HeroSkinsProvider()
    {
        // The handler is attached before the first Refresh, so sprite changes raised while
        // refreshing are relayed.
        HeroSkinsUtils.onSpritesChange += TriggerEvent;
        HeroSkinsUtils.Refresh();
    }

    /// <summary>
    /// Lookups by HeroSkinTypes skip the source check and reach HeroSkinsUtils for any type.
    /// </summary>
    public IPromise<SkinDataInfo> Find(HeroSkinTypes skin) => HeroSkinsUtils.Find(skin);
    public IPromise Set(HeroSkinTypes skin) => HeroSkinsUtils.Set(skin);
    public IPromise<SkinDataInfo> Subscribe(ulong ID) => PromiseUtils.CreateDummyPromiseRejected<SkinDataInfo>(new NotSupportedException("Subscription is not supported"));
    public IPromise Unsubscribe(ulong ID) => PromiseUtils.CreateDummyPromiseRejected(new NotSupportedException("Unsubscription is not supported"));
    /// <summary>
    /// Creates a promise and drops it; skins are not reloaded here, only by the constructor's
    /// Refresh.
    /// </summary>
    public void Refresh() => PromiseUtils.CreateDummyPromise();
    public void SetRandomAvailable() => HeroSkinsUtils.SetRandomAvailable();

    /// <summary>
    /// Example: a skin whose source is Subscribed is rejected with the message "Subscribed is not
    /// supported".
    /// </summary>
    public IPromise<SkinDataInfo> Find(SkinDataInfo skin)
    {
        if (IsValidSource(skin))
        {
            return HeroSkinsUtils.Find(skin);
        }

        return PromiseUtils.CreateDummyPromiseRejected<SkinDataInfo>(new NotSupportedException(skin.source + " is not supported"));
    }
    public IPromise Set(SkinDataInfo skin)
    {
        if (IsValidSource(skin))
        {
            return HeroSkinsUtils.Set(skin);
        }

        return PromiseUtils.CreateDummyPromiseRejected(new NotSupportedException(skin.source + " is not supported"));
    }

    /// <summary>
    /// Unlockable is the only accepted source.
    /// </summary>
    bool IsValidSource(SkinDataInfo skin) => skin.source == SkinSourceType.Unlockable;

    void TriggerEvent(Dictionary<string, Sprite> sprites)
    {
        onSpritesChange?.Invoke(sprites);
    }
    #endregion
}
