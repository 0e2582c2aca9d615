/*
 * Passes every ads call to a single UnityAdsProvider, stored as the first list entry. Its Ready
 * value, its OnReady event and its Show requests are forwarded unchanged.
 */
using System;
using System.Collections.Generic;

public class AdsProxyProvider : IAdsService
{
    public event Action OnReady;

    public bool Ready => services[0].Ready;

    private readonly List<IAdsService> services = new List<IAdsService>();

    public AdsProxyProvider()
    {
        services.Add(new UnityAdsProvider());
        services[0].OnReady += () => OnReady?.Invoke();
    }

    public void Show(Action<AdResult> onFinished)
    {
        services[0].Show(onFinished);
    }
}
