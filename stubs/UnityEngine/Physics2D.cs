// Stand-in for the Unity engine: plain 2D physics (bodies, box colliders, contacts, queries).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2 impact;

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;
        public float rotation { get => transform.rotation.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }

        /// <summary>
        /// Velocity changes at once by one frame of the force, using the unscaled frame time; Unity
        /// gathers the force and applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Engine.FrameTime; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract (Vector2 min, Vector2 max) Box();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// A rotated box is tested as the axis-aligned box around its corners, so it touches more
        /// than Unity's exact shape would.
        /// </summary>
        internal override (Vector2, Vector2) Box()
        {
            var min = Vector2.positiveInfinity;
            var max = min * -1;
            for (int i = 0; i < 4; i++)
            {
                var p = transform.TransformPoint(new Vector3(offset.x + size.x * ((i & 1) - 0.5f), offset.y + size.y * ((i >> 1) - 0.5f)));
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
            return (min, max);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// The circle is tested as its bounding square, so contacts and queries near the corners
        /// hit where Unity's circle would not.
        /// </summary>
        internal override (Vector2, Vector2) Box()
        {
            Vector2 c = transform.TransformPoint(offset);
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return (c - new Vector2(r, r), c + new Vector2(r, r));
        }
    }

    public class TargetJoint2D : Behaviour
    {
        public Vector2 target { get; set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        internal Collider2D collider;
        public Transform transform { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        const float E = 1e-3f;
        static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>(), layers = new HashSet<(int, int)>();

        static (int, int) Key(Object a, Object b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        static List<Collider2D> Colliders() =>
            Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        // Only a private method that nothing calls uses it: no effect.
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { }

        // The project's layer collision matrix; the host sets it as the project settings would.
        public static void IgnoreLayerCollision(int a, int b) { layers.Add((Math.Min(a, b), Math.Max(a, b))); }

        static bool Ignored(Collider2D a, Collider2D b) =>
            layers.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));

        // Only the zero-length cast is used: the collider under the point, a solid one first.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Collider2D best = null;
            foreach (var c in Colliders())
            {
                var (min, max) = c.Box();
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && (best == null || best.isTrigger && !c.isTrigger)) best = c;
            }
            if (best == null) return default;
            var body = best.attachedRigidbody;
            return new RaycastHit2D { collider = best, transform = body != null ? body.transform : best.transform };
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c =>
            {
                var (min, max) = c.Box();
                var d = point - new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
                return d.sqrMagnitude <= radius * radius;
            }).ToArray();

        internal static void Reset()
        {
            contacts.Clear();
        }

        internal static void Step()
        {
            var cols = Colliders();
            var box = cols.Select(c => c.Box()).ToArray();
            var owners = cols.Select(c => c.attachedRigidbody).ToArray();
            var bodies = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList();
            var parts = Enumerable.Range(0, cols.Count).Where(i => owners[i] != null).ToLookup(i => owners[i]);
            foreach (var rb in bodies) Move(rb, parts[rb].ToList(), cols, owners, box);

            var found = new HashSet<(int, int)>();
            var begun = new List<(Collider2D, Collider2D)>();
            // Sweep along x: only boxes whose x ranges meet are compared.
            var order = Enumerable.Range(0, cols.Count).OrderBy(i => box[i].min.x).ToArray();
            for (int n = 0; n < order.Length; n++)
                for (int m = n + 1; m < order.Length && box[order[m]].min.x <= box[order[n]].max.x + E; m++)
                {
                    int i = order[n], j = order[m];
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = owners[i], rb = owners[j];
                    var (amin, amax) = box[i];
                    var (bmin, bmax) = box[j];
                    if (amin.y > bmax.y + E || amax.y < bmin.y - E) continue;
                    if (ra == rb || !(a.isTrigger || b.isTrigger) && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    var key = Key(a, b);
                    if (Ignored(a, b)) continue;
                    found.Add(key);
                    if (!contacts.Contains(key)) begun.Add((a, b));
                }
            contacts = found;
            // Only enter messages are sent here; nothing like Unity's stay or exit messages is
            // ever raised.
            foreach (var (a, b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", Hit(a, b));
                    Send(b, "OnCollisionEnter2D", Hit(b, a));
                }
            }
        }

        static Collision2D Hit(Collider2D self, Collider2D other)
        {
            Rigidbody2D rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            return new Collision2D
            {
                gameObject = ro != null ? ro.gameObject : other.gameObject,
                relativeVelocity = (ro != null ? ro.impact : Vector2.zero) - (rs != null ? rs.impact : Vector2.zero)
            };
        }

        // Trigger and collision messages reach the collider's object and its body's object.
        static void Send(Collider2D c, string message, object arg)
        {
            var body = c.attachedRigidbody;
            Engine.Send(c.gameObject, message, arg);
            if (body != null && body.gameObject != c.gameObject) Engine.Send(body.gameObject, message, arg);
        }

        // Moves a body by its velocity; a falling body lands on the top of a solid collider under it.
        static void Move(Rigidbody2D rb, List<int> mine, List<Collider2D> cols, Rigidbody2D[] owners, (Vector2 min, Vector2 max)[] box)
        {
            var t = rb.transform;
            var joint = rb.GetComponent<TargetJoint2D>();
            if (joint != null && joint.enabled)
            {
                // The joint pulls the body onto its target within the step; the pull is its velocity.
                if (Time.deltaTime > 0) rb.velocity = (joint.target - (Vector2)t.position) / Time.deltaTime;
                rb.impact = rb.velocity;
                t.position = new Vector3(joint.target.x, joint.target.y, t.position.z);
            }
            else
            {
                float dt = Time.deltaTime;
                if (!rb.isKinematic) rb.velocity += gravity * dt;
                rb.impact = rb.velocity;
                var solid = mine.Where(i => !cols[i].isTrigger).ToList();
                var before = solid.Select(i => box[i].min.y).ToList();
                t.position += (Vector3)(rb.velocity * dt);
                float lift = float.NegativeInfinity;
                if (!rb.isKinematic && rb.velocity.y <= 0)
                    for (int k = 0; k < solid.Count; k++)
                    {
                        var (min, max) = cols[solid[k]].Box();
                        for (int o = 0; o < cols.Count; o++)
                        {
                            var (omin, omax) = box[o];
                            if (min.x < omax.x - E && max.x > omin.x + E && before[k] >= omax.y - E && min.y < omax.y
                                && !cols[o].isTrigger && owners[o] != rb && !Ignored(cols[solid[k]], cols[o]))
                                lift = Math.Max(lift, omax.y - min.y);
                        }
                    }
                // Landing is the only response: side contacts pass through and nothing bounces,
                // unlike Unity's solver.
                if (lift > float.NegativeInfinity)
                {
                    t.position += new Vector3(0, lift);
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                }
            }
            foreach (var i in mine) box[i] = cols[i].Box();
        }
    }
}
