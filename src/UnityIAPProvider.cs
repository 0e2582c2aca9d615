/*
 * Extends the dummy IAP provider with an abstract way to get the full game product id from IAP
 * data.
 */
using Reventure.Saving;

public abstract class UnityIAPProvider : DummyIAPProvider
{
    protected abstract string GetFullGameProductID(UnityIAPData data);
}
