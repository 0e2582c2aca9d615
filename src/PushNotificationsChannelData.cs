/*
 * Asset, created from the editor menu, holding one push notification channel's settings: identity,
 * description, vibration, lights, lock-screen visibility and icons. Its icons use the serializable
 * pair of icon name strings also returned by the dummy provider.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[CreateAssetMenu(fileName = "PushNotificationsChannelData", menuName = "Reventure/Services/PushNotificationsChannelData")]
public class PushNotificationsChannelData : ScriptableObject
{
    public string id;
    public string cName;
    [TextArea]
    public string description;
    public bool enableVibration;
    public bool enableLights;
    public bool visibleOnLockScreen;
    public PushNotificationsIcons icons;
    public long[] vibrationPattern;
}

[Serializable]
public class PushNotificationsIcons
{
    public string appIconSmall;
    public string heartIconLarge;
}
