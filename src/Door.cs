/*
 * Swaps the door between its closed and open sprites as the hero enters or leaves its trigger,
 * playing the matching sound at a random pitch within pitchRange each time. Break closes the door,
 * turns the trigger into a solid collider of half the width, and makes the body non-kinematic. It
 * then pushes the door away from the hero and spins it, and moves it to the Destroyable layer.
 */
using UnityEngine;

public class Door : MonoBehaviour, IBreakable
{

    public Sprite closedSprite;
    public AudioSource closeSound;
    public Vector2 pitchRange = new Vector2(0.95f, 1.05f);
    private float kickPower = 400;
    private float kickTorque = 400;

    public Sprite openSprite;
    public AudioSource openSound;
    private SpriteRenderer spriteRenderer;
    private BoxCollider2D boxCollider;
    private Rigidbody2D rb2d;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = closedSprite;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Open();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Close();
        }
    }

    private void Open()
    {
        spriteRenderer.sprite = openSprite;
        openSound.PlayRandomPitch(pitchRange.x, pitchRange.y);
    }

    private void Close()
    {
        spriteRenderer.sprite = closedSprite;
        closeSound.PlayRandomPitch(pitchRange.x, pitchRange.y);
    }

    #region IBreakable
    public void Break()
    {
        // Break calls Close even when the door is already closed, so the close sound always plays.
        Close();
        boxCollider.isTrigger = false;
        // Only the width is halved and the height is kept, so a 2x3 box becomes 1x3.
        boxCollider.size = new Vector2(boxCollider.size.x * 0.5f, boxCollider.size.y);

        // The vector points from the hero to the door, so the kick always sends the door away from
        // the hero. Normalizing keeps the force at kickPower at any distance.
        var kickDir = (transform.position - Hero.instance.transform.position).normalized;
        var kickVec = kickDir * kickPower;
        rb2d.isKinematic = false;
        rb2d.AddForce(kickVec);
        rb2d.AddTorque(kickTorque);

        gameObject.layer = LayerMask.NameToLayer("Destroyable");
    }
    #endregion
}
