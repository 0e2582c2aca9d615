/*
 * Drives a hanging jail that swings until cut, then falls under physics and opens to release a
 * rescued hero. While Hanging, Update sways it along a sine. OnCut switches to Dropped, spawns an
 * inactive NPC, adds a Rigidbody2D and schedules OpenJail after openTimeout seconds. OpenJail acts
 * once, on the timeout or on the body going to sleep, whichever comes first. It swaps the sprite,
 * replaces the captured hero with the NPC and raises a jail-opened event.
 */
using UnityEngine;
using DG.Tweening;
using RSG;
using Bridavia.Services;
using static SkinJailServiceUtils.Messages;

public class HeroJail : MonoBehaviour
{
    public GameObject rescuedHeroNPC;
    public Transform capturedHero;
    public SpriteRenderer jailSpriteRenderer;

    public Sprite openJailSprite;
    public SkinDataInfo skin;
    public float automaticCutTopMargin = 0.05f;
    public float openTimeout = 8f;
    public float maxTilt = 10f;
    public float frequency = 1f;

    private IPromise<SkinDataInfo> onSubscribePromise;

    public SkinDataInfo Skin { private get; set; } = null;

    private float startPhase;
    private JailState state = JailState.Hanging;

    private RescuedNPC instantiatedNPC;
    private Rigidbody2D rb;
    private AudioSource impactAudio;

    void Start()
    {
        impactAudio = GetComponent<AudioSource>();

        // A random phase between 0 and 100 keeps separate jails from swinging in step.
        startPhase = UnityEngine.Random.value * 100;
    }

    void Update()
    {
        if (state == JailState.Hanging)
        {
            // Example: maxTilt 10 and frequency 1 give an angle between -10 and 10 degrees, one
            // full swing every 2π seconds.
            float rotation = maxTilt * Mathf.Sin(Time.time * frequency + startPhase);
            transform.localRotation = Quaternion.Euler(0, 0, rotation);
        }

        if (rb != null && rb.IsSleeping())
        {
            OpenJail();
        }
    }

    public void OnCut()
    {
        if (state == JailState.Hanging)
        {
            state = JailState.Dropped;

            InstanceSkin();

            rb = gameObject.AddComponent<Rigidbody2D>();

            DOTween.Sequence().InsertCallback(openTimeout, OpenJail);
        }
    }

    private void InstanceSkin()
    {
        GameObject instance = Instantiate(rescuedHeroNPC, capturedHero.transform.position, Quaternion.identity);
        instance.SetActive(false);
        instantiatedNPC = instance.GetComponent<RescuedNPC>();
        instantiatedNPC.onSubscribeSkin = Bridavia.Core.Get<IHeroSkinsService>().Subscribe(skin.ID);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (state == JailState.Dropped)
        {
            impactAudio.PlayOneShot(impactAudio.clip);
        }
    }

    void OpenJail()
    {
        // The state check turns whichever of timeout or sleep arrives second into a no-op.
        if (state == JailState.Dropped)
        {
            state = JailState.Open;

            jailSpriteRenderer.sprite = openJailSprite;

            capturedHero.gameObject.SetActive(false);

            instantiatedNPC.transform.position = capturedHero.transform.position;
            instantiatedNPC.gameObject.SetActive(true);
            instantiatedNPC.OnRecruit();

            Events.Trigger(new E_OnJailOpened() { id = transform.GetSiblingIndex() });
        }
    }

    enum JailState
    {
        Hanging,
        Dropped,
        Open
    }
}
