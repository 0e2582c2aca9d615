// Stand-in for Platformer PRO (DamageInfo, DamageInfoEventArgs, DamageType): plain data holders.
using System;
using UnityEngine;

namespace PlatformerPro
{
    /// <summary>
    /// Plain data: DamageInfoEventArgs only wraps a DamageInfo for event handlers.
    /// </summary>
    public enum DamageType
    {
        NONE
    }

    public class DamageInfo
    {
        public int Amount { get; set; }
        public DamageType DamageType { get; set; }
        public Vector2 Direction { get; set; }
        public Component DamageCauser { get; set; }

        public DamageInfo() { }
        public DamageInfo(int amount, DamageType type, Vector2 direction)
        {
            Amount = amount;
            DamageType = type;
            Direction = direction;
        }
    }

    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfo DamageInfo { get; }
        public DamageInfoEventArgs(DamageInfo damageInfo) { DamageInfo = damageInfo; }
    }
}
