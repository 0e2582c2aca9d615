/*
 * Asks whatever enters its trigger to run a Respawn method, and does nothing if no component on
 * that object has one.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/KillZone")]
    public class KillZone : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D collision)
        {
            collision.gameObject.SendMessage("Respawn", SendMessageOptions.DontRequireReceiver);
        }
    }
}
