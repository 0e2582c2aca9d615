// Stand-in for the Unity engine's 2D colliders: data holders. There is no simulation; the host or
// a test calls OnTrigger…/OnCollision… as physics would.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }
}
