/*
 * IAP service that treats the full game as owned: initialization reports Connected and each
 * purchase succeeds at once.
 */
using System;

public class DummyIAPProvider : IIAPService
{
    public bool Available => true;
    public bool HasFullGame => true;

    public void Initialize(Action<IAPConnectionResult> onComplete)
    {
        onComplete?.Invoke(IAPConnectionResult.Connected);
    }

    public void PurchaseFullGame(Action<bool> onComplete)
    {
        onComplete?.Invoke(true);
    }
}
