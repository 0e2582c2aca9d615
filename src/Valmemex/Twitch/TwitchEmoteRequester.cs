/*
 * Requests share two dictionaries keyed by request id: the emotes still downloading and the
 * callback. RequestEmotes opens an entry, and AddEmoteToRequest starts one download coroutine on
 * GlobalUpdate per emote neither in the asset nor pending. Each download removes its emote when
 * done, and the last one to finish closes the entry and calls the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

namespace Valmemex.Twitch
{
    /// <summary>
    /// Downloads the images of chat emotes and adds each one, once, to the emote sprite asset as a
    /// fallback asset named after the emote id. A request calls its callback when all its emotes are
    /// done, loaded or failed.
    /// </summary>
    public class TwitchEmoteRequester
    {
        public TMP_SpriteAsset TMPSpriteAsset { get; set; }

        private readonly Dictionary<int, List<EmoteData>> loading = new Dictionary<int, List<EmoteData>>();
        private readonly Dictionary<int, Action> callbacks = new Dictionary<int, Action>();
        /// <summary>
        /// Pre-incremented from 0, so ids start at 1 and never equal -1.
        /// </summary>
        private int lastRequestId;

        /// <summary>
        /// Returns the request id, or -1 when every emote is already in the asset.
        /// </summary>
        public int RequestEmotes(List<EmoteData> emotes, Action onEmotesLoaded)
        {
            int requestId = ++lastRequestId;
            loading[requestId] = new List<EmoteData>();
            callbacks[requestId] = onEmotesLoaded;
            AddEmoteToRequest(requestId, emotes);
            // When nothing needed loading the entry is dropped and the callback is never called.
            if (loading[requestId].Count > 0)
                return requestId;

            loading.Remove(requestId);
            callbacks.Remove(requestId);
            return -1;
        }

        public bool IsRequestingAnyEmote(int requestId, List<EmoteData> emotes)
        {
            // False for an unknown or finished request id.
            return loading.TryGetValue(requestId, out var pending) && emotes.Exists(emote => pending.Exists(e => e.id == emote.id));
        }

        public void AddEmoteToRequest(int requestId, List<EmoteData> emotes)
        {
            // Emotes can be added only while the request still has a download pending.
            if (!loading.TryGetValue(requestId, out var pending))
                return;

            foreach (var emote in emotes)
            {
                // An emote listed twice, or already in the asset, starts no second download.
                if (IsLoaded(emote) || pending.Exists(e => e.id == emote.id))
                    continue;
                pending.Add(emote);
                GlobalUpdate.instance.StartCoroutine(Download(requestId, emote));
            }
        }

        private bool IsLoaded(EmoteData emote)
        {
            // Matched by the fallback asset's name, the emote id as a string; with no sprite asset
            // nothing counts as loaded.
            return TMPSpriteAsset != null && TMPSpriteAsset.fallbackSpriteAssets.Exists(asset => asset.name == emote.id.ToString());
        }

        private IEnumerator Download(int requestId, EmoteData emote)
        {
            using (var request = UnityWebRequestTexture.GetTexture(emote.imageUrl))
            {
                yield return request.SendWebRequest();

                // IsLoaded is checked again because another request may have added the same emote
                // during this download; a success with no sprite asset is discarded without a
                // warning.
                if (request.result == UnityWebRequest.Result.Success && TMPSpriteAsset != null && !IsLoaded(emote))
                {
                    var asset = ScriptableObject.CreateInstance<TMP_SpriteAsset>();
                    asset.name = emote.id.ToString();
                    asset.spriteSheet = DownloadHandlerTexture.GetContent(request);
                    TMPSpriteAsset.fallbackSpriteAssets.Add(asset);
                }
                else if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.LogWarning("Emote " + emote.name + " not loaded: " + request.error);
                }
            }

            // Runs on failure as well, so a request always completes.
            var pending = loading[requestId];
            pending.RemoveAll(e => e.id == emote.id);
            if (pending.Count == 0)
            {
                // The entry is removed before the callback runs, so the callback finds the request
                // already closed.
                var callback = callbacks[requestId];
                loading.Remove(requestId);
                callbacks.Remove(requestId);
                callback?.Invoke();
            }
        }
    }
}
