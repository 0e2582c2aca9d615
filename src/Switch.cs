/*
 * Activates linked objects when the switch is hit by allowed damage or touched by a collider that
 * has no CharacterItem component. An activation first checks every requirement and the excluded
 * item list. It then applies a scale effect and the activated sprite, plays a sound at a random
 * pitch, and sends "Activate_" to each target. It also deactivates the listed objects. The used
 * flag blocks repeat hits until Recycle runs, either after a timer or when a collider leaves a
 * reusable switch.
 */
using System.Collections.Generic;
using SolraNix.Tools.Extensions;
using Sirenix.OdinInspector;
using UnityEngine;

public class Switch : SerializedMonoBehaviour
{
    public GameObject target;
    public GameObject[] extraTargets;
    public GameObject[] deactivateGameObjects;
    public SwitchEffect switchEffect;
    public float timeToRecycle = -1;
    public Sprite activatedSprite;
    public ITriggerRequirement[] requirements;
    public List<ItemTypes> notActivateWith = new List<ItemTypes>{ItemTypes.Shotgun, ItemTypes.Sword};

    [Header("Sound")]
    public Vector2 pitchRange;
    private bool used;
    private Vector3 startScale;
    private AudioSource audioSource;
    public bool isReusable;
    public Sprite deactivatedSprite;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Any sprite assigned to this field in the Inspector is replaced by the renderer's
        // starting sprite, which Recycle later restores.
        deactivatedSprite = GetComponent<SpriteRenderer>().sprite;
    }

    void Start()
    {
        // The scale is recorded here so Recycle can undo the flip or squash.
        startScale = transform.localScale;
        GetComponent<Collider2D>().isTrigger = true;
    }
    // OnDamaged event
    void OnDamage(Damage damage)
    {
        // All requirements must pass; a null or empty array counts as satisfied.
        bool conditionSatisfied = true;
        if(requirements != null && requirements.Length > 0)
        {
            foreach (var triggerRequirement in requirements)
            {
                if (!triggerRequirement.CheckRequirement())
                {
                    conditionSatisfied = false;
                    break;
                }
            }
        }

        // A hit from a listed item type never activates the switch, even if every requirement
        // passes.
        conditionSatisfied &= !notActivateWith.Contains(damage.item);

        if(!used && conditionSatisfied)
        {
            used = true;
            // Effect
            switch (switchEffect)
            {
                case SwitchEffect.VerticalFlip:
                    // Negating the y scale mirrors the switch upside down; Squash halves the x
                    // scale instead. Both stay in place until Recycle.
                    transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
                    break;

                case SwitchEffect.Squash:
                    transform.localScale = new Vector3(transform.localScale.x*0.5f, transform.localScale.y, transform.localScale.z);
                    break;
            }
            // Graphics
            if (activatedSprite != null)
            {
                GetComponent<SpriteRenderer>().sprite = activatedSprite;
            }
            if (audioSource != null)
            {
                audioSource.PlayRandomPitch(pitchRange.x, pitchRange.y);
            }
            // Send message to target
            if (target != null)
            {
                // The target is also passed as the message argument. TetraGemAnimation has a
                // receiver with this name, and DontRequireReceiver lets targets without one ignore
                // the message.
                target.SendMessage("Activate_", target, SendMessageOptions.DontRequireReceiver);
            }
            if (extraTargets != null)
            {
                foreach (var extraTarget in extraTargets)
                {
                    extraTarget?.SendMessage("Activate_", extraTarget, SendMessageOptions.DontRequireReceiver);
                }
            }
            // Deactivate gameObjects
            if (deactivateGameObjects != null)
            {
                foreach (var deactivateGameObject in deactivateGameObjects)
                {
                    deactivateGameObject.SetActive(false);
                }
            }

			// Recycle timeout
			if(timeToRecycle >= 0)
            {
                Invoke("Recycle", timeToRecycle);
            }
        }
    }

    void Recycle()
    {
        used = false;
        // Graphics
        if (deactivatedSprite != null)
        {
            GetComponent<SpriteRenderer>().sprite = deactivatedSprite;
        }
        transform.localScale = startScale;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Colliders that carry a CharacterItem are skipped here, so touch activation always uses a
        // fresh Damage value.
        if (collision.GetComponent<CharacterItem>() == null)
        {
            OnDamage(new Damage());
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // A reusable switch resets as soon as any collider leaves, with no check on which one.
        if (isReusable)
        {
            Recycle();
        }
    }

    // Editor
    void OnDrawGizmos()
    {
        if(target != null)
        {
            Gizmos.DrawLine(transform.position, target.transform.position);
        }

        if (extraTargets != null)
        {
            foreach (var extraTarget in extraTargets)
            {
                if (extraTarget != null)
                {
                    Gizmos.DrawLine(transform.position, extraTarget.transform.position);
                }
            }
        }
    }

    void TestSound()
    {
        GetComponent<AudioSource>().PlayRandomPitch(pitchRange.x, pitchRange.y);
    }
}
