/*
 * When the app loses focus, schedules a local push notification for the time lives should be full
 * again. When focus returns, it clears all notifications. The fire time adds the remaining full
 * recovery intervals to the seconds left on the running countdown.
 */
using System;
using UnityEngine;

public class LifeNotificationsProvider : ILifeNotificationsService
{
    private const string NOTIFICATION_TITLE_KEY    = "ui/life/notifications/title";
    private const string NOTIFICATION_SUBTITLE_KEY = "ui/life/notifications/subtitle";

    private ILifeService           Life          => Bridavia.Core.Get<ILifeService>();
    private IPushNotificationsService Notifications => Bridavia.Core.Get<IPushNotificationsService>();
    private readonly UnityService  Unity;
    private ILocalizationService   Localization  => Bridavia.Core.Get<ILocalizationService>();

    public LifeNotificationsProvider()
    {
        // Kept, so the finalizer unhooks from this same service without asking Core, which by then
        // may hold another one or none.
        Unity = Bridavia.Core.Get<UnityService>();
        Unity.OnApplicationFocus += OnApplicationFocus;
    }

    ~LifeNotificationsProvider()
    {
        Unity.OnApplicationFocus -= OnApplicationFocus;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Notifications.ClearAll();
            return;
        }

        ScheduleNotifications();
    }

    private void ScheduleNotifications()
    {
        // Counts the lives still missing beyond the one the running countdown restores. Example:
        // max 5 and current 2 give 2. A negative result means lives are already at max, so nothing
        // is scheduled.
        int remainingIntervals = Life.Metadata.max - Life.Current - 1;

        if (remainingIntervals < 0)
            return;

        // Example: 2 intervals of 600 s plus 120 s left on the countdown give 1320 s from now.
        int totalSeconds = remainingIntervals * Life.Metadata.recoveryInterval + (int)Life.Next.SecondsRemaining;

        PushNotificationRequest request = new PushNotificationRequest();
        request.color      = Color.green;
        // UTC is used for the fire time.
        request.fireTime   = DateTime.UtcNow.AddSeconds(totalSeconds);
        request.smallIcon  = Notifications.Icons.appIconSmall;
        request.largeIcon  = Notifications.Icons.heartIconLarge;
        request.title      = Localization.GetLocalizedString(NOTIFICATION_TITLE_KEY);
        request.text       = Localization.GetLocalizedString(NOTIFICATION_SUBTITLE_KEY);

        Notifications.Send(request);
    }
}
