using UnityEngine;

public class Fairy : MonoBehaviour, IHuggable
{
    /// <summary>
    /// The width of the lissajous
    /// </summary>
    public float width = 6f;

    /// <summary>
    /// The height of the lissajous
    /// </summary>
    public float height = 3f;
    /// <summary>
    /// The speed that the lissajous repeats. 
    /// </summary>
    public float speed = 1f;

    /// <summary>
    /// The number of loops that occur.
    /// Higher numbers cause the bug to turn more corners.
    /// </summary>
    public float lissajous = 3f;

    private float startPhase;
    private float currentPhase;
    private Vector3 startPosition;
    private Vector3 previousPosition;

    private SpriteRenderer spriteRenderer;
    private bool moving = true;
    private bool hasSpawnedCorpse = false;

    /// <summary>
    /// The added torque when the fairy corpses spawn
    /// </summary>
    public float rotationPower = 10f;

    /// <summary>
    /// The horizontal launch power for the fairy corpses
    /// </summary>
    public float horizontalLaunchPower = 10;

    /// <summary>
    /// The vertical launch power for the fairy corpses
    /// </summary>
    public float verticalLaunchPower = 10;

    /// <summary>
    /// Particles for hit in case of diying by attack
    /// </summary>
    public GameObject bloodParticles;
    public GameObject corpsePrefab;

    /// <summary>
    /// The particles system only can be emitted every 0.1 seconds
    /// </summary>
    private float lastParticlesTime;

    public AudioSource onKilledFairySound;

    public bool canTriggerMassacreEnding = true;

    private void Start()
    {
        startPosition = this.transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Random start phase so fairies sharing a path are out of step.
        startPhase = Random.value * 100;
        currentPhase = startPhase;
    }

    private void OnHugStart()
    {
        moving = false;
    }

    private void OnHugEnd()
    {
        moving = true;
        // A hug kills the fairy as well, through the same corpse path as damage.
        SpawnCorpse();
    }

    private void Update()
    {
        if (moving)
        {
            // The hug stops movement by skipping the phase advance.
            currentPhase += (Time.deltaTime * speed);

            previousPosition = transform.position;

            transform.position = GetPathPoint(currentPhase);

            // Faces the sprite left when it moved left this frame.
            spriteRenderer.flipX = (previousPosition.x - transform.position.x) > 0;
        }
        
    }

    //visualize its path in the editor
    private void OnDrawGizmosSelected()
    {
        Vector3 previous = this.transform.position;

        // Draws 500 steps of 0.02 phase, that is ten radians, about 1.6 turns.
        for (int i = 0; i < 500; i++)
        {
            float phase = i / 50f;
            Vector3 next = GetPathPoint(phase);
            Debug.DrawLine(next, previous, Color.yellow);
            previous = next;
        }
    }

    private Vector3 GetPathPoint(float phase)
    {
        // In play mode the path is anchored at the start position; in the editor it follows the
        // current transform.
        if (Application.isPlaying) {
            return startPosition + new Vector3(width * Mathf.Cos(phase), height * Mathf.Sin(phase * lissajous));
        }
        else {
            return this.transform.position + new Vector3(width * Mathf.Cos(phase), height * Mathf.Sin(phase * lissajous));
        }
    }

    private void OnDamage(Damage damage)
    {
        SpawnCorpse();
    }

    private void SpawnCorpse()
    {
        // Guarded so a hug end and damage in the same frame spawn only one corpse and count one
        // kill.
        if (!hasSpawnedCorpse)
        {
            hasSpawnedCorpse = true;

            onKilledFairySound?.Play();

            if (bloodParticles != null && (Time.time - lastParticlesTime) > 0.1f)
            {
                lastParticlesTime = Time.time;
                Instantiate(bloodParticles, transform.position, transform.rotation);
            }

            var fairyCorpse = Instantiate(corpsePrefab, transform.position, transform.rotation, transform.parent);
            var componentsInChildren = fairyCorpse.GetComponentsInChildren<Rigidbody2D>();
            foreach (var rigidbody in componentsInChildren)
            {
                rigidbody.AddForce(horizontalLaunchPower * UnityEngine.Random.insideUnitCircle + Vector2.up * verticalLaunchPower);
                rigidbody.AddTorque((UnityEngine.Random.value - 0.5f) * rotationPower);
            }

            GameplayDirector.instance.currentFairyMassacreCount++;

            // Reaching the threshold loads the massacre ending half a second later.
            if (canTriggerMassacreEnding && GameplayDirector.instance.currentFairyMassacreCount >= GameplayDirector.instance.fairyMassacreThreeshold)
            {
                GameplayDirector.LoadEnding(EndingTypes.KillAllFairies, 0.5f);
            }

            Destroy(gameObject);
        }
    }

    public bool CanPassObstacles
    {
        get { return false; }
    }

    #region IHuggable
    public GameObject hugTarget 
    { get { return gameObject; } }

    public void Hug()
    {
    }

    public bool IsHugEnabled { get {  return true; } }
    #endregion
}
