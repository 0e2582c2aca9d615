/*
 * Replays the attached audio clip once it has stayed silent for timeBetweenPlays seconds.
 */
using UnityEngine;

public class ArcadeModeTitleMusic : MonoBehaviour 
{
    AudioSource audioSource;
    public float timeBetweenPlays = 60;
    float playTimer;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    private void Update()
    {
        if(audioSource.isPlaying == false)
        {
            // Unscaled time keeps the countdown running even when the time scale is zero.
            playTimer += Time.unscaledDeltaTime;
        }
        if(playTimer >= timeBetweenPlays)
        {
            playTimer = 0;
            audioSource.Play();
        }
    }
}
