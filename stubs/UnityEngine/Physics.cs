// Stand-in for the Unity engine's physics and camera (UnityEngine), plain: box colliders centred on
// their objects, trigger enter and exit, FixedJoint, raycasts, and a camera that looks along +z.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>No integration and no gravity: forces move nothing.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
    }

    /// <summary>A box of the given size centred on the object.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
    }

    /// <summary>While its body is not kinematic, keeps it at the offset from the connected body that it had at the first step.</summary>
    public class FixedJoint : Component
    {
        public Rigidbody connectedBody;
        private bool hasOffset;
        private Vector3 offset;

        internal void Hold()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (connectedBody == null || body == null || body.isKinematic) return;
            if (!hasOffset)
            {
                offset = transform.position - connectedBody.transform.position;
                hasOffset = true;
            }
            transform.position = connectedBody.transform.position + offset;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        private static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && !col.destroyed) list.Add(col);
                }
            }
            return list;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return System.Math.Abs(d.x) <= (a.size.x + b.size.x) / 2
                && System.Math.Abs(d.y) <= (a.size.y + b.size.y) / 2
                && System.Math.Abs(d.z) <= (a.size.z + b.size.z) / 2;
        }

        /// <summary>The joints, then OnTriggerEnter / OnTriggerExit for pairs that start or stop overlapping.</summary>
        internal static void Step()
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy) go.GetComponent<FixedJoint>()?.Hold();
            }
            List<Collider> colliders = ActiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger is reported, with no check for a
                    // Rigidbody, unlike Unity, which sends trigger messages only when at least one
                    // of the two objects has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Send(pair, "OnTriggerEnter");
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                {
                    Send(pair, "OnTriggerExit");
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Send((Collider, Collider) pair, string message)
        {
            foreach (Component c in pair.Item1.gameObject.components.ToArray())
            {
                if (c.live) Engine.Message(c, message, pair.Item2);
            }
            foreach (Component c in pair.Item2.gameObject.components.ToArray())
            {
                if (c.live) Engine.Message(c, message, pair.Item1);
            }
        }

        /// <summary>The nearest collider box on a layer in the mask that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // t is counted in lengths of ray.direction, which is not normalised here; Unity's
                // Ray normalises its direction, so distances and maxDistance agree with Unity only
                // for a unit direction.
                if (Enter(ray, c, out float t) && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Enter(Ray ray, Collider c, out float enter)
        {
            Vector3 centre = c.transform.position;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { centre.x - c.size.x / 2, centre.y - c.size.y / 2, centre.z - c.size.z / 2 };
            float[] hi = { centre.x + c.size.x / 2, centre.y + c.size.y / 2, centre.z + c.size.z / 2 };
            // near starts at 0, so a ray whose origin lies inside a box hits it at distance 0,
            // unlike Unity, whose raycasts miss colliders that contain the origin.
            float near = 0, far = float.MaxValue;
            enter = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                if (d[axis] == 0)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis]) return false;
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return false;
            }
            enter = near;
            return true;
        }
    }

    /// <summary>Looks along +z, one screen unit per world unit.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    // The Camera's enabled flag is not checked, unlike Unity, which returns only
                    // an enabled camera tagged MainCamera.
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position - transform.position; }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
        }
    }
}
