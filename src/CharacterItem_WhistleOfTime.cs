/*
 * Using the whistle plays its notes and sound, stops the hero's vertical movement and forces an
 * idle animation for 0.2. Withdrawing it stops the notes and announces the pedestal ID passed with
 * the use, if there was one. Sacrificing it triggers an event to deactivate the current pedestal.
 */
using UnityEngine;

public class CharacterItem_WhistleOfTime : CharacterItem
{
    [SerializeField] private ParticleSystem notes;

    private AudioSource whistleSound;
    private IEventService events;

    private int lastPedestalID;

    protected override void Awake()
    {
        base.Awake();
        whistleSound = GetComponent<AudioSource>();
        events = Bridavia.Core.Get<IEventService>();
    }

    protected override void OnUse(object data)
    {
        notes.Play();
        whistleSound.Play();
        Hero.instance.character.SetVelocityY(0f);
        Hero.instance.character.ForceAnimation(PlatformerPro.AnimationState.idle, 0.2f);
        // When data is given it must be a boxed int. Null stores -1, which OnWithdraw treats as no
        // pedestal to announce.
        if (data != null)
        {
            lastPedestalID = (int)data;
        }
        else
        {
            lastPedestalID = -1;
        }
    }

    protected override void OnWithdraw()
    {
        notes.Stop();
        if (lastPedestalID >= 0)
        {
            events.Trigger(new E_WhistlePedestalActivated() { id = lastPedestalID });
        }
    }

    public override void PrepareToSacrifice()
    {
        base.PrepareToSacrifice();
        events.Trigger(new E_DeactivateCurrentPedestal());
    }
}
