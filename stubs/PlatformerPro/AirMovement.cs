// Stand-in for Platformer PRO (AirMovement): plain stand-in, the character's jump settings as data.
using UnityEngine;

namespace PlatformerPro
{
    public class AirMovement : MonoBehaviour
    {
        /// <summary>The highest the character can jump, in world units.</summary>
        public float maxJumpHeight;
    }
}
