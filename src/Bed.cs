/*
 * Lets one requester occupy the bed. Activate stores the requester and its leave condition, hides
 * the hero and shows the full sprite. Update then pins the occupant to the bed each frame until
 * the condition holds, and Leave restores the hero, the empty sprite and plays the sound. While
 * the bed is occupied, if an ending is set, the stay exceeds timeToFallAsleep and the requirement
 * is met or absent, input is blocked and that ending is loaded once.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

public class Bed : SerializedMonoBehaviour, IActivable {
    
    public ITriggerRequirement sleepRequirement;
    public Sprite emptyBedSprite;
    public Sprite fullBedSprite;
    public EndingTypes endingAfterWaitForSleep;
    
    private GameObject currentContent;
    private SpriteRenderer spriteRenderer;
    private Func <bool> LeaveCondition;
    /// <summary>
    /// Starts at float.MaxValue so the elapsed-time test in Update is negative until Activate
    /// records a real time.
    /// </summary>
    private float activationTime = float.MaxValue;
    
    /// <summary>
    /// Set once and never cleared, so the ending is requested at most once per bed.
    /// </summary>
    private bool asleep;
    public float timeToFallAsleep = 10;

    AudioSource audio;
    void Start () {
        spriteRenderer = GetComponent <SpriteRenderer> ();
        audio = GetComponent <AudioSource> ();
    }
    
    void Update () {
        if (currentContent != null && LeaveCondition != null) {
            currentContent.transform.position = transform.position;
            if (LeaveCondition ()) {
                Leave();
            }

            // With the default timeToFallAsleep of 10, the ending fires on the first frame more
            // than 10 seconds after Activate, and only if nothing made the occupant leave before
            // then.
            if (endingAfterWaitForSleep != EndingTypes.None && Time.time - activationTime > timeToFallAsleep
                && !asleep && (sleepRequirement == null || sleepRequirement.CheckRequirement())) {
                asleep = true;
                Hero.instance.InputState = HeroInputState.Blocked;
                GameplayDirector.LoadEnding(endingAfterWaitForSleep);
            }
        }
    }
    
    public void Activate (GameObject requester, Func<bool> deactivateCondition) {
        // A second requester is ignored while the bed is occupied; the first occupant keeps it.
        if (currentContent == null) {
            activationTime = Time.time;
            LeaveCondition = deactivateCondition;
            currentContent = requester;
            ShowSprites (false);
            spriteRenderer.sprite = fullBedSprite;
            
        }
    }

    public void Leave () {
        if (currentContent != null) {
            ShowSprites(true);
            currentContent = null;
            spriteRenderer.sprite = emptyBedSprite;
            LeaveCondition = null;
            if(audio != null && !audio.isPlaying)
            {
                audio.Play();
            }
            
        }
    }
    
    void ShowSprites (bool show = true) {
        Hero.instance.Visible = show;
    }
    
}
