/*
 * Whenever any collider enters this trigger, moves the hero's x to the respawn point's x and keeps
 * its y and z.
 */
using UnityEngine;

public class MoveHeroHorizontally : MonoBehaviour
{
    public Transform respawn;

    private Transform heroTransform;

    private void OnTriggerEnter2D(Collider2D other)
    {
        heroTransform = Hero.instance.transform;
        heroTransform.position = new Vector3(respawn.position.x, heroTransform.position.y, heroTransform.position.z);
    }
}
