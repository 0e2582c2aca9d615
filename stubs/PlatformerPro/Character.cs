// Stand-in for Platformer PRO's Character: plain stand-in, a data holder of the input source it
// reads and whether input is enabled; it moves nothing.
using UnityEngine;

namespace PlatformerPro
{
    public class Character : MonoBehaviour
    {
        public Input Input { get; set; }
        public bool InputEnabled { get; set; } = true;
    }
}
