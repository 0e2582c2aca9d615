/*
 * Content and schedule of one push notification: texts, icon identifiers, colour and fire time.
 */
using System;
using UnityEngine;

public struct PushNotificationRequest
{
    public string title;
    public string subtitle;
    public string text;
    public string smallIcon;
    public string largeIcon;
    public Color color;
    public DateTime fireTime;
}
