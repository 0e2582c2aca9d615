using System;
using UnityEngine;

/// <summary>
/// Counts Target seconds down from Start and raises OnTimeout once they run out. It is not a
/// MonoBehaviour: it ticks by itself every frame through GlobalUpdate.
/// </summary>
public abstract class Countdown
{
    public event Action OnTimeout;

    private float endTime;
    private bool running;
    private bool ticking;

    public float Target { get; set; }
    public bool Ended { get; private set; }
    public float SecondsRemaining => running ? Mathf.Max(0, endTime - Now) : 0;

    protected abstract float Now { get; }

    public void Start()
    {
        endTime = Now + Target;
        running = true;
        Ended = false;
        if (!ticking)
        {
            ticking = true;
            GlobalUpdate.Add(Tick);
        }
    }

    public void Stop()
    {
        running = false;
    }

    private void Tick()
    {
        if (running && Now >= endTime)
        {
            running = false;
            Ended = true;
            OnTimeout?.Invoke();
        }
    }
}
