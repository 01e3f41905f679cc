// Stand-in for the Unity engine's physics and cameras, plain: rigid bodies integrated on the ground
// plane each fixed step (no gravity, no vertical motion, no collision response), box colliders whose
// overlaps send the trigger and collision messages, raycasts against the boxes, and perspective cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1f;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
        Vector3 force, torque;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { Add(ref force, ref velocity, f, mode); }

        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(f), mode); }

        /// <summary>The inertia about the vertical axis is taken as the mass.</summary>
        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { Add(ref torque, ref angularVelocity, t, mode); }

        // Force and acceleration build up until the next step; impulse and velocity change act at once.
        void Add(ref Vector3 pending, ref Vector3 speed, Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: pending += v / mass; break;
                case ForceMode.Acceleration: pending += v; break;
                case ForceMode.Impulse: speed += v / mass; break;
                default: speed += v; break;
            }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) { force = torque = Vector3.zero; return; }
            velocity += force * dt;
            velocity *= Mathf.Max(0f, 1f - drag * dt);
            velocity.y = 0;
            angularVelocity += torque * dt;
            angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
            angularVelocity = new Vector3(0, Mathf.Clamp(angularVelocity.y, -maxAngularVelocity, maxAngularVelocity), 0);
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.y * dt * Mathf.Rad2Deg, Vector3.up) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
                return null;
            }
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
        internal virtual Vector3[] Corners() { return new Vector3[0]; }
        internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3[] Corners()
        {
            Vector3[] c = new Vector3[8];
            for (int i = 0; i < 8; i++)
                c[i] = transform.TransformPoint(center + Vector3.Scale(size / 2f,
                    new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
            return c;
        }

        internal override bool Raycast(Ray ray, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - transform.InverseTransformPoint(ray.origin);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) return false; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0) return false;
            // A ray that starts inside the box hits it here at distance 0, with its origin as the
            // point; Unity's raycasts do not detect a collider that contains the ray's origin.
            distance = Math.Max(near, 0);
            return true;
        }
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { contacts.Clear(); }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Engine.colliders)
                if (c.Live && c.Raycast(ray, out float d) && d < hit.distance)
                    hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
            return hit.collider != null;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody b in Engine.bodies.ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) b.Integrate(dt);

            List<Collider> live = Engine.colliders.Where(c => c.Live).ToList();
            Dictionary<Collider, Rigidbody> rb = live.ToDictionary(c => c, c => c.attachedRigidbody);
            Dictionary<Collider, Vector3[]> corners = live.ToDictionary(c => c, c => c.Corners());
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> order = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = 0; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (i == j || rb[a] == null || rb[a] == rb[b] || rb[b] != null && j < i) continue;
                    if (Overlap(corners[a], corners[b])) { now.Add((a, b)); order.Add((a, b)); }
                }
            foreach ((Collider, Collider) p in order) Send(p, contacts.Contains(p) ? "Stay" : "Enter", rb);
            foreach ((Collider, Collider) p in contacts.Where(p => !now.Contains(p)).ToList())
                if (p.Item1.Live && p.Item2.Live) Send(p, "Exit", rb);
            contacts = now;
        }

        static void Send((Collider a, Collider b) p, string phase, Dictionary<Collider, Rigidbody> rb)
        {
            Rigidbody ra = rb[p.a], rbb = rb[p.b];
            if (p.a.isTrigger || p.b.isTrigger)
            {
                Engine.SendMessage(p.b.gameObject, "OnTrigger" + phase, p.a);
                Engine.SendMessage(p.a.gameObject, "OnTrigger" + phase, p.b);
                if (ra != null && ra.gameObject != p.a.gameObject) Engine.SendMessage(ra.gameObject, "OnTrigger" + phase, p.b);
                if (rbb != null && rbb.gameObject != p.b.gameObject) Engine.SendMessage(rbb.gameObject, "OnTrigger" + phase, p.a);
                return;
            }
            Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rbb != null ? rbb.velocity : Vector3.zero;
            // Collision messages go out here whether or not either body is kinematic; in Unity a
            // kinematic body meeting another kinematic body or a static collider sends no
            // collision messages.
            if (ra != null) Engine.SendMessage(ra.gameObject, "OnCollision" + phase, new Collision { collider = p.b, rigidbody = rbb, relativeVelocity = vb - va });
            if (rbb != null) Engine.SendMessage(rbb.gameObject, "OnCollision" + phase, new Collision { collider = p.a, rigidbody = ra, relativeVelocity = va - vb });
        }

        /// <summary>Separating-axis test on the boxes' flattened horizontal axes and the vertical axis.</summary>
        static bool Overlap(Vector3[] a, Vector3[] b)
        {
            Vector3[] axes = { Flat(a[1] - a[0]), Flat(a[4] - a[0]), Flat(b[1] - b[0]), Flat(b[4] - b[0]), Vector3.up };
            foreach (Vector3 ax in axes)
            {
                if (ax.sqrMagnitude < 1e-8f) continue;
                float amin = float.MaxValue, amax = float.MinValue, bmin = float.MaxValue, bmax = float.MinValue;
                foreach (Vector3 c in a) { float d = Vector3.Dot(c, ax); amin = Math.Min(amin, d); amax = Math.Max(amax, d); }
                foreach (Vector3 c in b) { float d = Vector3.Dot(c, ax); bmin = Math.Min(bmin, d); bmax = Math.Max(bmax, d); }
                if (amax < bmin || bmax < amin) return false;
            }
            return true;
        }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z).normalized; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return Engine.cameras.FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }

        /// <summary>
        /// The camera rendering now, set only inside a camera's render callbacks; none of the
        /// scripts has one, so Update and OnGUI see null, as in Unity.
        /// </summary>
        public static Camera current { get { return null; } }

        float TanHalf { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float x = (p.x / Screen.width * 2f - 1f) * TanHalf * Aspect, y = (p.y / Screen.height * 2f - 1f) * TanHalf;
            // The ray starts at the camera's position in this stub, while Unity starts it on the
            // camera's near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        /// <summary>Screen pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            // A point behind the camera, or within 1e-5 of its plane, gives x and y of 0 here;
            // Unity still projects such a point, giving mirrored screen coordinates with a
            // negative z.
            if (l.z <= 1e-5f) return new Vector3(0, 0, l.z);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1f) / 2f * Screen.width,
                               (l.y / (l.z * TanHalf) + 1f) / 2f * Screen.height, l.z);
        }
    }
}
