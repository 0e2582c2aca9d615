/*
 * Knocks a rigidbody away from whatever hit it: from the damage source in `OnDamage`, or from the
 * hero in `Break`. Each push adds a directional force, an upward kick and a random spin, and
 * spawns `spawnOnPush` at most once every 0.25 s.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class PushableRigidbody : MonoBehaviour, IBreakable
{
    public float horizontalLaunchPower = 100f;
    public float verticalLaunchPower = 100f;
    public float rotationPower = 10f;
    public GameObject spawnOnPush;
    public Rigidbody2D rb;
    float lastParticlesTime;
    bool initialized;

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        // Guarded so it can run from both `Start` and `Break`, since `Break` may be called before
        // `Start`.
        if (!initialized)
        {
            if (rb == null)
                rb = GetComponent<Rigidbody2D>();
            // Starting the timer here means no particles spawn within 0.25 s of initialization.
            lastParticlesTime = Time.time;
            initialized = true;
        }
    }

    void OnDamage(Damage damage)
    {
        Vector2 damageDirection = (transform.position - damage.source.position);
        Push(damageDirection);
    }

    void Push(Vector2 direction)
    {
        // Only the direction is kept, then scaled. For example, a direction of (3,4) normalizes to
        // (0.6,0.8), giving (60,80) + (0,100) = (60,180) with both powers at 100.
        rb.AddForce(direction.normalized * horizontalLaunchPower + Vector2.up * verticalLaunchPower);
        // `Random.value` is in [0,1], so the torque falls in [-rotationPower/2, rotationPower/2].
        rb.AddTorque((Random.value - .5f) * rotationPower);
        if (spawnOnPush != null)
            if (Time.time - lastParticlesTime > 0.25f)
            {   
                lastParticlesTime = Time.time;
                Instantiate(spawnOnPush, transform.position, transform.rotation);
            }
    }

    public void Break()
    {
        Initialize();
        Vector2 direction = transform.position - Hero.instance.transform.position;
        Push(direction);
    }
}
