// Stand-in for Unity Mobile Notifications on Android (Unity.Notifications.Android): plain stand-in
// for the device's notification center. Channels registered and notifications scheduled are
// recorded (Scheduled, stand-in only) instead of being shown; cancelling drops them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None = 0,
        Low = 2,
        Default = 3,
        High = 4
    }

    public enum LockScreenVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1
    }

    public struct AndroidNotificationChannel
    {
        public string Id;
        public string Name;
        public string Description;
        public Importance Importance;
        public bool EnableLights;
        public bool EnableVibration;
        public LockScreenVisibility LockScreenVisibility;
        public long[] VibrationPattern;
    }

    public struct AndroidNotification
    {
        public string Title;
        public string Text;
        public string SmallIcon;
        public string LargeIcon;
        public Color? Color;
        public DateTime FireTime;
    }

    public static class AndroidNotificationCenter
    {
        static readonly Dictionary<string, AndroidNotificationChannel> channels = new Dictionary<string, AndroidNotificationChannel>();
        static int lastId;

        /// <summary>Stand-in only: the notifications scheduled and not cancelled, by id, with their channel.</summary>
        public static readonly Dictionary<int, (AndroidNotification notification, string channel)> Scheduled = new Dictionary<int, (AndroidNotification, string)>();

        static AndroidNotificationCenter() => Engine.Resetting += () => { channels.Clear(); Scheduled.Clear(); };

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => channels[channel.Id] = channel;

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (!channels.ContainsKey(channelId)) throw new ArgumentException("No notification channel " + channelId);
            Scheduled[++lastId] = (notification, channelId);
            return lastId;
        }

        public static void CancelAllNotifications() => Scheduled.Clear();
    }
}
