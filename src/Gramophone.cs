/*
 * A trigger area that starts its music track, animation and particles when something enters, and
 * stops them when something leaves. Both actions happen only while a MusicDirector instance
 * exists. The playing flag stops repeated enters from restarting the music and repeated exits from
 * stopping it twice.
 */
using UnityEngine;

public class Gramophone : TriggerArea
{
    [SerializeField] AudioClip music = null;
    bool playing = false;

    public Animator animator;
    public ParticleSystem particles;
    private void Start()
    {
        HideFX();
    }

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (!playing && MusicDirector.instance != null)
        {
            playing = true;
            DisplayFX();
            MusicDirector.SwitchMusic(music, 0f);
        }
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (playing && MusicDirector.instance != null)
        {
            playing = false;
            HideFX();
            MusicDirector.StopMusic();
        }
    }

    void DisplayFX()
    {
        animator.speed = 1;
        var emission = particles.emission;
        emission.enabled = true;
    }

    void HideFX()
    {
        // A speed of zero freezes the animator in its current pose rather than disabling it.
        animator.speed = 0;
        var emission = particles.emission;
        emission.enabled = false;
    }
}
