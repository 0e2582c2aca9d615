/*
 * Runs a mimic that reappears, with its triggers, when the shotgun is picked up while it is
 * hidden. Chomp hides the hero, plays a scream or a quieter sound depending on the screamer
 * option, and starts the ending. The scream path also shakes, zooms and pans the camera onto the
 * mimic. As a huggable, a hug unlocks an optional progression, hug start turns the triggers off,
 * and hug end plays the kill effects, breaks the grate and hides the mimic.
 */
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class FakePrincess : MonoBehaviour, IHuggable {

    [SerializeField] private ShakePreset shakePreset;

    [SerializeField] private float zoomTarget;
    [SerializeField] private float zoomDuration;
    [SerializeField] private Ease zoomEase;
    [SerializeField] private Vector2 cameraOffset;

    [SerializeField] private AudioSource screamSource;
    [SerializeField] private AudioSource noScreamSource;

    public GameObject hugTarget => gameObject;
    public GameObject triggers;
    public ParticleSystem explosionParticles;
    public ParticleSystem strikeParticles;
    public GameObject blood;
    public AudioSource killedSound;
    public BreakableBlock grate;
    public string OnHugMimicOptionalProgression = "HUG_MIMIC";

    private Animator animator;

    private void Awake() {
        Events.Subscribe<E_ItemPicked>(gameObject, OnItemPicked);
    }

    private void OnItemPicked(E_ItemPicked e) {
        // The activeSelf check means a shotgun pickup while the mimic is already visible changes
        // nothing.
        if (e.item == ItemTypes.Shotgun && !gameObject.activeSelf) {
            triggers.SetActive(true);
            gameObject.SetActive(true);
        }
    }

    private void Start() {
        // GetSick and Chomp use this animator, so they depend on Start having run first.
        animator = GetComponent<Animator>();
    }

    public void GetSick() {
        animator.SetTrigger("SickTrigger");
    }

    public void Chomp() {
        animator.SetTrigger("ChompTrigger");
        Hero.instance.gameObject.SetActive(false);
        TryTriggerScreamParts();
        GetComponent<EndLauncher>().LaunchEnding();
    }

    private void TryTriggerScreamParts() {
        if (Core.Get<IMainDatabaseOptionsService>().ScreamersAllowed) {
            TriggerZoom();
            PlaySound(screamSource);
        } else {
            PlaySound(noScreamSource);
        }
    }

    private void TriggerZoom() {
        ProCamera2D camera = ProCamera2D.Instance;
        Core.Get<IEventService>().Trigger(new E_CameraShake() { shakePreset = shakePreset });
        // Clearing the targets stops the camera following them, so the tweens below and the
        // disabled boundaries and rooms leave the camera free to settle on the mimic.
        camera.CameraTargets.Clear();
        camera.GameCamera.DOOrthoSize(zoomTarget, zoomDuration)
              .SetEase(zoomEase);
        camera.GameCamera.transform
                         .DOMove(new Vector3(transform.position.x, transform.position.y, camera.transform.position.z) + (Vector3)cameraOffset, zoomDuration);
        camera.GetComponent<ProCamera2DNumericBoundaries>().enabled = false;
        camera.GetComponent<ProCamera2DRooms>().enabled = false;
    }

    private void PlaySound(AudioSource source) {
        // A repeated call leaves a clip that is already playing running instead of restarting it.
        if (!source.isPlaying) {
            source.Play();
        }
    }

    public void OnDrawGizmos() {
        Gizmos.color = Color.red;
        // Shows in the editor the point the zoom pans to.
        Gizmos.DrawWireSphere(transform.position + (Vector3)cameraOffset, .1f);
    }

    public void OnHugStart() {
        triggers.SetActive(false);
    }

    public void OnHugEnd() {
        explosionParticles.Play();
        strikeParticles.Play();
        killedSound.Play();
        blood.SetActive(true);
        Events.Trigger(new E_CameraShake() { shakePreset = shakePreset });
        grate.Break();
        gameObject.SetActive(false);
    }

    public void Hug() {
        Core.Get<IOptionalProgressionService>()
            .Unlock(OnHugMimicOptionalProgression);
    }

    public bool IsHugEnabled => false;

    public bool CanPassObstacles => false;
}
