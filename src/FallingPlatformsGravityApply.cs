/*
 * Switches on normal gravity for its body on any collision.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class FallingPlatformsGravityApply : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
    }
}
