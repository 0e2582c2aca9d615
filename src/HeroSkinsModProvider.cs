/*
 * Skin service that forwards every member to the static HeroSkinsUtils. Its constructor first
 * registers the created, subscribed and unsubscribed source types, then refreshes, then relays
 * HeroSkinsUtils sprite changes through its own onSpritesChange event. Because the handler is
 * attached after the first Refresh, a sprite change raised during that call is not relayed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RSG;
using UnityEngine;

public class HeroSkinsModProvider : IHeroSkinsService
{
    #region EVENTS
    public event Action<Dictionary<string, Sprite>> onSpritesChange;
    #endregion

    #region PROPERTIES
    public SkinDataInfo Current => HeroSkinsUtils.Current;
    public ObservableCollection<SkinDataInfo> AllAvailable => HeroSkinsUtils.AllAvailable;
    public IPromise<SkinDataInfo> RandomNew => HeroSkinsUtils.RandomNew;
    #endregion
    #region METHODS
    public HeroSkinsModProvider()
    {
        HeroSkinsUtils.ProvideCollectionType(SkinSourceType.Created, SkinSourceType.Subscribed, SkinSourceType.Unsubscribed);
        HeroSkinsUtils.Refresh();
        // The static event keeps a reference to this instance, so each constructed provider adds
        // one more handler to it.
        HeroSkinsUtils.onSpritesChange += TriggerEvent;
    }

    public IPromise<SkinDataInfo> Find(SkinDataInfo skin) => HeroSkinsUtils.Find(skin);
    public IPromise<SkinDataInfo> Find(HeroSkinTypes skin) => HeroSkinsUtils.Find(skin);
    public IPromise Set(SkinDataInfo skin) => HeroSkinsUtils.Set(skin);
    public IPromise Set(HeroSkinTypes skin) => HeroSkinsUtils.Set(skin);
    public IPromise<SkinDataInfo> Subscribe(ulong ID) => HeroSkinsUtils.Subscribe(ID);
    public IPromise Unsubscribe(ulong ID) => HeroSkinsUtils.Unsubscribe(ID);
    /// <summary>
    /// Logs, then reloads skins through HeroSkinsUtils.
    /// </summary>
    public void Refresh()
    {
        Debug.Log("Refresh skins");
        HeroSkinsUtils.Refresh();
    }
    public void SetRandomAvailable() => HeroSkinsUtils.SetRandomAvailable();

    void TriggerEvent(Dictionary<string, Sprite> sprites)
    {
        // With no subscribers the null-conditional call does nothing.
        onSpritesChange?.Invoke(sprites);
    }
    #endregion
}
