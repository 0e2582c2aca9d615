/*
 * Asks MusicDirector to stop the music over timeToFade seconds when Activate_ runs.
 */
using DG.Tweening;
using UnityEngine;

public class FadeoutMusic : MonoBehaviour
{
    public float timeToFade = 3f;

    void Activate_()
    {
        MusicDirector.StopMusic(timeToFade);
    }
}
