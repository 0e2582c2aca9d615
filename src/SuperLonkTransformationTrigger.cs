/*
 * Plays a one-shot scripted transformation cutscene when something enters this trigger and the
 * requirement passes. The RunMetamorphosis coroutine takes over the hero with automatic input,
 * blocks pausing and raises the letterbox. It then walks the hero to this trigger's x and drives
 * the altar, gem, halo, trap, armor and sword tweens with timed waits. At the end it restores the
 * values it saved at the start and hands control back. The two camera targets are set partway
 * through the coroutine, and TweenToTarget relies on them.
 */
using System.Collections;
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using SolraNix.Tools.Extensions;
using Sirenix.OdinInspector;
using PlatformerPro;
using UnityEngine;

public class SuperLonkTransformationTrigger : SerializedMonoBehaviour
{
    public Vector2 letterboxAmount = new Vector2(0, 0.1f);
    public AudioClip music;
    public ITriggerRequirement triggerRequirement;
    public Transform groundAltar;
    public Transform leftTrapTransform;
    public Transform rightTrapTransform;
    public Transform transformationPosition;
    public Transform tetraForceWallEmblem;
    public GameObject tetraForceDummy;
    public GameObject doorCloseTrigger;
    public SpriteRenderer swordSpriteRenderer;
    public SpriteRenderer haloSpriteRenderer;
    public TetraGemAnimation[] tetragemDummies;
    public SpriteRenderer[] ultimateGearParts;
    public ParticleSystem transformationParticles;
    public Ease haloEase;
    public float altarAppearanceTime = 4f;
    public float delayBeforeActivatingGems = 1f;
    public float haloTime = 6f;
    public float gemsDelayBeforeGoingUp = 1f;
    public float gemsAheadAnimationTime = 3f;
    public float tetraGemsAnimationTime = 6f;
    public float elevationDelay = 2f;
    public float armorColoringTime = 1f;
    public float armorPartsTime = 1f;
    public float dropHeroTime = 3f;
    public float flashHoldTime = 1f;
    public float haloOffTime = 6f;
    public float heroRevealTime = 6f;
    public float wakeStepTime = 2f;
    public float pickupSwordTime = 0.5f;
    public float grantSwordTime = 10f;
    public ShakePreset altarUpShakePreset;
    public ShakePreset gemsInPlaceShakePreset;
    public ShakePreset transformationShakePreset;
    public AudioSource earthquakeSound;
    public AudioSource miniearthquakeSound;
    public AudioSource upAltarSound;
    public AudioSource showPartsSound;
    public AudioSource fusionPartsSound;
    public AudioSource itemPickedSound;

    private LetterboxController letterboxController;
    private bool used;
    private CameraTarget heroTarget;
    private CameraTarget gemTarget;

    private void Awake()
    {
        letterboxController = ProCamera2D.Instance.GetComponent<LetterboxController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag is set before the coroutine starts, so entries during the cutscene are ignored;
        // nothing resets it, so the sequence runs at most once per instance.
        if (!used)
        {
            if (triggerRequirement.CheckRequirement())
            {
                used = true;
                StartCoroutine(RunMetamorphosis());
            }
        }
    }

    private IEnumerator RunMetamorphosis()
    {
        doorCloseTrigger.SetActive(false);
        // The terminal velocity and letterbox range are captured here and written back at the very
        // end, so the settings this sequence overrides are restored.
        float savedTerminalVelocity = Hero.instance.character.terminalVelocity;
        Vector2 saveLetterBoxAmount = letterboxController.letterboxRange;
        Hero.instance.VisibleExclamation = true;
        Hero.instance.EnableAutomaticInput();
        GameplayDirector.instance.PauseDisabled = true;
        letterboxController.letterboxRange = letterboxAmount;
        letterboxController.Set(true);
        yield return new WaitForSeconds(letterboxController.animationTime);
        Hero.instance.VisibleExclamation = false;
        // The two loops settle the hero on this trigger's x. For a hero at x 5 with the trigger at
        // 3, the first loop holds Left until x is at most 3; if the hero stops at 2.9, the second
        // loop holds Right until x reaches 3. Each loop yields one frame per step.
        while (Hero.instance.transform.position.x > transform.position.x)
        {
            Hero.instance.automaticInput.currentKey = AutomaticInputKey.Left;
            yield return null;
        }
        Hero.instance.automaticInput.currentKey = AutomaticInputKey.None;
        while (Hero.instance.transform.position.x < transform.position.x)
        {
            Hero.instance.automaticInput.currentKey = AutomaticInputKey.Right;
            yield return null;
        }
        Hero.instance.automaticInput.currentKey = AutomaticInputKey.None;
        MusicDirector.SwitchMusic(music, 0f, -1);
        yield return new WaitForSeconds(1f);
        earthquakeSound.Play();
        // SetRelative makes the altar rise one unit from wherever it currently stands rather than
        // move to world y 1.
        groundAltar.DOMoveY(1f, altarAppearanceTime).SetRelative(true);
        Core.Get<IEventService>().Trigger(new E_CameraShake{ shakePreset = altarUpShakePreset});
        // The empty sequence acts as a timer that starts the altar sound 0.3 seconds after the
        // rise begins.
        DOTween.Sequence().InsertCallback(0.3f, upAltarSound.Play);
        yield return new WaitForSeconds(altarAppearanceTime);
        yield return new WaitForSeconds(delayBeforeActivatingGems);
        // Both camera targets must be assigned here, before any TweenToTarget call reads them.
        heroTarget = ProCamera2D.Instance.GetCameraTarget(Hero.instance.transform);
        heroTarget.TargetInfluenceV = 0f;
        gemTarget = ProCamera2D.Instance.AddCameraTarget(tetraForceDummy.transform);
        Hero.instance.character.terminalVelocity = 0f;
        // The forced animation lasts for the total of every wait until the next ForceAnimation,
        // plus one second of margin. With the defaults that is 6 + 6 + 2 + 1 + 1 = 16 seconds,
        // while the coroutine waits 6 + 6 + 2 + 1 + 1 = 16 seconds before replacing it.
        Hero.instance.character.ForceAnimation(TArgonianAnimationState.Metamorphosis1, tetraGemsAnimationTime + haloTime + elevationDelay + armorPartsTime + 1);
        tetraForceDummy.SetActive(true);
        // The dummy waits gemsDelayBeforeGoingUp, rises to the emblem's height, and only then
        // sends every gem back toward its collect position.
        tetraForceDummy.transform.DOMoveY(tetraForceWallEmblem.position.y, gemsAheadAnimationTime).SetDelay(gemsDelayBeforeGoingUp).OnComplete(() =>
        {
            foreach (TetraGemAnimation tetraGemAnimation in tetragemDummies)
            {
                tetraGemAnimation.MoveToCollectPosition();
            }
        });
        yield return new WaitForSeconds(tetraGemsAnimationTime);
        miniearthquakeSound.Play();
        // The pitch is chosen from the clip length and haloTime, plus 0.5. A 3-second clip with
        // haloTime 6 gives 3 / 6 + 0.5 = 1.0.
        upAltarSound.pitch = upAltarSound.clip.length / haloTime + 0.5f;
        upAltarSound.Play();
        Core.Get<IEventService>().Trigger(new E_CameraShake{ shakePreset = gemsInPlaceShakePreset});
        // This moves the vertical camera influence to the hero (1) and away from the gem dummy (0)
        // over the halo phase.
        TweenToTarget(1, haloTime);
        Hero.instance.spriteRenderer.DOColor(Color.black, haloTime);
        DOTween.To(() => haloSpriteRenderer.size, x => haloSpriteRenderer.size = x, new Vector2(6,13), haloTime).SetEase(haloEase);
        // The traps spread relative to their positions by 3 units each way; the halo-off step
        // later pulls them back by 1.5, so a left trap starting at x 0 ends at -1.5.
        leftTrapTransform.DOMoveX(-3, haloTime).SetRelative().SetEase(haloEase);
        rightTrapTransform.DOMoveX(3, haloTime).SetRelative().SetEase(haloEase);
        Hero.instance.transform.DOMoveX(transform.position.x, haloTime);
        // The vertical lift waits elevationDelay, while the horizontal centering starts at once;
        // the coroutine waits for both by yielding haloTime + elevationDelay.
        Hero.instance.transform.DOMoveY(transformationPosition.position.y, haloTime).SetDelay(elevationDelay).SetEase(Ease.InOutQuad);
        yield return new WaitForSeconds(haloTime + elevationDelay);
        showPartsSound.Play();
        Hero.instance.character.transform.DOMove(Hero.instance.transform.position, armorColoringTime + armorPartsTime + flashHoldTime);
        foreach (SpriteRenderer gearPart in ultimateGearParts)
        {
            gearPart.DOColor(Color.white, armorColoringTime);
            // Each gear part first whitens over armorColoringTime, then flies to the hero while
            // shrinking to zero. The hero sprite and halo fades below use the same delay.
            gearPart.transform.DOMove(Hero.instance.transform.position, armorPartsTime).SetDelay(armorColoringTime).SetEase(Ease.InBack);
            gearPart.transform.DOScale(0, armorPartsTime).SetDelay(armorColoringTime).SetEase(Ease.InBack);
        }
        Hero.instance.spriteRenderer.DOFade(0, armorPartsTime).SetDelay(armorColoringTime).SetEase(Ease.InBack);
        haloSpriteRenderer.DOFade(1, armorPartsTime).SetDelay(armorColoringTime).SetEase(Ease.InBack);
        yield return new WaitForSeconds(armorColoringTime + armorPartsTime);
        transformationParticles.Play();
        Core.Get<IEventService>().Trigger(new E_CameraShake{ shakePreset = transformationShakePreset});
        Hero.instance.TransformIntoSuperLonk();
        fusionPartsSound.Play();
        // With the defaults this lasts 6 + 6 + 1 + 1 = 14 seconds, covering the 1 + 6 + 6 = 13
        // seconds of waits before the next forced animation.
        Hero.instance.character.ForceAnimation(TArgonianAnimationState.Metamorphosis2, haloOffTime + heroRevealTime + flashHoldTime + 1);
        yield return new WaitForSeconds(flashHoldTime);
        Hero.instance.spriteRenderer.DOFade(1, transformationParticles.main.duration * 0.5f);
        haloSpriteRenderer.DOFade(0.25f, transformationParticles.main.duration);
        upAltarSound.Play();
        // The target y of -24 is an absolute world coordinate, not an offset from the hero's
        // position.
        Hero.instance.transform.DOMoveY(-24, dropHeroTime).SetEase(Ease.OutBounce);
        DOTween.To(() => haloSpriteRenderer.size, x => haloSpriteRenderer.size = x, new Vector2(3,13), haloOffTime).SetEase(haloEase);
        leftTrapTransform.DOMoveX(1.5f, haloOffTime).SetRelative().SetEase(haloEase);
        rightTrapTransform.DOMoveX(-1.5f, haloOffTime).SetRelative().SetEase(haloEase);
        yield return new WaitForSeconds(haloOffTime);
        Hero.instance.spriteRenderer.DOColor(Color.white, haloOffTime);
        swordSpriteRenderer.DOColor(Color.white, heroRevealTime);
        haloSpriteRenderer.DOFade(0.25f, heroRevealTime);
        yield return new WaitForSeconds(heroRevealTime);
        Hero.instance.character.ForceAnimation(HeroAnimationState.IntroPayIttakeagoodlook, wakeStepTime + 1);
        showPartsSound.Play();
        yield return new WaitForSeconds(wakeStepTime);
        // This swaps the camera influence back: the hero goes to 0 and the gem dummy to 1 over two
        // seconds.
        TweenToTarget(0, 2);
        Hero.instance.character.ForceAnimation(TArgonianAnimationState.WakeUp, wakeStepTime + 1);
        yield return new WaitForSeconds(wakeStepTime * 1);
        Hero.instance.character.ForceAnimation(HeroAnimationState.JumpVictory, wakeStepTime + 1);
        // The dummy and the sword both drop to the hero's height and deactivate themselves when
        // their tweens complete.
        tetraForceDummy.transform.DOMoveY(Hero.instance.transform.position.y, pickupSwordTime).SetEase(Ease.InBack).OnComplete(() => tetraForceDummy.SetActive(false));
        swordSpriteRenderer.transform.DOMoveY(Hero.instance.transform.position.y, pickupSwordTime).SetEase(Ease.InBack).OnComplete(() => swordSpriteRenderer.gameObject.SetActive(false));
        haloSpriteRenderer.DOFade(1, pickupSwordTime).SetEase(Ease.InBack);
        yield return new WaitForSeconds(pickupSwordTime);
        miniearthquakeSound.Play();
        // The pickup sound and the localized message run in the fade's completion callback, so
        // they occur pickupSwordTime after this line.
        haloSpriteRenderer.DOFade(0.25f, pickupSwordTime).SetEase(Ease.OutExpo).OnComplete(() =>
        {
            itemPickedSound.Play();
            TreasureTextManager.DisplayMessageByLocalizationKey("narrations/superhero");
        });
        Hero.instance.character.ForceAnimation(HeroAnimationState.Grab, grantSwordTime);
        yield return new WaitForSeconds(grantSwordTime);
        // The cleanup undoes the earlier overrides: input, pause, letterbox range, terminal
        // velocity and the hero's camera influence. It also removes the target added for the gem
        // dummy. The door trigger disabled at the start stays disabled.
        Hero.instance.EnableManualInput();
        GameplayDirector.instance.PauseDisabled = false;
        letterboxController.letterboxRange = saveLetterBoxAmount;
        letterboxController.Set(false);
        Hero.instance.character.terminalVelocity = savedTerminalVelocity;
        heroTarget.TargetInfluenceV = 1f;
        ProCamera2D.Instance.RemoveCameraTarget(gemTarget.TargetTransform);

    }

    /// <summary>
    /// This tweens the two camera targets in opposite directions so their vertical influences
    /// always sum to 1. A value of 0.25 gives the hero 0.25 and the gem 0.75.
    /// </summary>
    private void TweenToTarget(float normalizedValueToHero, float time)
    {
        DOTween.To(() => heroTarget.TargetInfluenceV, V => heroTarget.TargetInfluenceV = V, normalizedValueToHero, time);
        DOTween.To(() => gemTarget.TargetInfluenceV, V => gemTarget.TargetInfluenceV = V, (1 - normalizedValueToHero), time);
    }
}
