// Stand-in for Platformer PRO (UpAndDownPlatform): plain stand-in. Once activated, the platform
// travels topOffset units up (down when speed is negative) at speed units per second, then stops.
using UnityEngine;

namespace PlatformerPro
{
    public class UpAndDownPlatform : MonoBehaviour
    {
        public float speed = 1f;
        public float topOffset = 3f;

        float travelled = -1f;

        /// <summary>Starts the travel; the character is the one that activated it (may be null).</summary>
        public void Activate(Character character) => travelled = 0f;

        void Update()
        {
            if (travelled < 0f) return;
            float step = Mathf.Min(Mathf.Abs(speed) * Time.deltaTime, topOffset - travelled);
            transform.position += Vector3.up * Mathf.Sign(speed) * step;
            travelled += step;
            if (travelled >= topOffset) travelled = -1f;
        }
    }
}
