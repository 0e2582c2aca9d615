// Stand-in for the Unity engine's 2D physics module: plain stand-in. Colliders are boxes and
// circles placed by their transforms; Physics2D queries test the enabled colliders of active
// objects, with no simulation. Triggers and collisions reach a component only when the host or a
// test calls its OnTrigger…/OnCollision… method. Rigidbody2D records the forces it was given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Destroyable" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 Center => (Vector2)transform.position + Vector2.Scale(offset, transform.lossyScale);
        internal virtual Vector2 HalfExtents => Vector2.zero;
        internal virtual float Radius => -1f;

        /// <summary>Distance from the point to the shape (0 inside).</summary>
        internal float DistanceTo(Vector2 point)
        {
            var d = point - Center;
            if (Radius >= 0f) return Mathf.Max(0f, d.magnitude - Radius);
            var outside = new Vector2(Mathf.Max(0f, Mathf.Abs(d.x) - HalfExtents.x), Mathf.Max(0f, Mathf.Abs(d.y) - HalfExtents.y));
            return outside.magnitude;
        }

        public bool OverlapPoint(Vector2 point) => DistanceTo(point) <= 0f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 HalfExtents
        {
            get { var s = Vector2.Scale(size, transform.lossyScale); return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)) * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        /// <summary>Stand-in only: the forces and torques added so far.</summary>
        public readonly List<Vector2> Forces = new List<Vector2>();
        public float Torque { get; private set; }

        /// <summary>
        /// Forces and torque are only recorded, whatever the mode, and velocity never changes,
        /// while Unity applies them to the body's motion.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => Forces.Add(force);
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => Torque += torque;
        public bool IsSleeping() => velocity == Vector2.zero && angularVelocity == 0f;
    }

    public class Collision2D
    {
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.GetComponent<Rigidbody2D>();
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;

        static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>
        /// Queries here default to every layer, Ignore Raycast included, while Unity defaults to
        /// Physics2D.DefaultRaycastLayers, which leaves that layer out.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = AllLayers) =>
            Colliders(layerMask).Where(c => c.DistanceTo(point) <= radius).ToArray();

        /// <summary>
        /// The angle is ignored, so the box stays axis-aligned, while Unity rotates it by that
        /// angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = AllLayers) =>
            Colliders(layerMask).Where(c => BoxOverlap(c, point, size * 0.5f)).ToArray();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = AllLayers) =>
            Colliders(layerMask).FirstOrDefault(c => c.OverlapPoint(point));

        /// <summary>The first collider the segment crosses, walking from start to end.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = AllLayers)
        {
            var colliders = Colliders(layerMask).ToList();
            float length = (end - start).magnitude;
            // Points are tested at most 0.05 apart (20 steps for a length of 1), so a hit can be
            // reported up to a step past the edge, while Unity finds the exact crossing.
            int steps = Math.Max(1, (int)Math.Ceiling(length / 0.05f));
            for (int i = 0; i <= steps; i++)
            {
                var p = Vector2.Lerp(start, end, (float)i / steps);
                var hit = colliders.FirstOrDefault(c => c.OverlapPoint(p));
                if (hit != null) return new RaycastHit2D { collider = hit, point = p, distance = (p - start).magnitude };
            }
            return default;
        }

        static bool BoxOverlap(Collider2D c, Vector2 center, Vector2 half)
        {
            var d = c.Center - center;
            if (c.Radius >= 0f)
            {
                var closest = new Vector2(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y));
                return (d - closest).magnitude <= c.Radius;
            }
            return Mathf.Abs(d.x) <= half.x + c.HalfExtents.x && Mathf.Abs(d.y) <= half.y + c.HalfExtents.y;
        }
    }
}
