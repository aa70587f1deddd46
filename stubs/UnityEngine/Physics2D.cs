// Stand-in for Unity's 2D physics: circle and box colliders placed by their transforms,
// bodies moved by velocity, and the trigger/collision messages of overlapping pairs. Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>
        /// The shape is centred on the transform. These colliders have no offset field, unlike
        /// Unity's, whose offset shifts the shape away from the transform.
        /// </summary>
        internal Vector2 Center { get { return transform.position; } }
        internal float Angle { get { return transform.rotation.eulerAngles.z * Mathf.Deg2Rad; } }
        internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return false; } }
        internal float Radius { get { return ((CircleCollider2D)this).radius * Mathf.Max(Scale.x, Scale.y); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { return new Vector2(size.x * Scale.x, size.y * Scale.y) * 0.5f; } }
    }

    /// <summary>
    /// With no points, HalfSize is zero and IsCircle is false, so this collider overlaps only as a
    /// zero-size box. Unity uses the polygon's own points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        Vector2 force;

        /// <summary>
        /// The force is added to velocity without dividing by a mass (this Rigidbody2D has none),
        /// so it acts as an acceleration. Unity divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 f) { force += f; }
        internal void Move(float dt)
        {
            if (!isKinematic) velocity += (force + Physics2D.gravity * gravityScale) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
        internal static void Reset() { ignored.Clear(); contacts.Clear(); }

        internal static void Step(float dt)
        {
            var live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
            foreach (var go in live)
                foreach (var rb in go.GetComponents<Rigidbody2D>()) rb.Move(dt);

            var cols = live.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            var bodies = cols.ToDictionary(c => c, c => c.attachedRigidbody);
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[a], rb = bodies[b];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    // Overlapping pairs only get messages here. Nothing pushes solid bodies apart,
                    // unlike Unity, which resolves the contact.
                    if (Overlap(a, b)) now[(a, b)] = trigger;
                }
            // Pairs that stop overlapping are dropped with no message. Unity would send
            // OnTriggerExit2D or OnCollisionExit2D.
            var previous = new HashSet<(Collider2D, Collider2D)>(contacts.Keys);
            contacts.Clear();
            foreach (var pair in now)
            {
                contacts[pair.Key] = pair.Value;
                Collider2D a = pair.Key.Item1, b = pair.Key.Item2;
                bool entered = !previous.Contains(pair.Key);
                if (pair.Value)
                {
                    string msg = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    Send(a, bodies[a], msg, b);
                    Send(b, bodies[b], msg, a);
                }
                else
                {
                    string msg = entered ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    Send(a, bodies[a], msg, new Collision2D { collider = b });
                    Send(b, bodies[b], msg, new Collision2D { collider = a });
                }
            }
        }

        static void Send(Collider2D self, Rigidbody2D body, string message, object arg)
        {
            var targets = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
                    if (m.isActiveAndEnabled && !self.destroyed && self.gameObject.activeInHierarchy) Engine.Call(m, message, arg);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a.IsCircle && b.IsCircle)
                return (a.Center - b.Center).sqrMagnitude <= Sq(a.Radius + b.Radius);
            if (a.IsCircle) return CircleBox(a, b);
            if (b.IsCircle) return CircleBox(b, a);
            return BoxBox(a, b);
        }

        static float Sq(float x) { return x * x; }

        static bool CircleBox(Collider2D c, Collider2D box)
        {
            Vector2 d = c.Center - box.Center;
            float ang = -box.Angle, cs = Mathf.Cos(ang), sn = Mathf.Sin(ang);
            var local = new Vector2(d.x * cs - d.y * sn, d.x * sn + d.y * cs);
            Vector2 h = box.HalfSize;
            var closest = new Vector2(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y));
            return (local - closest).sqrMagnitude <= Sq(c.Radius);
        }

        static bool BoxBox(Collider2D a, Collider2D b)
        {
            Vector2[] pa = Corners(a), pb = Corners(b);
            foreach (Vector2[] poly in new[] { pa, pb })
                for (int i = 0; i < 2; i++)
                {
                    Vector2 edge = poly[i + 1] - poly[i];
                    var axis = new Vector2(-edge.y, edge.x);
                    float minA = pa.Min(p => Vector2.Dot(p, axis)), maxA = pa.Max(p => Vector2.Dot(p, axis));
                    float minB = pb.Min(p => Vector2.Dot(p, axis)), maxB = pb.Max(p => Vector2.Dot(p, axis));
                    if (maxA < minB || maxB < minA) return false;
                }
            return true;
        }

        static Vector2[] Corners(Collider2D c)
        {
            Vector2 h = c.HalfSize, o = c.Center;
            float cs = Mathf.Cos(c.Angle), sn = Mathf.Sin(c.Angle);
            Func<float, float, Vector2> at = (x, y) => o + new Vector2(x * cs - y * sn, x * sn + y * cs);
            return new[] { at(-h.x, -h.y), at(h.x, -h.y), at(h.x, h.y), at(-h.x, h.y) };
        }
    }
}
