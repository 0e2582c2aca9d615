/*
 * Turns a hit into a death effect. OnDamage records the hit and its direction from the damage
 * source. An object with a PlatformerPro Enemy passes the damage on to it; any other object spawns
 * its corpse at once. SpawnCorpse acts only once per object and raises E_MinionKilled each time it
 * does. If the hero is super, it bursts five blood effects and removes the object. Otherwise it
 * throws a physics corpse away from the source and an optional weapon back toward it, reports
 * weapon kills to the arena service when allowed, and destroys the object.
 */
using UnityEngine;

public class CorpseSpawner : MonoBehaviour
{
    public GameObject corpsePrefab;
    public GameObject weaponPrefab;
    public GameObject bloodParticles;
    public float horizontalLaunchPower = 1000;
    public float verticalLaunchPower = 1000;
    public float rotationPower = 100;

    public bool canTriggerMassacreEnding;

    /// <summary>
    /// Set only by the direct-spawn path in OnDamage; SpawnCorpse guards itself with hasSpawned.
    /// </summary>
    public bool spawned { get; private set; }

    private Vector2 direction;
    private float lastParticlesTime;
    private bool hasSpawned;
    private Damage lastDamage;

    void Start()
    {
        lastParticlesTime = Time.time;
    }

    void Break()
    {
        // Goes through OnDamage as one point of damage from the hero, so Break follows the same
        // enemy-or-corpse choice.
        OnDamage(new Damage
        {
            source = Hero.instance.transform,
            amount = 1
        });
    }

    void OnDamage(Damage damage)
    {
        // A disabled component ignores damage entirely.
        if (enabled)
        {
            lastDamage = damage;

            // Points from the source to this object; the z part is dropped when the Vector3 is
            // stored as a Vector2.
            direction = transform.position - damage.source.position;

            var enemy = GetComponent<PlatformerPro.Enemy>();

            if (enemy != null)
            {
                // The enemy receives the amount with a default damage type and no impact
                // direction.
                enemy.Damage(new PlatformerPro.DamageInfo(damage.amount, default(PlatformerPro.DamageType), Vector2.zero));
            }
            else
            {
                SpawnCorpse();
                spawned = true;
            }
        }

    }

    void SpawnCorpse()
    {
        if (!hasSpawned)
        {
            hasSpawned = true;

            // The kill event is raised once, with the corpse, so a hit that an enemy survives is
            // not counted as a kill.
            Bridavia.Core.Get<IEventService>().Trigger<E_MinionKilled>(new E_MinionKilled());

            if (Hero.instance.isSuperLonk)
            {
                if (bloodParticles != null)
                {
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                }

                // This path spawns no corpse or weapon and does not notify the arena service.
                Destroy(gameObject);
            }
            else
            {

                // This throttles blood to one effect per 0.1 seconds, timed from Start. For
                // example, a Start at 5.0 and a spawn at 5.05 produce no blood.
                if (bloodParticles != null && Time.time - lastParticlesTime > 0.1f)
                {
                    lastParticlesTime = Time.time;
                    Instantiate(bloodParticles, transform.position, transform.rotation);
                }

                var corpse = Instantiate(corpsePrefab, transform.position, transform.rotation, transform.parent);
                var rb = corpse.GetComponent<Rigidbody2D>();
                // With the defaults of 1000 each, a hit from straight left pushes the corpse 1000
                // right and 1000 up. The torque is random within ±rotationPower/2, which is ±50 by
                // default.
                rb.AddForce(direction.normalized * horizontalLaunchPower + Vector2.up * verticalLaunchPower);
                rb.AddTorque((UnityEngine.Random.value - 0.5f) * rotationPower);

                if (weaponPrefab != null)
                {
                    var weapon = Instantiate(weaponPrefab, transform.position, transform.rotation, transform.parent);
                    var weaponRb = weapon.GetComponent<Rigidbody2D>();
                    if (weaponRb != null)
                    {
                        // The weapon flies the opposite way, back toward the damage source.
                        weaponRb.AddForce(-direction.normalized * horizontalLaunchPower + Vector2.up * verticalLaunchPower);
                        weaponRb.AddTorque((UnityEngine.Random.value - 0.5f) * rotationPower);
                    }
                }

                // Only kills made with a weapon count toward the massacre ending.
                if (canTriggerMassacreEnding &&
                    lastDamage != null &&
                    lastDamage.WithWeapon)
                {
                    Bridavia.Core.Get<GameplayArenaZoneService>().NotifyEnemyKilled();
                }

                Destroy(gameObject);
            }
        }
    }
}
