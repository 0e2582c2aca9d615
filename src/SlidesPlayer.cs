using System;
using UnityEngine;

/// <summary>
/// Plays its slides on the sprite renderer, each for its time, and raises OnFinished after the last
/// one. Pause and Unpause hold and resume it; Stop ends it without OnFinished.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SlidesPlayer : MonoBehaviour
{
    public Slide[] slides = new Slide[0];

    public event Action OnFinished;

    private SpriteRenderer screen;
    private int current = -1;
    private float slideTime;
    private bool paused;

    private void Awake()
    {
        screen = GetComponent<SpriteRenderer>();
        screen.enabled = false;
    }

    private void Update()
    {
        if (current < 0 || paused)
            return;

        slideTime += Time.deltaTime;
        if (slideTime < slides[current].time)
            return;

        if (current + 1 < slides.Length)
        {
            Show(current + 1);
        }
        else
        {
            Stop();
            OnFinished?.Invoke();
        }
    }

    public void Play()
    {
        paused = false;
        Show(0);
    }

    public void Pause()
    {
        paused = true;
    }

    public void Unpause()
    {
        paused = false;
    }

    public void Stop()
    {
        current = -1;
        screen.enabled = false;
    }

    private void Show(int index)
    {
        current = index;
        slideTime = 0f;
        screen.sprite = slides[index].slide;
        screen.enabled = true;
    }
}
