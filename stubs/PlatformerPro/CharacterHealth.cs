// Stand-in for Platformer PRO (CharacterHealth): plain stand-in, the component that marks what a
// character can be hurt through.
using UnityEngine;

namespace PlatformerPro
{
    public class CharacterHealth : MonoBehaviour
    {
    }
}
