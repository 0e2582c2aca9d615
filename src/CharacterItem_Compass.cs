/*
 * Shows a compass that points at the current ending marker once the hero has stood still for
 * timeToShow seconds, with input enabled and nothing to interact with. Awake subscribes to
 * new-marker events, and Start takes the current marker from HintList. Each frame, Update works
 * out the arrow's target angle, or spins the arrow idly when there is no usable marker, and then
 * calls Show or Hide. Show and Hide tween the background's position and scale and share the shown
 * and animating flags, so a call made while a tween is running is ignored.
 */
using System.Runtime.CompilerServices;
using Bridavia;
using DG.Tweening;
using UnityEngine;

public class CharacterItem_Compass : CharacterItem
{
    private const PlatformerPro.AnimationState CompassAnimation = (PlatformerPro.AnimationState)10001;
    private const PlatformerPro.AnimationState DefaultAnimation = (PlatformerPro.AnimationState)0;

    [SerializeField]
    private Transform compassBg;
    [SerializeField]
    private Transform arrow;
    [SerializeField]
    public float timeToShow = 1f;
    [SerializeField]
    public float animationTime = 0.5f;
    [SerializeField]
    public float reverseAnimationTime = 0.25f;
    public float idleRotationSpeed = 1f;

    private bool shown = false;
    private bool animating = false;
    /// <summary>
    /// Seconds the hero has stayed still with input enabled and no interactable; any change resets
    /// it to zero.
    /// </summary>
    private float stillTimer = 0;
    private Vector3 targetRotation = Vector3.zero;
    public EndingPositionMarker currentTarget;

    private IEventService events;
    
    protected override void Awake()
    {
        base.Awake();
        events = Core.Get<IEventService>();
        events.Subscribe<E_NewEndingMark>(gameObject, OnNewEndingMark);
    }

    protected override void Start() {
        base.Start();
        // The compass starts fully shrunk, so it stays hidden until Show scales it up.
        compassBg.localScale = Vector3.zero;
        events.Trigger(new E_CompassPicked() { picked = true });
        currentTarget = HintList.currentMarker;
    }

    void OnNewEndingMark(E_NewEndingMark e)
    {
        currentTarget = e.marker;
    }

    private void Update()
    {
        if (currentTarget != null && !currentTarget.undefindedPosition)
        {
            Debug.DrawLine(compassBg.position, currentTarget.transform.position);
            // The direction is measured from one unit above the background. The angle derived from
            // it is only stored here; Show rotates the arrow to it when the compass appears.
            Vector3 direction = (currentTarget.transform.position - (compassBg.position + Vector3.up)).normalized;
            bool lookRight = Hero.instance.transform.localScale.x < 0;
            // The item's x-scale follows the hero's: a negative hero scale gives -1, otherwise 1.
            transform.localScale = new Vector3(lookRight ? -1 : 1, transform.localScale.y, transform.localScale.z);
            // The angle is in degrees from the +x axis and counterclockwise is positive, so a
            // target straight above gives 90.
            float angle = Vector2.SignedAngle(Vector2.right, direction);

            targetRotation = new Vector3(0, 0, angle);
        }
        else
        {
            float angle = Time.time * idleRotationSpeed;
            arrow.localEulerAngles = new Vector3(0, 0, angle);
        }

        if (Hero.instance.character.Velocity == Vector2.zero && 
            Hero.instance.Interactable == null &&
            Hero.instance.InputState == HeroInputState.Enabled)
        {
            stillTimer += Time.deltaTime;
        }
        else
        {
            stillTimer = 0;
        }

        // Show and Hide are called every frame, and their flag checks make repeat calls do nothing
        // until the state has to change.
        if (stillTimer >= timeToShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Show()
    {
        if (!shown && !animating)
        {
            Hero.instance.character.ForceAnimation(CompassAnimation, 0.25f);
            animating = true;
            shown = true;
            compassBg.DOLocalMoveY(1, animationTime).SetEase(Ease.OutBack);
            compassBg.DOScale(1, animationTime).SetEase(Ease.OutBack).OnComplete(() => { animating = false; });

            if (currentTarget != null && !currentTarget.undefindedPosition)
            {
                // A random start angle makes the elastic tween swing in from a new heading each
                // time the compass appears.
                arrow.transform.eulerAngles = new Vector3(0, 0, Random.value * 360);
                arrow.DORotate(targetRotation, 1.5f).SetEase(Ease.OutElastic);
            }
        }
    }

    public void Hide()
    {
        if (shown && !animating)
        {
            Hero.instance.character.ForceAnimation(DefaultAnimation, 0);
            animating = true;
            shown = false;
            compassBg.DOLocalMoveY(0, reverseAnimationTime).SetEase(Ease.InBack);
            compassBg.DOScale(0, reverseAnimationTime).SetEase(Ease.InBack)
                .OnComplete(() => { animating = false; });
        }
    }

    public override void PrepareToSacrifice()
    {
        // Leaves the background at full size and announces that the compass is no longer picked.
        transform.localPosition = Vector3.zero;
        compassBg.localScale = Vector3.one;
        events.Trigger(new E_CompassPicked() { picked = false });
    }
    
    void RemoveItem()
    {
        Hero.instance.RemoveTreasure(ItemType);
    }
}
