/*
 * Contract for hero skins, which tracks the current skin and an observable collection of available
 * ones. Lookup, selection, subscription and random picks resolve through RSG promises. A skin is
 * named by enum or by SkinDataInfo, while Subscribe and Unsubscribe take a ulong id.
 * onSpritesChange hands listeners a string-keyed sprite dictionary.
 */
using RSG;
using System;
using System.Collections.ObjectModel;
using UnityEngine;

public interface IHeroSkinsService
{
    event Action<System.Collections.Generic.Dictionary< string, Sprite>> onSpritesChange;

    SkinDataInfo                             Current      { get; }
    ObservableCollection<SkinDataInfo>       AllAvailable { get; }
    IPromise<SkinDataInfo>                   RandomNew    { get; }

    IPromise<SkinDataInfo>      Find         ( SkinDataInfo    skin );
    IPromise<SkinDataInfo>      Find         ( HeroSkinTypes   skin );
    IPromise                    Set          ( HeroSkinTypes   skin );
    IPromise                    Set          ( SkinDataInfo    skin );
    IPromise<SkinDataInfo>      Subscribe    ( ulong           skin );
    IPromise                    Unsubscribe  ( ulong           skin );
    void                        Refresh      ();
    void                        SetRandomAvailable();
}
