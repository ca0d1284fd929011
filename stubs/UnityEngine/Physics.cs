// Stand-in for the Unity engine's physics (UnityEngine): bodies move by their velocity and box
// colliders that overlap get the trigger and collision messages. No collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>
        /// Only the linear change is applied and the position is ignored, so no spin results; Unity
        /// also changes the angular velocity for a push away from the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocity += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual bool Overlap(Collider other, out Vector3 point)
        {
            point = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        private Vector3 Min => transform.position + center - size * 0.5f;
        private Vector3 Max => transform.position + center + size * 0.5f;

        internal override bool Overlap(Collider other, out Vector3 point)
        {
            point = Vector3.zero;
            if (!(other is BoxCollider box)) return false;
            var min = new Vector3(Mathf.Max(Min.x, box.Min.x), Mathf.Max(Min.y, box.Min.y), Mathf.Max(Min.z, box.Min.z));
            var max = new Vector3(Mathf.Min(Max.x, box.Max.x), Mathf.Min(Max.y, box.Max.y), Mathf.Min(Max.z, box.Max.z));
            point = (min + max) * 0.5f;
            return min.x < max.x && min.y < max.y && min.z < max.z;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public static class Physics
    {
        private static readonly HashSet<(int, int)> IgnoredLayers = new HashSet<(int, int)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                IgnoredLayers.Add((layer1, layer2));
                IgnoredLayers.Add((layer2, layer1));
            }
            else
            {
                IgnoredLayers.Remove((layer1, layer2));
                IgnoredLayers.Remove((layer2, layer1));
            }
        }

        internal static void Clear()
        {
            IgnoredLayers.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Moves the bodies, then sends Enter, Stay and Exit for every pair of colliders.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            // Bodies move by velocity alone, with no gravity, while a Unity Rigidbody falls under
            // gravity by default.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * deltaTime;

            // Every enabled collider takes part, with or without a Rigidbody; Unity sends these
            // messages only when at least one of the pair has a Rigidbody.
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject || IgnoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (!a.Overlap(b, out var point)) continue;
                    now.Add((a, b));
                    Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter", point);
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList())
                Send(pair.Item1, pair.Item2, "Exit", null);
            touching = now;
        }

        private static void Send(Collider a, Collider b, string phase, Vector3? point)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Host.SendToObject(a.gameObject, "OnTrigger" + phase, b);
                Host.SendToObject(b.gameObject, "OnTrigger" + phase, a);
                return;
            }
            var collision = new Collision();
            if (point.HasValue) collision.contacts = new[] { new ContactPoint { point = point.Value } };
            Host.SendToObject(a.gameObject, "OnCollision" + phase, collision);
            Host.SendToObject(b.gameObject, "OnCollision" + phase, collision);
        }
    }
}
