/*
 * Animates a gem orbiting a center target. Each frame it is pulled toward the center, pushed away
 * from each listed target, slowed by friction, and clamped within maxRadius. After
 * MoveToCollectPosition clears the center target, the gem pulls back toward its starting local
 * position. It snaps there and disables itself once it is within 0.0625 units or maxTimeToRelax
 * seconds have passed since that call.
 */
using UnityEngine;

public class TetraGemAnimation : MonoBehaviour
{
    public float mass = 1;
    public float gravity = 100;
    public float averageRadius = 0.5f;
    public float friction = 0.1f;
    public float initialSpeed = 1;
    public Transform centerTarget;
    public Transform[] targets;
    public float pullToCenter = 1;
    public bool disableLineRenderers = true;
    public float maxRadius = 0.8f;
    public float maxTimeToRelax = 12;
    public float delayAfterSimulation = 0.1f;

    private Vector2 startPosition;
    private Vector2 position;
    private Vector2 speed;
    private Vector2 accel;

    private TrailRenderer trailRenderer;
    private float relaxStartTimestamp;
    private bool enableSimulation = false;

    public bool isInRelaxedPosition = false;

    // Start is called before the first frame update
    void Start()
    {
        trailRenderer = GetComponent<TrailRenderer>();
        position = transform.position;
        startPosition = transform.localPosition;
        // The initial velocity points in a random direction, with a length up to initialSpeed.
        speed = Random.insideUnitCircle * initialSpeed;
        // The simulation starts delayAfterSimulation seconds after Start.
        Invoke("StartSimulation", delayAfterSimulation);
    }

    private void StartSimulation()
    {
        enableSimulation = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (enableSimulation)
        {
            accel = Vector2.zero;
            Vector2 distance = Vector2.zero;
            if (centerTarget != null)
            {
                distance = centerTarget.position - transform.position;
                Debug.DrawLine(transform.position, centerTarget.position, Color.green);
            }
            else
            {
                // Without a center target, the pull aims back at the starting local position.
                distance = startPosition - (Vector2)transform.localPosition;
            }

            float sqrDistance = distance.sqrMagnitude;
            // Forces apply only when the squared distance is at least averageRadius. The pull
            // grows with the squared distance and the number of targets: at distance 1, with
            // gravity 100, four targets, pullToCenter 1 and mass 1, it adds 400 toward the center.
            if (sqrDistance >= averageRadius)
            {
                Vector2 center = distance.normalized * sqrDistance * gravity * targets.Length * pullToCenter;
                accel += center / mass;
            }

            if (centerTarget != null)
            {
                foreach (Transform target in targets)
                {
                    distance = target.position - transform.position;
                    sqrDistance = distance.sqrMagnitude;
                    if (sqrDistance >= averageRadius)
                    {
                        // Subtracting the offset toward each target pushes the gem away from it,
                        // in proportion to the distance.
                        Vector2 force = distance * gravity;
                        accel -= force / mass;
                        Debug.DrawLine(transform.position, target.position, Color.yellow);
                    }
                }
            }

            // This drag is proportional to velocity, which damps the orbit; integration uses
            // smoothDeltaTime to soften frame spikes.
            accel -= speed * friction;
            speed += accel * Time.smoothDeltaTime;
            position += speed * Time.smoothDeltaTime;

            LimitPosition();

            transform.position = position;

            if (centerTarget == null)
            {
                // Once relaxed or out of time, the gem snaps to its start, optionally hides its
                // trail, and turns off this component, so Update stops.
                isInRelaxedPosition = ((Vector2) transform.localPosition - startPosition).magnitude < 0.0625f;
                if (isInRelaxedPosition || Time.time - relaxStartTimestamp > maxTimeToRelax)
                {
                    transform.localPosition = startPosition;
                    if (disableLineRenderers)
                    {
                        trailRenderer.enabled = false;
                    }
                    enabled = false;
                }
            }
        }
    }

    private void LimitPosition()
    {
        if (centerTarget != null)
        {
            // The offset from the center is clamped to maxRadius, which keeps the gem inside the
            // drawn gizmo sphere.
            position = Vector2.ClampMagnitude(position - (Vector2)centerTarget.position, maxRadius) + (Vector2)centerTarget.position;
        }
    }

    private void Activate_()
    {
        MoveToCollectPosition();
    }

    public void MoveToCollectPosition()
    {
        relaxStartTimestamp = Time.time;
        centerTarget = null;
        // Friction is raised to 1 and the pull is doubled, and each call doubles the pull again.
        friction = 1;
        pullToCenter *= 2;
    }

    void OnDrawGizmos() {
        if (centerTarget != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(centerTarget.position, maxRadius);
        }
    }
}
