/*
 * Each frame, tests the point at this object's position for a collider on layerMask. When that
 * collider differs from the last one found, it calls EnterArea on the AmbientArea it carries and
 * records that area as current.
 */
using UnityEngine;

public class AmbientTriggerer : MonoBehaviour
{
    [SerializeField] LayerMask layerMask;

    Collider2D lastCollider = null;

    public AmbientArea currentAmbient;

    void Update()
    {
        CheckIfNewAmbient();
    }

    void CheckIfNewAmbient()
    {
        Collider2D detectedCollider = Physics2D.OverlapPoint(transform.position, layerMask);

        if (detectedCollider != null)
        {
            TrySwitchingAmbient(detectedCollider);
        }
    }

    void TrySwitchingAmbient(Collider2D collider)
    {
        // Staying inside one area calls EnterArea only once. A collider without an AmbientArea is
        // still remembered, so it is not checked again on later frames.
        if (collider != null && collider != lastCollider)
        {
            lastCollider = collider;
            AmbientArea ambient = collider.GetComponent<AmbientArea>();
            if (ambient != null)
            {
                currentAmbient = ambient;
                ambient.EnterArea();
            }
        }
    }
}
