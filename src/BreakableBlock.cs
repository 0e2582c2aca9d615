/*
 * Breakable block that implodes and bursts into sprite fragments. Break disables the collider and
 * shrinks the block to nothing. When the shrink completes, it plays a sound, triggers the parent's
 * event triggerer, hides the sprite and spawns each fragment in a ring around the centre. It then
 * destroys the block shortly after timeToDestroy. With breaksOnTouch set, useTrigger selects
 * whether a trigger or a collision starts the break.
 */
using UnityEngine;
using DG.Tweening;

public class BreakableBlock : MonoBehaviour, IBreakable {
    
    public float implodeTime = 0.2f;
    
    public float baseAngle = 45;
    public float baseRadius = 0.7071f;
    public float pushAmount = 500;
    public float playerPushAmount = 500;
    public float torqueAmount = 200;
    
    public float timeToDestroy = 3;
    
    [SerializeField]
    private bool breaksOnTouch;

    public bool useTrigger;
    public BreakFragment[] fragments;

    private BoxCollider2D boxCollider2d;
    private SpriteRenderer spriteRenderer;

    public AudioSource audioSource;

    private EventServiceTriggerer shakeTriggerer;
    
    void Awake () {
        spriteRenderer = GetComponent <SpriteRenderer> ();
        boxCollider2d = GetComponent <BoxCollider2D> ();
    }
    
    public void Break () {
        // Unity's overloaded equality makes this false once the component is destroyed, so a late
        // call does nothing.
        if (this != null) {
            if (boxCollider2d != null) {
                boxCollider2d.enabled = false;
            }

            // Kills any running tweens so the implode scale is not fought by an earlier one.
            transform.DOKill ();
            transform.DOScale (0, implodeTime).SetEase (Ease.InBack).OnComplete (delegate {
                // Falls back to an AudioSource on this object or a parent when none is assigned.
                if (audioSource == null) GetComponentInParent <AudioSource> ()?.PlayRandomPitch(0.8f, 1);
                else audioSource.PlayRandomPitch(0.8f, 1);
                GetComponentInParent<EventServiceTriggerer>()?.TriggerEvent ();
                spriteRenderer.enabled = false;

                for (int fragmentIndex = 0; fragmentIndex < fragments.Length; fragmentIndex++) {
                    SpawnFragment (fragments [fragmentIndex], fragmentIndex);
                }
                // The extra 0.1 seconds is added to timeToDestroy.
                Destroy (gameObject, timeToDestroy + 0.1f);
            });
        }
    }

    void OnTriggerEnter2D (Collider2D collision) {
        if (breaksOnTouch && useTrigger) {
            Break ();
        }
    }

    void OnCollisionEnter2D (Collision2D collision) {
        if (breaksOnTouch && !useTrigger) {
            Break ();
        }
    }

    void SpawnFragment (BreakFragment fragment, int fragmentIndex) {
        // Each fragment is a new object on the Destroyable layer with its own sprite, rigidbody,
        // small box collider and PushableRigidbody.
        GameObject fragmentObject = new GameObject (gameObject.name + " fragment") {layer = LayerMask.NameToLayer ("Destroyable")};
        Vector3 fragmentPosition = GetFragmentPosition (fragmentIndex);
        fragmentObject.transform.position = transform.position + fragmentPosition;
        SpriteRenderer newSpriteRenderer = fragmentObject.AddComponent <SpriteRenderer> ();
        Rigidbody2D fragmentRigidbody2d = fragmentObject.AddComponent <Rigidbody2D> ();
        BoxCollider2D fragmentCollider = fragmentObject.AddComponent <BoxCollider2D> ();
        PushableRigidbody pushableFragment = fragmentObject.AddComponent <PushableRigidbody> ();
        fragmentCollider.size = new Vector2 (0.125f, 0.125f);
        // Adds a push directed from the hero toward the block, so fragments fly away from the
        // hero.
        Vector3 playerPushVector = (transform.position - Hero.instance.transform.position).normalized * playerPushAmount;
        newSpriteRenderer.sprite = fragment.fragmentSprite;
        fragmentRigidbody2d.AddForce (fragmentPosition.normalized * pushAmount + playerPushVector);
        // Random torque between -torqueAmount/2 and +torqueAmount/2.
        fragmentRigidbody2d.AddTorque (torqueAmount * (Random.value - 0.5f));
        pushableFragment.horizontalLaunchPower = pushAmount * 0.5f;
        pushableFragment.verticalLaunchPower = pushAmount * 0.5f;
        pushableFragment.rotationPower = torqueAmount;
    }

    /// <summary>
    /// Spaces fragments evenly around a circle starting at baseAngle. With four fragments and the
    /// defaults 45 and 0.7071, the angles are 45, 135, 225 and 315 degrees, giving offsets of about
    /// (±0.5, ±0.5), the corners of a unit block.
    /// </summary>
    Vector3 GetFragmentPosition (int fragmentIndex) {
        float fragmentFactor = (float)fragmentIndex / fragments.Length;
        float angleInRad = (baseAngle + fragmentFactor * 360) * Mathf.Deg2Rad;
        return new Vector3 (Mathf.Cos (angleInRad), Mathf.Sin (angleInRad)) * baseRadius;
    }
}


[System.Serializable]
public class BreakFragment {
    public Sprite fragmentSprite;
}
