/// <summary>
/// Contract for sending and clearing push notifications and for reaching their icon set.
/// </summary>
public interface IPushNotificationsService
{
    PushNotificationsIcons Icons { get; }

    void Send(PushNotificationRequest request);
    void ClearAll();
}
