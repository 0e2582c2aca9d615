// Stand-in for Platformer PRO (Character): plain stand-in. It holds what the game reads and sets
// (input, velocity, grounded, terminal velocity, layer masks, forced animation). Each frame, while
// its input is enabled, the horizontal axis walks it at walkSpeed; off the ground it falls, no
// faster than terminalVelocity. Grounded is set by the host or a test (no collision simulation).
using UnityEngine;

namespace PlatformerPro
{
    public class Character : MonoBehaviour
    {
        public float terminalVelocity = 20f;
        public float walkSpeed = 5f;
        public float gravity = 30f;
        public LayerMask geometryLayerMask;
        public LayerMask passthroughLayerMask;
        public LayerMask layerMask;

        Vector2 velocity;
        AnimationState forcedAnimation;
        float forcedUntil = -1f;

        public Input Input { get; set; }
        public bool InputEnabled { get; set; } = true;
        public bool Grounded { get; set; } = true;
        public Vector2 Velocity => velocity;

        /// <summary>The forced animation while its time lasts, else idle.</summary>
        public AnimationState AnimationState => Time.time < forcedUntil ? forcedAnimation : AnimationState.idle;

        public void SetVelocityX(float x) => velocity.x = x;
        public void SetVelocityY(float y) => velocity.y = y;

        public void ForceAnimation(AnimationState state, float time)
        {
            forcedAnimation = state;
            forcedUntil = Time.time + time;
        }

        void Update()
        {
            velocity.x = InputEnabled && Input != null ? Input.HorizontalAxis * walkSpeed : 0f;
            if (Grounded)
                velocity.y = Mathf.Max(velocity.y, 0f);
            else
                velocity.y = Mathf.Max(velocity.y - gravity * Time.deltaTime, -terminalVelocity);
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }
}
