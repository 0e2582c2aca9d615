/*
 * Pages skins in from the mod database on demand and picks random skins whose IDs are not in a
 * given list. Random checks availability first, then TryGetRandomSkin looks for a candidate among
 * all cached skins. When none remains, it fetches the next page and retries on just the newly
 * added skins, repeating until it finds one or the state turns Full. Request serializes the
 * fetches: the state is Loading while a page query runs, and ChangeState releases the queued
 * callers once it ends. Each skin shows a placeholder sheet until its texture arrives.
 */
using RSG;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public partial class UnsubscribedSkinsCollection
{
    /// <summary>
    /// Starts at Loaded, the first enum value, so the first Request runs at once.
    /// </summary>
    private CollectionState state;
    private readonly Dictionary<ulong, SkinData> dictionary = new Dictionary<ulong, SkinData>();
    private readonly IModService modService = Bridavia.Core.Get<IModService>();
    /// <summary>
    /// The page number is incremented as soon as the query is sent, and taken back when it fails, so
    /// the next fetch asks for that page again.
    /// </summary>
    private uint nextPage = 1;

    public UnsubscribedSkinsCollection()
    {
    }

    public IPromise<SkinDataInfo> this[ulong id] => Get(id);
    /// <summary>
    /// A false allDownloaded rejects at once, the same as an unavailable service; IDs found in
    /// excludedRequest are never picked.
    /// </summary>
    public IPromise<SkinDataInfo> Random(ObservableCollection<SkinDataInfo> excludedRequest, bool allDownloaded)
    {
        var promise = new Promise<SkinDataInfo>();
        if (modService.Available && allDownloaded)
        {
            TryGetRandomSkin(excludedRequest, dictionarySkins, promise);
        }
        else
        {
            promise.Reject(new Exception("Service not available"));
        }
        return promise;
    }


    //Als soon as the load state changes, resolve all the pending requests
    private event Action onLoaded = null;
    /// <summary>
    /// Builds a fresh copy of the values on each read, so callers can filter it without touching
    /// the dictionary.
    /// </summary>
    private List<SkinData> dictionarySkins => new List<SkinData>(dictionary.Values);

    /// <summary>
    /// Runs inside Request, so nextPage++ is read and advanced only by the one fetch that holds the
    /// Loading state. Resolves with only the skins that were new to the dictionary, not the whole
    /// page.
    /// </summary>
    private IPromise<List<SkinData>> LoadNext()
    {
        var promise = new Promise<List<SkinData>>();
        Request(() =>
        {
            modService.QueryModsFromDatabase(nextPage++)
            .Then(items =>
            {

                List<SkinData> loadedSkins = FillDictionary(items);
                // An empty page, or one shorter than the maximum size, marks the end of the database.
                // Requests queued during that last load run too, and find no further page.
                ChangeState(items.Count == 0 || items.Count < modService.MaxItemsPerPage ? CollectionState.Full : CollectionState.Loaded);
                promise.Resolve(loadedSkins);
            }, e =>
            {
                nextPage--;
                // Going back to Loaded rather than Full lets a later fetch retry the same page and
                // releases the queued requests.
                ChangeState(CollectionState.Loaded);
                promise.Reject(new Exception(e.Message + "\n" + e.StackTrace));
            });
        });
        return promise;
    }

    /// <summary>
    /// Setting Loading only records the state; any other state also drains the queue.
    /// </summary>
    private void ChangeState(CollectionState state)
    {
        this.state = state;
        if (state != CollectionState.Loading)
        {
            // Cleared before the queued requests run, as each one queues again behind a fetch that
            // another of them starts.
            var queued = onLoaded;
            onLoaded = null;
            queued?.Invoke();
        }
    }

    private void Request(Action onLoaded)
    {
        // Only one page fetch runs at a time. Callers that arrive while a fetch is running re-run
        // their query after it finishes, one fetch after another.
        if (state == CollectionState.Loading)
        {
            this.onLoaded += () => Request(onLoaded);
        }
        else
        {
            // Loading is set before the action runs, so a Request made while its query is pending
            // queues instead of starting a second fetch.
            ChangeState(CollectionState.Loading);
            onLoaded();
        }
    }

    /// <summary>
    /// Items whose fileId is already in the dictionary are skipped, so the returned list holds only
    /// new skins; when a page repeats an ID, the first item is kept.
    /// </summary>
    private List<SkinData> FillDictionary(List<CharacterModItem> items)
    {
        List<SkinData> loadedSkins = new List<SkinData>();
        SkinData addedSkin;
        foreach (CharacterModItem item in items)
        {
            if (TryAdd(item, out addedSkin))
            {
                loadedSkins.Add(addedSkin);
            }
        }
        return loadedSkins;
    }


    private bool TryAdd(CharacterModItem item, out SkinData skin)
    {
        if (!dictionary.ContainsKey(item.fileId))
        {
            skin = Add(item);
            return true;
        }
        // The out value for a skipped item is an empty SkinData, which FillDictionary never adds
        // to its list.
        skin = new SkinData();
        return false;
    }

    private SkinData Add(CharacterModItem item)
    {
        var skinData = new SkinData()
        {
            ID = item.fileId,
            name = item.title,
            owner = item.owner,
            item = item,
        };
        // Until the texture arrives, the placeholder sheet is shown; the handler later rebuilds
        // the sprites from the texture, looking the skin up by ID in the dictionary.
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
        return skinData;
    }

    private void CreateSpriteDictionary(UnityEngine.Texture2D texture, ulong ID)
    {
        dictionary[ID].sprites.Value = HeroSpriteSheetUtils.CreateSpriteSheet(texture);
    }

    /// <summary>
    /// The lookup throws for an unknown ID; TryGetRandomSkin passes only IDs taken from dictionary
    /// entries.
    /// </summary>
    private SkinDataInfo Wrap(ulong ID)
    {
        return SkinCollectionUtils.Wrap(SkinSourceType.Unsubscribed, dictionary[ID]);
    }
    private SkinDataInfo Wrap(SkinData skin)
    {
        return SkinCollectionUtils.Wrap(SkinSourceType.Unsubscribed, skin);
    }


    /// <summary>
    /// Example: with skins A and B cached and both excluded, no candidate remains, so if the state
    /// is not Full the next page is fetched. If that page adds C, the retry sees only [C] and
    /// resolves with C. If the page adds nothing new and is not the last, the retry has no
    /// candidates and fetches again.
    /// </summary>
    private void TryGetRandomSkin(ObservableCollection<SkinDataInfo> excluded, List<SkinData> skins, Promise<SkinDataInfo> promise)
    {
        List<ulong> candidatesIDS = GetCandidates(excluded, skins);
        if (candidatesIDS.Count == 0)
        {
            if (state == CollectionState.Full)
            {
                promise.Reject(new Exception("You have all skins Downloaded"));
                return;
            }
            // A failed fetch rejects the caller's promise; a later call to Random starts over from
            // the whole dictionary.
            LoadNext().Then(loaded => TryGetRandomSkin(excluded, loaded, promise), promise.Reject);
        }
        else
        {
            // Random.Range with int bounds excludes the upper one, so the index falls in
            // 0..Count-1, and Count is at least 1 on this branch.
            promise.Resolve(Wrap(candidatesIDS[UnityEngine.Random.Range(0, candidatesIDS.Count)]));
        }
    }

    /// <summary>
    /// List.Remove drops one occurrence per excluded ID, which is enough because the skin IDs come
    /// from distinct dictionary entries.
    /// </summary>
    private List<ulong> GetCandidates(ObservableCollection<SkinDataInfo> excludedList, List<SkinData> skins)
    {
        List<ulong> skinsIDS = GetSkinIDS(skins);
        List<ulong> excludedIds = GetExcludedIds(excludedList);
        foreach (ulong excludedId in excludedIds)
        {
            skinsIDS.Remove(excludedId);
        }
        return skinsIDS;
    }

    private List<ulong> GetExcludedIds(ObservableCollection<SkinDataInfo> excludedList)
    {
        List<ulong> excludedIds = new List<ulong>();
        for (int i = 0; i < excludedList.Count; i++)
        {
            excludedIds.Add(excludedList[i].ID);
        }

        return excludedIds;
    }

    private List<ulong> GetSkinIDS(List<SkinData> skins)
    {
        List<ulong> avaiablesSkins = new List<ulong>();
        for (int i = 0; i < skins.Count; i++)
        {
            avaiablesSkins.Add(skins[i].ID);
        }

        return avaiablesSkins;
    }

    private enum CollectionState
    {
        Loaded,
        Loading,
        Full,
    }
}
