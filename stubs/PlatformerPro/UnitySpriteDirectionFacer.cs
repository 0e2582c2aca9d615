// Stand-in for Platformer PRO (UnitySpriteDirectionFacer): plain stand-in. While enabled, it turns
// the character's object to the side it walks to (a negative x scale faces left).
using UnityEngine;

namespace PlatformerPro
{
    public class UnitySpriteDirectionFacer : MonoBehaviour
    {
        void LateUpdate()
        {
            var character = GetComponentInParent<Character>();
            float vx = character.Velocity.x;
            if (vx == 0f) return;
            var root = character.transform;
            root.localScale = new Vector3(Mathf.Abs(root.localScale.x) * Mathf.Sign(vx), root.localScale.y, root.localScale.z);
        }
    }
}
