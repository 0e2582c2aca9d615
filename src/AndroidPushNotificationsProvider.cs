/*
 * Android provider that keeps every no-op member of the dummy provider; constructing it only calls
 * the bootstrapper's wrong-service warning with both types.
 */
using RSG;
using UnityEngine;

public class AndroidPushNotificationsProvider : DummyPushNotificationsProvider
{
    #region CONSTRUCTOR
    public AndroidPushNotificationsProvider()
    {
        Bridavia.Services.Bootstrapper.Utils.WarningWrongService<AndroidPushNotificationsProvider, DummyPushNotificationsProvider>();
    }
    #endregion
}
