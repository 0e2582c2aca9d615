/*
 * Shows a rewarded video through Unity Ads for the one placement ID read from the UnityAdsData
 * resource, and registers itself as the SDK listener. The SDK's ready callback for that placement
 * sets Ready and raises OnReady. Show clears Ready, stores the completion callback and starts the
 * ad. The finish callback maps the SDK result to an AdResult and passes it to the stored callback.
 * Events for any other placement are ignored.
 */
using static Bridavia.Core;
using System;
using UnityEngine.Advertisements;

public class UnityAdsProvider : IAdsService, IUnityAdsListener
{
    public event Action OnReady;

    public bool Ready { get; private set; }

    /// <summary>
    /// Replaced by each Show call and not cleared after it is invoked.
    /// </summary>
    private Action<AdResult> onAdComplete;

    private readonly string videoRewardId;

    public UnityAdsProvider()
    {
        Advertisement.AddListener(this);
        var data = ResourcesUtils.Load<UnityAdsData>();

        videoRewardId = data.videoRewardId;
    }

    public void Show(Action<AdResult> onFinished)
    {
        if (Ready)
        {
            // Cleared before showing, so a second Show call throws until the SDK reports this
            // placement ready again.
            Ready = false;
            onAdComplete = onFinished;
            Advertisement.Show(videoRewardId);
        }
        else
        {
            Log.Error("Ads not Ready!");
            // Callers must check Ready first. Unlike DummyAdsProvider, this throws instead of
            // reporting a failed result.
            throw new Exception("Ads not Ready!");
        }
    }

    public void OnUnityAdsDidError(string message)
    {
        // SDK errors are only logged, and the stored completion callback is not invoked here.
        Log.Error("Unity ads error: " + message);
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        if (placementId == videoRewardId)
        {
            // Failed is the starting value, so any ShowResult that the switch does not list is
            // also reported as Failed.
            AdResult adResult = AdResult.Failed;
            switch (showResult)
            {
                case ShowResult.Failed:
                    adResult = AdResult.Failed;
                    Log.Warning("The ad did not finish due to an error.");
                    break;

                case ShowResult.Skipped:
                    adResult = AdResult.Skipped;
                    Log.Info("Ad skipped!");
                    break;

                case ShowResult.Finished:
                    adResult = AdResult.Finished;
                    Log.Info("Ad Finished!");
                    break;
            }

            onAdComplete?.Invoke(adResult);
        }
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        if (placementId == videoRewardId)
        {
            Log.Info("Showing ad: " + placementId);
        }
    }

    public void OnUnityAdsReady(string placementId)
    {
        if (placementId == videoRewardId)
        {
            Log.Info($"Ad {placementId} Ready to show!");
            Ready = true;
            OnReady?.Invoke();
        }
    }
}
