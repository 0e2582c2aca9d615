using Unity.Notifications.Android;

/// <summary>
/// Sends notifications through Android's notification center, on the channel described by the
/// PushNotificationsChannelData asset, which it registers when created.
/// </summary>
public class AndroidPushNotificationsProvider : IPushNotificationsService
{
    #region FIELDS
    private readonly PushNotificationsChannelData channel;
    #endregion
    #region PROPERTIES
    public PushNotificationsIcons Icons => channel.icons;
    #endregion
    #region CONSTRUCTOR
    public AndroidPushNotificationsProvider()
    {
        channel = ResourcesUtils.Load<PushNotificationsChannelData>();
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel
        {
            Id = channel.id,
            Name = channel.cName,
            Description = channel.description,
            Importance = Importance.Default,
            EnableVibration = channel.enableVibration,
            EnableLights = channel.enableLights,
            LockScreenVisibility = channel.visibleOnLockScreen ? LockScreenVisibility.Public : LockScreenVisibility.Secret,
            VibrationPattern = channel.vibrationPattern
        });
    }
    #endregion
    #region METHODS
    public void ClearAll()
    {
        AndroidNotificationCenter.CancelAllNotifications();
    }

    public void Send(PushNotificationRequest request)
    {
        AndroidNotificationCenter.SendNotification(new AndroidNotification
        {
            Title = request.title,
            Text = request.text,
            SmallIcon = request.smallIcon,
            LargeIcon = request.largeIcon,
            Color = request.color,
            FireTime = request.fireTime
        }, channel.id);
    }
    #endregion
}
