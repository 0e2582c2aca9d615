using RSG;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Base for community skins that load only on first use. Every public query goes through Request,
/// which runs the callback at once when loaded or offline, and otherwise queues it on onLoaded
/// until ResolveAllRequests runs.
/// </summary>
public abstract class SkinLazyCollection : SkinCollection
{
    protected abstract Func<IPromise<List<CharacterModItem>>> ModServiceQuery { get; set; }
    protected readonly IModService modService = Bridavia.Core.Get<IModService>();
    protected LoadState state;

    public override IPromise<ulong> RandomID => Request(() => _RandomID);
    public override IPromise<int> AvailableCount => Request(() => dictionary.Count);
    public override IPromise<SkinDataInfo[]> AllAvailableSkins => Request(() => AllAvailableSkinsOnload);

    public override IPromise<bool> Remove(ulong id) => Request(() => dictionary.Remove(id));

    public override IPromise Refresh() => OnLoadedRefresh();

    public override IPromise<SkinDataInfo> SetAsync(ulong id, IPromise<SkinDataInfo> value)
    {
        var promise = new Promise<SkinDataInfo>();
        Request(() =>
        {
            OnLoadedSet(id, value).Then(promise.Resolve, promise.Reject);
        });
        return promise;
    }

    //Constructor
    public SkinLazyCollection()
    {
    }

    //Als soon as the load state changes, resolve all the pending requests
    private event Action onLoaded = null;
    private ulong _RandomID
    {
        get
        {
            // Random.Range with int arguments excludes the upper bound, so the index is
            // 0..Count-1. With an empty dictionary the range is (0,0), which returns 0, the loop
            // never runs, and the exception is thrown, which rejects the request.
            int random = Random.Range(0, dictionary.Count);
            int i = 0;
            foreach (var skinId in dictionary.Keys)
            {
                if (random == i)
                {
                    return dictionary[skinId].ID;
                }
                i++;
            }
            throw new Exception("Random is not working");
        }
    }

    private void CreateSpriteDictionary(Texture2D texture, ulong ID)
    {
        dictionary[ID].sprites.Value = HeroSpriteSheetUtils.CreateSpriteSheet(texture);
    }

    private IPromise<T> Request<T>(Func<T> onLoaded)
    {
        var promise = new Promise<T>();
        // The connection is checked on every request, so a service that goes offline makes later
        // requests answer at once from whatever is already in the dictionary.
        CheckConection();
        if (state == LoadState.Loaded || state == LoadState.NoConection)
        {
            Resolve(promise, onLoaded);
        }
        else
        {
            this.onLoaded += () =>
           {
               Resolve(promise, onLoaded);
           };
            // Only the first request after construction starts a load. Requests made while Loading
            // just queue and are answered by that same load.
            if (state == LoadState.ClassInstanced)
            {
                Load();
            }
        }
        return promise;
    }

    private static void Resolve<T>(Promise<T> promise, Func<T> onLoaded)
    {
        // A query that throws rejects its own request and leaves the other queued requests to run.
        try
        {
            promise.Resolve(onLoaded());
        }
        catch (Exception e)
        {
            promise.Reject(e);
        }
    }

    private void Request(Action onLoaded)
    {
        CheckConection();
        if (state == LoadState.Loaded || state == LoadState.NoConection)
        {
            onLoaded();
        }
        else
        {
            this.onLoaded += onLoaded;
            if (state == LoadState.ClassInstanced)
            {
                Load();
            }
        }
    }

    private void CheckConection()
    {
        if (modService.Available == false)
            state = LoadState.NoConection;
    }

    private IPromise OnLoadedRefresh()
    {
        // A refresh during a load waits for that load to finish, so the two loads do not clear and
        // fill the dictionary at the same time. The returned promise resolves as soon as the
        // second load starts, not when it finishes.
        if (state != LoadState.Loading)
        {
            return InternalRefresh();
        }
        else
        {
            Promise promise = new Promise();
            onLoaded += () =>
            {
                InternalRefresh();
                promise.Resolve();
            };
            return promise;
        }
    }

    private IPromise InternalRefresh()
    {
        // The state is set before the dictionary is cleared, so requests arriving in between queue
        // up instead of reading a half-empty dictionary.
        state = LoadState.Loading;
        dictionary.Clear();
        return Load();
    }

    protected SkinDataInfo[] AllAvailableSkinsOnload
    {
        get
        {
            List<SkinDataInfo> avaiable = new List<SkinDataInfo>();
            foreach (SkinData skin in dictionary.Values)
            {
                avaiable.Add(Wrap(skin));
            }
            return avaiable.ToArray();
        }
    }

    private IPromise Load()
    {
        Promise promise = new Promise();

        // When offline, nothing is queried and no state changes. Queued requests stay pending
        // until a later load succeeds.
        if (modService.Available == false)
        {
            promise.Resolve();
            return promise;
        }
        state = LoadState.Loading;
        ModServiceQuery()
            .Then(data =>
            {
                FillDictionary(data);
                ResolveAllRequests();
                promise.Resolve();
            }, e =>
            {
                // A failed query answers the queued requests from the dictionary, as offline, and
                // rejects the load.
                ResolveAllRequests();
                promise.Reject(new Exception(e.Message + "\n" + e.StackTrace));
            });
        return promise;

    }

    protected virtual void FillDictionary(List<CharacterModItem> items)
    {
        foreach (CharacterModItem item in items)
        {
            Add(item);
        }
    }

    protected void Add(CharacterModItem item)
    {
        DownLoadTexture(item);
        var skinData = new SkinData()
        {
            ID = item.fileId,
            name = item.title,
            owner = item.owner,
            item = item,
        };
        // Until the texture arrives, the placeholder sheet is shown. The real sprites are built
        // later from the texture-changed event, or at once from a texture already loaded.
        if (item.spritesheetTex.Value == null)
        {
            skinData.sprites.Value = HeroSpriteSheetUtils.PlaceholderSpriteSheet;
            item.spritesheetTex.onValueChanged += texture =>
            {
                CreateSpriteDictionary(texture, skinData.ID);
            };
        }
        else skinData.sprites.Value = HeroSpriteSheetUtils.CreateSpriteSheet(item.spritesheetTex.Value);
        dictionary[skinData.ID] = skinData;
    }

    protected void ResolveAllRequests()
    {
        state = LoadState.Loaded;
        // The handler list is cleared before invoking, so each queued request runs only once and
        // requests queued by them wait for the load they start.
        var queued = onLoaded;
        onLoaded = null;
        queued?.Invoke();
    }

    protected override IPromise<SkinDataInfo> Get(ulong ID)
    {
        var promise = new Promise<SkinDataInfo>();
        Request(() =>
        {
            if (dictionary.ContainsKey(ID))
            {
                promise.Resolve(Wrap(ID));
            }
            else
            {
                promise.Reject(new Exception("Skin not found"));
            }
        });
        return promise;
    }

    protected override void Set(ulong id, IPromise<SkinDataInfo> skinRequest)
    {
        Request(() =>
        {
            return OnLoadedSet(id, skinRequest);
        });
    }

    private IPromise<SkinDataInfo> OnLoadedSet(ulong id, IPromise<SkinDataInfo> skinRequest)
    {
        var promise = new Promise<SkinDataInfo>();
        // Set puts the collection back into Loading, so other requests queue until the skin
        // promise settles and ResolveAllRequests releases them.
        state = LoadState.Loading;
        skinRequest.Then(skin =>
        {
            dictionary[id] = skin.data;
            state = LoadState.Loaded;
            modService.Download(skin.Item);
            skin.source = SourceType;
            promise.Resolve(skin);
            ResolveAllRequests();
        }, e =>
        {
            promise.Reject(e);
            ResolveAllRequests();
        });
        return promise;
    }

    private void DownLoadTexture(CharacterModItem item)
    {
        modService.Download(item);
    }

    protected enum LoadState
    {
        ClassInstanced,
        Loading,
        Loaded,
        NoConection,
    }

}
