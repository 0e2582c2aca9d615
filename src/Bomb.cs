/*
 * Drives a bomb that pulses on placement and blows up three seconds later. The explosion plays
 * particles and a random-pitched sound, then hides the sprite and can request a camera shake. It
 * also blows up every Boulder within two units. If the hero is in that radius, the CaughtByOwnBomb
 * ending loads. The object is removed two seconds after the blast so effects can finish.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(AudioSource), typeof(ParticleSystem))]
public class Bomb : MonoBehaviour
{
    [SerializeField]
    private Vector2 pitchRange = new Vector2(-3f, 3f);
    [SerializeField]
    private ShakePreset cameraShakePreset;

    private SpriteRenderer spriteRenderer;
    private ParticleSystem ps;
    private AudioSource audioSource;

    /// <summary>
    /// Guards PlaceBomb so the pulse tween and the explosion timer start at most once.
    /// </summary>
    bool placed = false;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        ps = GetComponent<ParticleSystem>();
        audioSource = GetComponent<AudioSource>();

        // Resets the tint so the bomb shows in white.
        spriteRenderer.color = Color.white;

        PlaceBomb();
    }

    void PlaceBomb()
    {
        if (!placed)
        {
            spriteRenderer.enabled = true;
            // Loops forever between scale 1 and 1.2, each half taking 0.25 seconds.
            transform.DOScale(1.2f, 0.25f).SetLoops(-1, LoopType.Yoyo);
            placed = true;
            DOTween.Sequence().AppendInterval(3).AppendCallback(() => Explode());
        }
    }

    void Explode()
    {
        ps.Play();
        // With the default range the pitch is picked between -3 and 3.
        audioSource.PlayRandomPitch(pitchRange.x, pitchRange.y);
        spriteRenderer.enabled = false;

        if (cameraShakePreset != null)
        {
            Bridavia.Core.Get<IEventService>().Trigger(new E_CameraShake { shakePreset = cameraShakePreset });
        }
        float bombRange = 2f;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, bombRange);
        foreach (Collider2D otherCollider in colliders)
        {
            Boulder b = otherCollider.GetComponent<Boulder>();
            if (b != null) b.Explode();
        }

        // Uses the full 3D distance, so any z difference also counts against the two-unit radius.
        if ((Hero.instance.transform.position - transform.position).magnitude < bombRange)
        {
            GameplayDirector.LoadEnding(EndingTypes.CaughtByOwnBomb);
        }
        Destroy(gameObject, 2f);
    }
}
