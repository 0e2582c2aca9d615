/*
 * Cinematic step that switches the music to clip with the given loopAt value and finishes at once.
 */
using UnityEngine;

public class SwitchMusicCinematicStep : CinematicStepBase
{
    [SerializeField] private AudioClip clip;
    [SerializeField] private float loopAt;

    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        MusicDirector.SwitchMusic(clip, loopAt);
    }
}
