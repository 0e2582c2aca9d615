using System;
using UnityEngine;

/// <summary>
/// Counts Target seconds down from Start and raises OnTimeout once they run out; a Target set while
/// it runs counts from the same start. It is not a MonoBehaviour: it ticks by itself every frame
/// through GlobalUpdate.
/// </summary>
public abstract class Countdown
{
    public event Action OnTimeout;

    private float startTime;
    private bool running;
    private bool ticking;

    public float Target { get; set; }
    public bool Ended { get; private set; }
    public float SecondsRemaining => running ? Mathf.Max(0, startTime + Target - Now) : 0;

    protected abstract float Now { get; }

    public void Start()
    {
        startTime = Now;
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
        if (running && Now >= startTime + Target)
        {
            running = false;
            Ended = true;
            OnTimeout?.Invoke();
        }
    }
}
