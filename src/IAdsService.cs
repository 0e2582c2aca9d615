/*
 * Contract for an ad provider that exposes readiness as a flag and an event, and shows an ad that
 * reports an AdResult to a callback.
 */
using System;

public interface IAdsService
{
    event Action OnReady;

    bool Ready { get; }

    void Show( Action<AdResult> onFinished );
}
