using UnityEngine;

/// <summary>
/// Measures the seconds since Start, on scaled or unscaled time; Pause stops it.
/// </summary>
public class Chronometer
{
    private readonly bool unscaled;
    private float startTime;
    private float pausedElapsed;
    private bool running;

    public Chronometer() : this(false, false)
    {
    }

    public Chronometer(bool unscaled, bool autoStart)
    {
        this.unscaled = unscaled;
        if (autoStart)
            Start();
    }

    private float Now => unscaled ? Time.unscaledTime : Time.time;

    public float TimeElapsed => running ? Now - startTime : pausedElapsed;

    /// <summary>
    /// Starts again from the given seconds already elapsed.
    /// </summary>
    public void Start(float offset = 0)
    {
        startTime = Now - offset;
        running = true;
    }

    public void Pause()
    {
        pausedElapsed = TimeElapsed;
        running = false;
    }

    public bool Passed(float seconds) => TimeElapsed >= seconds;
}
