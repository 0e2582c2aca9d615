using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frames per second, averaged over the last frames played on unscaled time.
/// </summary>
public class FPSCounter
{
    private const int FRAMES = 60;

    private readonly Queue<float> frameTimes = new Queue<float>();
    private float totalTime;

    public float Average => totalTime > 0 ? frameTimes.Count / totalTime : 0;

    public FPSCounter()
    {
        Bridavia.Core.Get<UnityService>().Update += OnUpdate;
    }

    private void OnUpdate()
    {
        frameTimes.Enqueue(Time.unscaledDeltaTime);
        totalTime += Time.unscaledDeltaTime;
        if (frameTimes.Count > FRAMES)
        {
            totalTime -= frameTimes.Dequeue();
        }
    }
}
