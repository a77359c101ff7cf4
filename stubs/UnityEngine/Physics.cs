// Stands in for the Unity engine's physics (Physics, Rigidbody, the colliders, Collision, Ray,
// RaycastHit, ForceMode): a plain replacement, not Unity's code. Bodies move by their velocity with
// no gravity and no pushing; colliders are boxes that follow position and rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// An impulse on a body of mass 1, along the body's own axes.
        /// </summary>
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity = velocity + rotation * force;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        internal virtual Vector3 HalfSize => Vector3.zero;

        /// <summary>
        /// The world box that holds the collider as it is turned.
        /// </summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var ((position, rotation), half) = (transform.World(), HalfSize);
            var extent = Abs(rotation * new Vector3(half.x, 0, 0)) + Abs(rotation * new Vector3(0, half.y, 0)) + Abs(rotation * new Vector3(0, 0, half.z));
            return (position - extent, position + extent);
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 HalfSize => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders()
        {
            return GameObject.all.Where(g => g.InScene).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        /// <summary>
        /// The nearest collider that the ray enters within maxDistance, triggers too, as Unity's
        /// default; a collider that holds the ray's start is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default;
            foreach (var collider in Colliders())
            {
                var (min, max) = collider.Bounds();
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis];
                    if (step == 0)
                    {
                        if (from < min[axis] || from > max[axis]) exit = float.NegativeInfinity;
                        continue;
                    }
                    float near = (min[axis] - from) / step, far = (max[axis] - from) / step;
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter > 0 && enter <= exit && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter (if either is a trigger) or OnCollisionEnter to
        /// both objects of each pair that begins to overlap, one of them with a Rigidbody.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in GameObject.all.Where(g => g.InScene).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            var colliders = Colliders().Select(c => (collider: c, bounds: c.Bounds(), body: c.GetComponent<Rigidbody>() != null)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = 0; colliders[i].body && j < colliders.Count; j++)
                    if (j != i && !(colliders[j].body && j < i) && Overlap(colliders[i].bounds, colliders[j].bounds))
                        now.Add((colliders[i].collider, colliders[j].collider));
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                Enter(a, b, a.isTrigger || b.isTrigger);
                Enter(b, a, a.isTrigger || b.isTrigger);
            }
            touching = now;
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            for (int axis = 0; axis < 3; axis++)
                if (a.min[axis] >= b.max[axis] || b.min[axis] >= a.max[axis]) return false;
            return true;
        }

        static void Enter(Collider self, Collider other, bool trigger)
        {
            foreach (var behaviour in self.gameObject.components.OfType<Behaviour>().ToList())
            {
                if (trigger) Application.Message(behaviour, "OnTriggerEnter", other);
                else Application.Message(behaviour, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
            }
        }
    }
}
