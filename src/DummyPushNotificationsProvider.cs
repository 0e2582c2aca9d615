/*
 * Push notification service that does nothing: sending and clearing are empty, and each read of
 * Icons builds a new object with empty icon names.
 */
using RSG;
using UnityEngine;

public class DummyPushNotificationsProvider : IPushNotificationsService
{
    #region PROPERTIES
    public PushNotificationsIcons Icons => new PushNotificationsIcons { appIconSmall = "", heartIconLarge = "" };
    #endregion
    #region METHODS
    public void ClearAll() {}

    public void Send(PushNotificationRequest request) {}
    #endregion
}
