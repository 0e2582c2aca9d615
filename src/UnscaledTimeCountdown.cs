using UnityEngine;

/// <summary>
/// A countdown on real time, unaffected by pauses and slow motion.
/// </summary>
public class UnscaledTimeCountdown : Countdown
{
    protected override float Now => Time.unscaledTime;
}
