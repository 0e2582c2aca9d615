/*
 * Fires a launchable object along a DOTween path when one enters the cannon's trigger. The first
 * item the hero holds from itemsToLaunch that has a Launchable is fired instead of the entering
 * object. Only when no such item is found is the entering projectile fired, which marks the shot
 * as a hero launch. Fire turns off pausing and hero input and copies the path's waypoints and ease
 * curve. It then appends the projectile's loading steps, a squash-and-stretch and the shoot
 * callback to one shared sequence. The fired flag blocks new triggers until the sequence's last
 * callback clears it.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
using Com.LuisPedroFonseca.ProCamera2D;
using System.Linq;

public class Cannon : SerializedMonoBehaviour
{
    public ParticleSystem ps;
    public GameObject trail;
    public DOTweenPath path;
    public float delayBeforeFiuuuSound = 0.3f;

    private bool fired = false;

    /// <summary>
    /// Static, so all cannons share one progression service, fetched by whichever Awake runs first.
    /// </summary>
    private static IProgressionService progression;

    private Vector3[] pathPoints;
    private AnimationCurve pathEaseCurve;

    private Sequence sequence;

    private Vector3 initialTrailPosition;
    private bool heroLaunched;

    public AudioSource shootSoundSource;
    public AudioSource fiuuuSoundSource;
    public ItemTypes[] itemsToLaunch;
    /// <summary>
    /// The shot fails only when this list is non-empty and every requirement in it passes.
    /// </summary>
    public ITriggerRequirement[] requirementsToFail;

    void Awake()
    {
        if (progression == null) {
            progression = Bridavia.Core.Get<IProgressionService> ();
        }
    }

    // Use this for initialization
    void Start()
    {
        initialTrailPosition = trail.transform.localPosition;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Launchable projectile = collision.gameObject.GetComponent<Launchable>();

        if (projectile != null && !fired)
        {
            // Created before Fire so that PutInCannon and AimAndShoot append to the same sequence,
            // in that order.
            sequence = DOTween.Sequence();
            Launchable projectileToLauch=null;
            Component item;
            // Chose the projectile to launch
            for (int i = 0; i < itemsToLaunch.Length && projectileToLauch==null; i++){
                item = Hero.instance.GetItem(itemsToLaunch[i]);
                if (item != null){
                    projectileToLauch = item.GetComponent<Launchable>();
                }
            }

            if (projectileToLauch != null)
            {
                Fire(projectileToLauch);
            }
            else
            {
                heroLaunched = true;
                Fire(projectile);
            }
        }
    }

    void Fire(Launchable projectile)
    {
        fired = true;

        GameplayDirector.instance.PauseDisabled = true;

        trail.gameObject.SetActive(false);
        // The trail goes back to its starting spot under the cannon before the launch reuses it.
        trail.transform.localPosition = initialTrailPosition;

        Hero.instance.character.InputEnabled = false;
        pathPoints = path.wps.ToArray();
        pathEaseCurve = path.easeCurve;

        projectile.PutInCannon(sequence, transform);

        AimAndShoot(projectile);

        // Appended after everything PutInCannon and AimAndShoot added, so the cannon rearms only
        // after the shot and the whistle sound.
        sequence.AppendCallback(() => {
            fired = false;
        });
    }

    bool RequirementsAreMet()
    {
        // With no requirements the cannon never fails.
        if (requirementsToFail==null || requirementsToFail.Length==0) {
            return false;
        }
        bool meet = true;
        foreach (ITriggerRequirement check in requirementsToFail)
        {
            // &= runs every check even after one fails. For example, results [true, false] give
            // false.
            meet &= check.CheckRequirement();
        }
        return meet;
    }

    void AimAndShoot(Launchable projectile)
    {
        bool fail = RequirementsAreMet();

        if (Hero.instance.HasItem(ItemTypes.Shotgun))
        {
            // Holding the shotgun overrides any failing requirements.
            fail = false;
        }

        // The X stretch of 1.5 and the Y squash of 2/3 run together over one second, and 1.5 × 2/3
        // = 1 keeps the area the same. Then an OutBack snap back to 1 overshoots slightly.
        sequence.Append(transform.DOScaleX(1.5f, 1f));
        sequence.Join(transform.DOScaleY(2f / 3f, 1f));

        sequence.Append(transform.DOScale(1, 0.1f).SetEase(Ease.OutBack));

        // The particles, sound, chat hiding and camera shake happen even on a failed shot; only
        // the launch itself is skipped.
        sequence.AppendCallback(() =>
        {
            EmitParticles();
            PlayShootSound();
            if (!fail) {
                projectile.Launch(sequence, pathPoints, path.duration, trail, pathEaseCurve);
            }
            ChatManager.HideMessage();
            projectile.ResetScale();
            ProCamera2D.Instance.GetComponent<ProCamera2DShake>().Shake(0);
        }
        );

        if (fail)
        {
            // This runs on its own sequence, timed one second from this call rather than from the
            // shot, and is not part of the shared sequence.
            DOTween.Sequence().AppendInterval(1).AppendCallback(() => {
                projectile.OnCannonFail();
            });
        }
        else {

            sequence.AppendInterval(delayBeforeFiuuuSound);
            sequence.AppendCallback(() => PlayFiuuuuSound());

            
            if (heroLaunched)
            {
                // The milestone unlocks when the shot is scheduled, and only when the hero itself
                // is fired.
                progression.UnlockMilestone(MilestoneTypes.CannonUsed);
            }
        }
    }

    void PlayShootSound(){
        shootSoundSource.Play();
    }
    
    
    void PlayFiuuuuSound(){
        fiuuuSoundSource.Play();
    }

    void EmitParticles()
    {
        ps.Emit(30);
    }

    void OnDestroy()
    {
        sequence.Kill();
    }


}
