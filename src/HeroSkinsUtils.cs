/*
 * Static registry of hero skins that holds one observable list of available skins and the skin
 * currently worn. Skin sources are SkinCollection objects keyed by source type. The unlockable one
 * is registered in the static constructor; the others are added through ProvideCollectionType.
 * Refresh rebuilds the list asynchronously from every registered collection. Set looks a skin up
 * in its source's collection, swaps Current, saves it unless it is super, and relays that skin's
 * sprite changes through onSpritesChange. The static constructor also refreshes, loads the saved
 * skin and hooks progression events, so newly unlocked endings and the egg progression add
 * unlockable skins to the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RSG;
using UnityEngine;

    public static class HeroSkinsUtils {
        /// <summary>
        /// Optional-progression ID whose unlock adds the Egg skin to the list.
        /// </summary>
        private const string EGG_SKIN_OPTIONAL_PROGRESSION = "CHICKEN_TO_THE_BARN";
        public static event Action<Dictionary<string, Sprite>> onSpritesChange;

        public static SkinDataInfo Current { get; private set;}
        
        public static ObservableCollection<SkinDataInfo> AllAvailable => available;

        /// <summary>
        /// Draws from the unsubscribed collection, handing it the current list and whether the last
        /// refresh heard back from every collection.
        /// </summary>
        public static IPromise<SkinDataInfo> RandomNew => unsubscribedCollection.Random(available, allDownloaded);

        private static bool allDownloaded = false;
        /// <summary>
        /// Generation counter raised by each Refresh; callbacks from an older generation drop their
        /// results.
        /// </summary>
        private static int refreshes;
        private static ObservableCollection<SkinDataInfo> available = new ObservableCollection<SkinDataInfo>();
        private static readonly HeroSkinTypes[] notSaveableSkins = { HeroSkinTypes.Super, HeroSkinTypes.SuperDark };
        /// <summary>
        /// Fetched once when the class is initialized, unlike the per-access service lookups in the
        /// other files.
        /// </summary>
        private static readonly IModService modService = Bridavia.Core.Get<IModService>();
        /// <summary>
        /// Starts with only Unlockable. Created and Subscribed appear only after
        /// ProvideCollectionType names them.
        /// </summary>
        private static readonly Dictionary<SkinSourceType, SkinCollection> availableCollections = new Dictionary<SkinSourceType, SkinCollection>();
        /// <summary>
        /// Kept outside the dictionary, so Refresh never rebuilds it and its skins never enter
        /// AllAvailable through Refresh.
        /// </summary>
        private static UnsubscribedSkinsCollection unsubscribedCollection = new UnsubscribedSkinsCollection();

        static HeroSkinsUtils() {
            // Registered before Refresh and LoadCurrentSkin because LoadCurrentSkin reads Default
            // from this collection.
            availableCollections[SkinSourceType.Unlockable] = new UnlockableSkinCollection();
            Refresh();
            LoadCurrentSkin();
            Bridavia.Core.Get<IProgressionService>().onProgressionLoaded += RequestRefresh;
            Bridavia.Core.Get<IProgressionService>().onEndingUnlocked += OnEndingUnlocked;
            Bridavia.Core.Get<IOptionalProgressionService>().OnOptionalProgressionUnlocked += OnOptionalProgressionUnlocked;
        }

        private static void OnOptionalProgressionUnlocked(string id) {
            if (id == EGG_SKIN_OPTIONAL_PROGRESSION){
                AddUnlockableSkin(HeroSkinTypes.Egg);
            }
        }

        private static void OnEndingUnlocked(EndingData e) {
            AddUnlockableSkin(e.skinToChange);
        }
        
        /// <summary>
        /// Unlockable skins use their enum value as the ID. A skin already listed is skipped.
        /// Otherwise the loop finds the first listed entry whose ID is lower and inserts the
        /// fetched skin right after it. For example, for list IDs [5, 2, 1], adding 3 stops at
        /// index 1 (ID 2) and gives [5, 2, 3, 1]. With an empty list the loop never runs and
        /// nothing is added.
        /// </summary>
        private static void AddUnlockableSkin(HeroSkinTypes skin){
            ulong skinID = (ulong)skin;
            SkinCollection collection = availableCollections[SkinSourceType.Unlockable];
            if (available.Any(s => s.ID == skinID)) return;
            for (int i = 0; i < available.Count; i++) {
                SkinDataInfo s = available[i];
                if (s.ID == skinID) break;
                
                if (s.ID < skinID) { 
                    // The lambda reads the loop's shared i, which break leaves at the matched
                    // index.
                    collection[skinID].Then(skinResult => {
                        if (i < available.Count - 1) {
                            available.Insert(i + 1, skinResult);
                        } else {
                            available.Add(skinResult);
                        }
                        
                    });
                    break;
                }
            }
        }

        private static void RequestRefresh() {
            Refresh();
            LoadCurrentSkin();   
        }

        /// <summary>
        /// Repeating a source that is already registered only logs a notice, and the first instance
        /// stays. A newly registered collection contributes to AllAvailable only from the next
        /// Refresh.
        /// </summary>
        public static void ProvideCollectionType(params SkinSourceType[] skinSourceTypes) {
            for (int i = 0; i < skinSourceTypes.Length; i++) {
                switch (skinSourceTypes[i]) {
                    case SkinSourceType.Unlockable:
                        Bridavia.Core.Log.Notice("Unlockable Skins are provided by default");
                        break;
                    case SkinSourceType.Created:
                        ProvideToDictionary(SkinSourceType.Created, new CreatedSkinCollection());
                        break;
                    case SkinSourceType.Subscribed:
                        ProvideToDictionary(SkinSourceType.Subscribed, new SubscribedSkinCollection());
                        break;
                    case SkinSourceType.Unsubscribed:
                        ProvideUnsubscribed();
                        break;
                }
            }
        }

        private static void ProvideUnsubscribed() {
            if (unsubscribedCollection == null) {
                unsubscribedCollection = new UnsubscribedSkinsCollection();
            }
            else {
                Bridavia.Core.Log.Notice("Unsubscribed Skins are provided");
            }
        }

        private static void ProvideToDictionary(SkinSourceType skinSource, SkinCollection instance) {
            if (availableCollections.ContainsKey(skinSource)) {
                Bridavia.Core.Log.Notice($"{skinSource.ToString()} Skins are provided");
                return;
            }
            availableCollections[skinSource] = instance;
        }

        /// <summary>
        /// Indexes the dictionary by the skin's source, so a source never provided throws
        /// KeyNotFoundException before any promise is made.
        /// </summary>
        public static IPromise<SkinDataInfo> Find(SkinDataInfo skin) {
            return availableCollections[skin.source][skin.ID];
        }

        public static IPromise<SkinDataInfo> Find(HeroSkinTypes skin) {
           return Find(new SkinDataInfo {
                ID = (ulong)skin, source = SkinSourceType.Unlockable
            });
        }

        /// <summary>
        /// The returned promise resolves once the skin is on. A failed lookup falls back to the
        /// default skin.
        /// </summary>
        public static IPromise Set(SkinDataInfo skin) {
             Promise p = new Promise();

             // On success, the skin is swapped in, saved and announced before the returned promise
             // resolves.
             availableCollections[skin.source][skin.ID].Then(s => { OnSkinRetrieved(s); p.Resolve(); }, 
                                                            onRejected: ex => {
                                                                // On failure the outer promise resolves only after
                                                                // the default skin has been applied, so the caller
                                                                // still sees a single resolution.
                                                                Set(Default).Then(p.Resolve);
                                                                return;
                                                            });
            return p;
        }
        
        public static IPromise Set(HeroSkinTypes skin) {
            return Set(new SkinDataInfo { ID = (ulong)skin, source = SkinSourceType.Unlockable });
        }

        public static void SetRandomAvailable() {
            // The int overload of Random.Range excludes its max, so the index stays in 0..Count-1.
            // With an empty list, Range(0, 0) returns 0 and the indexer throws
            // ArgumentOutOfRangeException.
            Set(available[UnityEngine.Random.Range(0, available.Count)]);
        }

        /// <summary>
        /// Once the mod service subscribes, the skin is fetched from the unsubscribed collection
        /// and stored in the Subscribed collection. Failures from either step reject the returned
        /// promise. The Subscribed source must have been provided first, or the dictionary lookup
        /// inside the callback fails.
        /// </summary>
        public static IPromise<SkinDataInfo> Subscribe(ulong ID) {
            Promise<SkinDataInfo> p = new Promise<SkinDataInfo>();
            modService.Subscribe(ID)
                        .Then(() => availableCollections[SkinSourceType.Subscribed].SetAsync(ID, unsubscribedCollection[ID]))
                        .Then(p.Resolve, p.Reject);
            return p;
        }

        /// <summary>
        /// The returned promise follows only the mod service call. Removal from the Subscribed
        /// collection runs after it without being awaited, and a skin missing there only logs a
        /// warning.
        /// </summary>
        public static IPromise Unsubscribe(ulong ID) {
            return modService.Unsubscribe(ID)
                            .Then(() => {
                                availableCollections[SkinSourceType.Subscribed].Remove(ID)
                                .Then(removed => {
                                    if (!removed) Debug.LogWarning("Skin not found to remove: " + ID);
                                });
                            });
        }

        /// <summary>
        /// Clears first, then each collection appends when its async refresh completes, so the list
        /// fills in arbitrary collection order. allDownloaded turns true only once every collection
        /// reported; a failing one keeps it false. Collections reporting to a refresh that a later
        /// one has overtaken add nothing.
        /// </summary>
        public static void Refresh() {
            // Clear raises a reset on the observable list, so listeners see it empty until the
            // first collection reports back.
            available.Clear();
            int refresh = ++refreshes;
            // The total is fixed here, so a collection provided while this refresh is running is
            // not counted.
            int total = availableCollections.Count;
            int current = 0;

            void OnCollectionRefreshed(SkinDataInfo[] availableSkins) {
                if (refresh != refreshes) return;
                for (int i = 0; i < availableSkins.Length; i++) {
                    available.Add(availableSkins[i]);
                }
                current++;
                // For example, with three collections, the first two reports set it false and only
                // the third sets it true.
                allDownloaded = total == current;
            }
            
            foreach(SkinCollection collection in availableCollections.Values) {
                collection.Refresh()
                            .Then(() => {
                                collection.AllAvailableSkins
                                            .Then(OnCollectionRefreshed)
                                            .Catch(e => Debug.LogError(e));
                            })
                            .Catch(e => Debug.LogError(e));
            }
        }

        /// <summary>
        /// Both casts rely on the Unlockable entry being the UnlockableSkinCollection registered in
        /// the static constructor.
        /// </summary>
        private static SkinDataInfo Placeholder => ((UnlockableSkinCollection)availableCollections[SkinSourceType.Unlockable]).Placeholder;
        private static SkinDataInfo Default => ((UnlockableSkinCollection)availableCollections[SkinSourceType.Unlockable]).Default;

        /// <summary>
        /// Current becomes Default immediately without raising onSpritesChange. The saved skin is
        /// applied through Set only when the current save slot is not empty, so an empty slot keeps
        /// Default without announcing it.
        /// </summary>
        private static void LoadCurrentSkin() {
            if (Current != null) Current.ObservableSprites.onValueChanged -= TriggerEvent;
            Current = Default;
            SaveUtils.LoadCurrentSkin()
                        .Then(skin => {
                            SaveUtils.saveService.IsSlotEmpty(SaveUtils.saveService.CurrentSlot)
                            .Then(empty => {
                                if (!empty) Set(skin);
                            });
                        });
        }

        /// <summary>
        /// ReplaceSkin runs before SubscribeAndTrigger so the old skin's handler is detached before
        /// the new skin's is attached, leaving exactly one skin feeding onSpritesChange.
        /// </summary>
        private static void OnSkinRetrieved(SkinDataInfo skin) {
            ReplaceSkin(skin);
            TrySave(skin);
            SubscribeAndTrigger(skin);
        }

        private static void SubscribeAndTrigger(SkinDataInfo skin) {
            skin.ObservableSprites.onValueChanged += TriggerEvent;
            TriggerEvent(skin.Sprites);
        }

        private static void ReplaceSkin(SkinDataInfo skin) {
            Current.ObservableSprites.onValueChanged -= TriggerEvent;
            Current = skin;
        }
        /// <summary>
        /// Skins reporting IsSuper are not written to the save, so a reload restores the last saved
        /// non-super skin.
        /// </summary>
        private static void TrySave(SkinDataInfo skin) {
            if (!skin.IsSuper())
                SaveUtils.SaveSkin(skin);
        }

        /// <summary>
        /// Shared handler for the current skin's sprite changes and for the direct announcement
        /// made when a skin is set.
        /// </summary>
        private static void TriggerEvent(Dictionary<string, Sprite> sprites) {
            onSpritesChange?.Invoke(sprites);
        }

        private static void PutPlaceholder() {
            SkinDataInfo placeholder = Placeholder;
            ReplaceSkin(placeholder);
            SubscribeAndTrigger(placeholder);
        }
    }
