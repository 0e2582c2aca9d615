/*
 * Plays the audio source at a random pitch between min and max (0.95 to 1.05 by default); the
 * pitch stays set on the source afterwards.
 */
using DG.Tweening;
using UnityEngine;

public static class AudioSourceExtensions
{
    public static void PlayRandomPitch(this AudioSource audioSource, float min = 0.95f, float max = 1.05f)
    {
        audioSource.pitch = Random.Range(min, max);
        audioSource.Play();
    }
}
