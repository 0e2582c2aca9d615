/*
 * A checkpoint pedestal. While unused and not broken, a collider entering makes it the hero's
 * interactable and exiting clears it. Interact marks it used and asks the hero to use the whistle
 * with this pedestal's id. SetPedestalUsed updates the animator, respawn point and particles
 * unless broken, and turns the collider off once the pedestal is used or broken.
 */
using UnityEngine;

public class WhistlePedestal : TriggerArea, IInteractable
{
    [SerializeField] Transform respawnPoint;
    [SerializeField] ParticleSystem particles;

    bool used;
    int id;
    Animator animator;
    bool broken;
    new Collider2D collider;
    public bool IsInteractionAvailable { get { return !used; }}

    void Awake()
    {
        // The id is the sibling index, so reordering pedestals in the hierarchy changes their ids.
        id = transform.GetSiblingIndex();
        animator = GetComponent<Animator>();
        collider = GetComponent<Collider2D>();
    }

    public void SetPedestalBroken()
    {
        animator.SetBool("Broken", true);
        particles.Stop();
        broken = true;
    }

    public void SetPedestalUsed(bool used)
    {
        if (!broken)
        {
            this.used = used;
            animator.SetBool("Activated", used);

            if (used)
            {
                Hero.instance.Interactable = null;
                // Registers this pedestal's respawn point together with its id.
                GameplayDirector.SetRespawnPoint(respawnPoint.position, id);
                particles.Play();
            }
            else
            {
                particles.Stop();
            }
        }
        // Runs even when broken, so calling this on a broken pedestal still switches its collider
        // off; used here is the parameter, not the field.
        collider.enabled = !used && !broken;
    }

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (!used && !broken)
        {
            Hero.instance.Interactable = this;
        }
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (!used && !broken)
        {
            Hero.instance.Interactable = null;
        }
    }
   
    public void Interact()
    {
        // Clears the hero's interactable before using the whistle so this pedestal cannot be
        // triggered again through it.
        Hero.instance.Interactable = null;
        used = true;
        Hero.instance.UseItem(ItemTypes.Whistle, id);
    }
}
