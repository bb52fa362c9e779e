// Stand-in for the Unity engine, which is not rebuilt here: sphere colliders, trigger overlaps sent
// as OnTriggerEnter/OnTriggerExit each fixed step, raycasts, and a Rigidbody that holds its state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.InScene && gameObject.activeInHierarchy; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 WorldCenter
        {
            get { return transform.position + transform.rotation * center; }
        }
    }

    /// <summary>
    /// A kinematic body ignores the velocities set on it, as the physics engine does.
    /// </summary>
    public class Rigidbody : Component
    {
        private Vector3 linearVelocity;
        private Vector3 spin;
        public bool isKinematic;

        public Vector3 velocity
        {
            get { return linearVelocity; }
            set { linearVelocity = isKinematic ? linearVelocity : value; }
        }

        public Vector3 angularVelocity
        {
            get { return spin; }
            set { spin = isKinematic ? spin : value; }
        }
    }

    public static class Physics
    {
        private static readonly List<KeyValuePair<SphereCollider, SphereCollider>> touching = new List<KeyValuePair<SphereCollider, SphereCollider>>();

        private static List<SphereCollider> Colliders()
        {
            List<SphereCollider> all = new List<SphereCollider>();
            foreach (GameObject go in Host.Live())
            {
                foreach (SphereCollider c in go.GetComponents<SphereCollider>())
                {
                    if (c.Live)
                    {
                        all.Add(c);
                    }
                }
            }
            return all;
        }

        /// <summary>
        /// Overlaps with a trigger that begin send OnTriggerEnter, and those that end send
        /// OnTriggerExit, to the scripts of both objects. A pair whose collider is gone or disabled
        /// is dropped without a message.
        /// </summary>
        internal static void Step()
        {
            touching.RemoveAll(p => !p.Key.Live || !p.Value.Live);
            List<SphereCollider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i];
                    SphereCollider b = all[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject)
                    {
                        continue;
                    }
                    KeyValuePair<SphereCollider, SphereCollider> pair = new KeyValuePair<SphereCollider, SphereCollider>(a, b);
                    bool overlap = Vector3.Distance(a.WorldCenter, b.WorldCenter) < a.radius + b.radius;
                    if (overlap != touching.Contains(pair))
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        if (overlap)
                        {
                            touching.Add(pair);
                        }
                        else
                        {
                            touching.Remove(pair);
                        }
                        Host.Broadcast(a.gameObject, message, b);
                        Host.Broadcast(b.gameObject, message, a);
                    }
                }
            }
        }

        /// <summary>
        /// The spheres on the mask's layers that the ray crosses within maxDistance.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (SphereCollider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 toCenter = c.WorldCenter - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float miss = toCenter.sqrMagnitude - along * along;
                float r2 = c.radius * c.radius;
                if (miss > r2)
                {
                    continue;
                }
                float distance = along - (float)System.Math.Sqrt(r2 - miss);
                if (distance >= 0 && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = distance });
                }
            }
            return hits.ToArray();
        }
    }
}
