/*
 * A Pilotable that, when the hero takes control of it, downloads a small JSON resource and opens
 * the URL it holds. BeforeGetControl marks the joiner unavailable and starts the download without
 * waiting for it. AfterGetControl clears the hero's interactable and makes the joiner available
 * again ten seconds later, which spaces out repeated uses.
 */
using RSG;
using UnityEngine;
using DG.Tweening;

public class DiscordJoiner : Pilotable
{
    const string discordUrlResource = "https://gamestudio.example/reventure/discord.json";

    bool available = true;

    public override bool IsInteractionAvailable => available;

    protected override void AfterGetControl()
    {
        DOTween.Sequence().InsertCallback(10f, () =>
        {
            available = true;
        });

        Hero.instance.Interactable = null;
    }

    protected override void AfterReturnControl()
    {
    }

    protected override IPromise BeforeGetControl()
    {
        available = false;
        // The browser opens whenever the download finishes, independent of the control handover.
        UrlUtils.GetResource<DiscordServerData>(discordUrlResource, this).Then(data =>
        {
            Application.OpenURL(data.url);
        });
        return GetGenericPromiseAndResolve();
    }

    protected override IPromise BeforeReturnControl()
    {
        return GetGenericPromiseAndResolve();
    }

    protected override void OnLeftPressed()
    {
    }

    protected override void OnRightPressed()
    {
    }

    /// <summary>
    /// The promise is already resolved when returned, so anything chained on it continues straight
    /// away.
    /// </summary>
    public IPromise GetGenericPromiseAndResolve()
    {
        var promise = new Promise();
        promise.Resolve();
        return promise;
    }

    [System.Serializable]
    public struct DiscordServerData 
    {
        public string url;
    }
}
