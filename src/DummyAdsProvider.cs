/*
 * Ad service that is never ready and reports every show request as failed.
 */
using System;

public class DummyAdsProvider : IAdsService
{
    public event Action OnReady;

    public bool Ready => false;

    public void Show(Action<AdResult> onFinished)
    {
        onFinished?.Invoke(AdResult.Failed);
    }
}
