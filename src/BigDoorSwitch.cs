/*
 * Drives a pressure switch and the door it opens. Weight is 1 for the hero plus 1 per weighted
 * item, or 5 when the princess is carried. The switch sinks and the door rises by that weight over
 * the required 5, over a time that grows with the weight. Leaving the switch tweens both back and
 * fires OnDoorClose. A full-weight push latches holdTheDoor, so leaving no longer closes the door.
 * Only Activate_ then closes it, quickly, and loads the desert-gate ending.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class BigDoorSwitch : MonoBehaviour {
    
    private Hero hero;

    /// <summary>
    /// Cleared by PushDoor and set again by either release. Trigger-stay calls every frame, so this
    /// lets only one push tween start per stay.
    /// </summary>
    private bool pushAvailable = true;

    private float lastWeight = 5;
    /// <summary>
    /// Divisor for the displacement factor and threshold for latching the door open; a weight of 5
    /// gives full displacement.
    /// </summary>
    private float requiredWeight = 5;

    public float maxSwitchDisplacement = 0.8f;
    public float maxDoorDisplacement = 4;

    public float pushTimeFactor = 2;
    public float releaseTimeFactor = 0.5f;

    public Transform switchTransform;
    public Transform doorTransform;
    private Tweener switchTweener;
    private Tweener doorTweener;

    private Vector3 doorStartPosition;
    private Vector3 switchStartPosition;

    public AudioSource doorOpening;
    public AudioSource doorClosing;

    [SerializeField]
    public UnityEvent OnDoorClose;

    /// <summary>
    /// Set when a full-weight door tween completes; while true OnTriggerExit2D leaves the hero
    /// parented and the door up.
    /// </summary>
    bool holdTheDoor; 
    void Start () {
        doorStartPosition = doorTransform.position;
        switchStartPosition = switchTransform.position;
    }

    /// <summary>
    /// Clears the latch and blocks hero input before the quick close, so the hero cannot walk off
    /// during the closing ending.
    /// </summary>
    void Activate_() {
        holdTheDoor = false;
        Hero.instance.InputState = HeroInputState.Blocked;
        QuickReleaseDoor();
    }

    void OnTriggerStay2D (Collider2D collision) {
        // Another body staying on the switch must not make it forget the hero standing there.
        Hero stayingHero = collision.gameObject.GetComponent <Hero> ();
        if (stayingHero != null) {
            hero = stayingHero;
            // Parenting the hero to the switch makes it ride the switch down as the switch tween
            // moves.
            Hero.instance.transform.parent = transform;
            // Hero with two weighted items: 1 + 2 = 3.
            int weight = 1;
            foreach (CharacterItem item in hero.currentItems)
            {
                if(item.hasWeight)
                {
                    weight++;
                }
            }
            // Runs after the count, so carrying the princess always yields 5 whatever else is
            // held.
            foreach (CharacterItem item in hero.currentItems)
            {
                if(item.ItemType == ItemTypes.Princess)
                {
                    weight = 5;
                }
            }
            PushDoor (weight);
        }
        
    }

    void OnTriggerExit2D (Collider2D collision) {
        if (hero != null && !holdTheDoor) {
            hero.transform.parent = null;
            hero = null;
            ReleaseDoor();
            
        }
    }
    
    private void PushDoor (int weight) {
        if (pushAvailable && weight > 0) {
            doorOpening.Play();
            pushAvailable = false;
            lastWeight = weight;
            // Weight 2 gives 0.4: with defaults the switch sinks 0.32 and the door rises 1.6, both
            // over 4 seconds.
            float weightFactor = weight / requiredWeight;
            switchTweener?.Kill ();
            doorTweener?.Kill ();
            switchTweener = switchTransform.DOMove (switchStartPosition + Vector3.down * weightFactor * maxSwitchDisplacement, weight * pushTimeFactor).SetEase (Ease.Linear);
            doorTweener = doorTransform.DOMove (doorStartPosition + Vector3.up * weightFactor * maxDoorDisplacement, weight * pushTimeFactor).SetEase (Ease.Linear);
            // Only a full push latches; lighter pushes stay open only while the hero remains on
            // the switch.
            if (weight >= requiredWeight) {
                doorTweener.OnComplete(delegate {
                    switchTweener?.Kill();
                    doorTweener?.Kill();
                    holdTheDoor = true;
                });
                
            }
        }
    }

    private void QuickReleaseDoor () {
        doorClosing.Play();
        doorOpening.Stop();
        switchTweener?.Kill ();
        doorTweener?.Kill ();
        // The door drops in a fixed 0.25 seconds here instead of the weight-scaled release time,
        // then the ending is loaded half a second later.
        switchTweener = switchTransform.DOMove (switchStartPosition, lastWeight * releaseTimeFactor).SetEase (Ease.OutBounce);
        doorTweener = doorTransform.DOMove(doorStartPosition, 0.25f).SetEase(Ease.InExpo).OnComplete(delegate {
            OnDoorClose.Invoke();
            GameplayDirector.LoadEnding(EndingTypes.PrincessToDesertGate, 0.5f);
        });
        // Resets the stored weight and re-arms pushing, matching ReleaseDoor.
        lastWeight = 5;
        pushAvailable = true;
    }

    private void ReleaseDoor () {
        if (!pushAvailable) {
            doorClosing.Play();
            doorOpening.Stop();
            switchTweener?.Kill ();
            doorTweener?.Kill ();
            switchTweener = switchTransform.DOMove (switchStartPosition, lastWeight * releaseTimeFactor).SetEase (Ease.OutBounce);
            doorTweener = doorTransform.DOMove(doorStartPosition, lastWeight * releaseTimeFactor).SetEase(Ease.InExpo).OnComplete(delegate {
                OnDoorClose.Invoke();
            });
            lastWeight = 5;
            pushAvailable = true;
        }
    }
    
}
