// Stand-in for Unity Ads (UnityEngine.Advertisements): plain stand-in. The service's default
// placements ("video" and "rewardedVideo") become ready on the frame after a listener is added, and
// again after each ad; a shown ad starts at once and reports Finished on the next frame. Nothing is
// shown or fetched.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly string[] placements = { "video", "rewardedVideo" };
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        static Advertisement() => Engine.Resetting += () => { listeners.Clear(); isShowing = false; };

        public static bool isShowing { get; private set; }

        public static void AddListener(IUnityAdsListener listener)
        {
            listeners.Add(listener);
            NextFrame.Later(() => { foreach (var placement in placements) listener.OnUnityAdsReady(placement); });
        }

        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);

        public static void Show(string placementId)
        {
            if (!placements.Contains(placementId) || isShowing)
            {
                Each(l => l.OnUnityAdsDidError("Placement not ready: " + placementId));
                return;
            }
            isShowing = true;
            Each(l => l.OnUnityAdsDidStart(placementId));
            NextFrame.Later(() =>
            {
                isShowing = false;
                Each(l => l.OnUnityAdsDidFinish(placementId, ShowResult.Finished));
                NextFrame.Later(() => Each(l => l.OnUnityAdsReady(placementId)));
            });
        }

        static void Each(Action<IUnityAdsListener> call)
        {
            foreach (var listener in listeners.ToList()) call(listener);
        }
    }
}
