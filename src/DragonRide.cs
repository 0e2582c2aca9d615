/*
 * When the hero first touches the ride trigger, a DOTween sequence takes over. It blocks hero
 * input, jumps the hero onto the dragon at rideOffset, parents the hero to the dragon and plays
 * the flight path. After the path's duration it jumps the hero to heroLandPoint and restores
 * everything it changed. ChatManager stays disabled for the whole ride, and the unride narration
 * options fire at the very end. FixLookPosition and FaceToRight are public methods that mirror the
 * dragon or reset its facing.
 */
using DG.Tweening;
using PlatformerPro;
using UnityEngine;

public class DragonRide : MonoBehaviour
{
    public DOTweenPath tweenPath;
    public BoxCollider2D rideTrigger;
    public BoxCollider2D killCollider;
    private Animator animator;
    public Vector3 rideOffset = new Vector3(0.5f, 0);
    public Transform heroLandPoint;
    public NarrationOptionLauncher onLonkUnridesDragon;

    private NPC npc;

    public float jumpHeight = 1.5f;
    public float jumpTime = 2f;

    private Vector3 previousPosition;

    private bool used = false;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        npc = GetComponent<NPC>();
        npc.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!used && collision.GetComponent<Hero>() != null)
        {
            // The used flag and the disabled rideTrigger let the ride happen only once per
            // instance.
            used = true;
            rideTrigger.enabled = false;
            // Terminal velocity is captured before the sequence starts, so the final callback can
            // restore it after the first callback sets it to zero.
            var saveTerminalVelocity = Hero.instance.character.terminalVelocity;
            var directionFacer = Hero.instance.GetComponent<UnitySpriteDirectionFacer>();

            var sequence = DOTween.Sequence();
            ChatManager.Enabled = false;
            sequence
                .AppendCallback(() => 
                {   
                    npc.enabled = false;
                    killCollider.enabled = false;
                    Hero.instance.InputState = HeroInputState.Disabled;
                    Hero.instance.character.terminalVelocity = 0;
                    // The forced animation outlasts the jump by 0.1 seconds: 2.1 s with the
                    // default jumpTime of 2.
                    Hero.instance.character.ForceAnimation(PlatformerPro.AnimationState.IdleToRun, jumpTime + 0.1f);
                })
                .Append(Hero.instance.transform.DOJump(transform.TransformPoint(rideOffset), jumpHeight, 1, jumpTime).SetEase(Ease.Linear))
                .AppendInterval(0.5f)
                .AppendCallback(() => 
                {
                    previousPosition = this.transform.position;
                    // With the character and facer disabled and the hero parented, the hero
                    // follows the dragon along the path. A local scale of one makes a mirrored
                    // dragon scale mirror the hero as well.
                    Hero.instance.character.enabled = false;
                    directionFacer.enabled = false;
                    Hero.instance.transform.SetParent(this.transform);
                    Hero.instance.transform.localScale = Vector3.one;
                    animator.SetBool("Fly", true);
                    tweenPath.DOPlay();
                })
                .AppendInterval(tweenPath.duration)
                .Append(Hero.instance.transform.DOJump(heroLandPoint.position, jumpHeight, 1, jumpTime).SetEase(Ease.Linear))
                .AppendCallback(() => 
                {
                    Hero.instance.character.enabled = true;
                    Hero.instance.character.terminalVelocity = saveTerminalVelocity;
                    Hero.instance.InputState = HeroInputState.Enabled;
                    Hero.instance.transform.SetParent(null);
                    directionFacer.enabled = true;
                    killCollider.enabled = true;
                    npc.enabled = true;
                    // Hides the dragon's first child once the ride ends.
                    transform.GetChild(0).gameObject.SetActive(false);
                    Hero.instance.FaceTo(true);
                    ChatManager.Enabled = true;
                    onLonkUnridesDragon.TriggerOptions();
                });
        }
    }

    public void FixLookPosition()
    {
        // Facing comes from horizontal movement since the last call. Moving right gives an x scale
        // of 1, and any other case gives -1, including no change in x.
        bool toRight = transform.position.x - previousPosition.x > 0;
        transform.localScale = new Vector3(toRight ? 1 : -1, 1, 1);
        previousPosition = this.transform.position;
    }

    public void FaceToRight()
    {
        animator.SetBool("Fly", false);
        // Resetting the scale to one faces the dragon right and undoes any mirroring from
        // FixLookPosition.
        transform.localScale = Vector3.one;
    }
}
