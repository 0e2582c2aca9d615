/*
 * Plays and stops a slides video and shows a flash sprite while it runs, pausing and resuming with
 * the game's pause events. When the video reports it is finished, the flash is hidden and the
 * final grate platform activates. The play button then resets one second later through a DOTween
 * sequence. StopVideo resets the button at once.
 */
using DG.Tweening;
using UnityEngine;

public class CardventureVideoManager : MonoBehaviour
{
    public SlidesPlayer video;
    public CardventurePlayButtonReset button;
    public SpriteRenderer videoFlash;
    public Platform finalGrate;

    void Awake()
    {
        Events.Subscribe<E_OnGamePaused>(gameObject, OnGamePaused);
        Events.Subscribe<E_OnGameUnpaused>(gameObject, OnGameUnpaused);

        video.OnFinished += OpenTheGrateToTheUltimateAndTheMostEpicEndingYouHaveEverSeen;
    }

    void Start()
    {
        videoFlash.enabled = false;
    }

    void OpenTheGrateToTheUltimateAndTheMostEpicEndingYouHaveEverSeen()
    {
        videoFlash.enabled = false;

        DOTween.Sequence()
            .InsertCallback(1f, button.ResetButton);

        finalGrate.Activate();
    }

    void OnGameUnpaused()
    {
        video.Unpause();
    }

    void OnGamePaused()
    {
        video.Pause();
    }

    public void PlayVideo()
    {
        video.Play();
        videoFlash.enabled = true;
    }

    public void StopVideo()
    {
        video.Stop();
        button.ResetButton();
        videoFlash.enabled = false;
    }
}
