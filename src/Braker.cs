/*
 * Base for objects that shatter into child rigidbody parts. Damage reaches Break through either
 * OnDamage overload, and the break happens once. When excludeNullMessages is set, only damage that
 * names an item counts. A break fires onBrake, hides the sprite, activates and flings each part
 * outward and unparents it, plays the sound, calls the subclass hook and then removes this
 * component.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[RequireComponent (typeof (AudioSource))]
public abstract class Braker : SerializedMonoBehaviour {
    [SerializeField]
    private bool excludeNullMessages;
    [SerializeField]
    private UnityEngine.Events.UnityEvent onBrake;
    
    [SerializeField]
    private float violence = 200;
    [SerializeField]
    private float rotationViolence = 50;
    
    private SpriteRenderer spriteRenderer;
    private Rigidbody2D[] parts;
    private bool isBroken;
    private AudioSource breakSound;

    protected abstract void OnDamageApplied();

    protected virtual void Awake () {
        spriteRenderer = GetComponent <SpriteRenderer> ();
        // Includes inactive children, since the parts stay hidden until the break activates them.
        parts = GetComponentsInChildren <Rigidbody2D> (true);
        breakSound = GetComponent<AudioSource>();
    }

    protected void OnDamage (Damage damage) {
        Break (damage);
    }

    protected void OnDamage () {
        Break ((Damage) null);
    }

    private void Break () {
        Break ((Damage)null);
    }

    private void Break (Damage damage) {
        if (!isBroken) {
            // With excludeNullMessages set, a parameterless OnDamage or damage with item None is
            // ignored and the object stays intact.
            if (!excludeNullMessages || (damage != null && damage.item != ItemTypes.None)) {
                isBroken = true;
                onBrake.Invoke();

                if(spriteRenderer != null) spriteRenderer.enabled = false;

                foreach (Rigidbody2D part in parts) {
                    part.gameObject.SetActive (true);
                    part.AddTorque (Random.Range (-rotationViolence, rotationViolence));
                    // Pushes each part away from the centre along its local offset; a part sitting
                    // exactly at the centre normalizes to zero and gets no push.
                    part.AddForce (part.transform.localPosition.normalized * violence);
                    // Unparenting keeps parts in the world after this object is removed.
                    part.transform.SetParent (null);
                }
                breakSound.PlayRandomPitch (0.95f, 1.05f);

                OnDamageApplied ();
                // Destroys only this component, not the GameObject, so the sprite and children
                // remain.
                Destroy (this);
            }
        }
    }

    /// <summary>
    /// In the editor only, refreshes the parts and draws a line to each to show the break layout.
    /// </summary>
    void OnDrawGizmos () {
        if (!Application.isPlaying) {
            parts = GetComponentsInChildren <Rigidbody2D> (true);
            Gizmos.color = Color.white;
            foreach (Rigidbody2D part in parts) {
                Gizmos.DrawLine (transform.position, part.transform.position);
            }
        }
    }
}
