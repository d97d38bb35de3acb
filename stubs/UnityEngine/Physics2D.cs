// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Every collider is an axis-aligned box
// around its object's position; bodies take gravity and forces and are stopped by the solids of objects without a body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Answers overlap and line queries against axis-aligned boxes built from each enabled
    /// collider's position, scaled offset and unscaled size. Step moves every body one axis at a
    /// time, pushes it back out of solid colliders that have no body, then sends collision and
    /// trigger messages.
    /// </summary>
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        internal Vector2 force;

        // a force over one physics step on a mass of 1
        public void AddForce(Vector2 force)
        {
            this.force.x += force.x;
            this.force.y += force.y;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => new Vector2(1, 1);

        // the offset turns with the object, as a child's position does
        internal (float x0, float y0, float x1, float y1) Box
        {
            get
            {
                // The box never turns with the object's rotation and its size is not multiplied by
                // the world scale, unlike Unity, where collider shapes rotate and scale with the
                // transform.
                Vector3 scale = transform.WorldScale, p = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y);
                Vector2 s = Size;
                return (p.x - s.x / 2, p.y - s.y / 2, p.x + s.x / 2, p.y + s.y / 2);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Edge = 1e-4f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            ignored.Clear(); touching.Clear(); contacts.Clear();
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        static List<Collider2D> All(int layerMask) => Host.Live().SelectMany(g => g.components.OfType<Collider2D>())
            .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        // boxes that only share an edge don't overlap
        static bool Overlap((float x0, float y0, float x1, float y1) a, (float x0, float y0, float x1, float y1) b) =>
            a.x0 < b.x1 - Edge && b.x0 < a.x1 - Edge && a.y0 < b.y1 - Edge && b.y0 < a.y1 - Edge;

        /// <summary>
        /// The angle argument is ignored here, unlike Unity, which rotates the query box by it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            All(layerMask).Where(c => Overlap(c.Box, (point.x - size.x / 2, point.y - size.y / 2, point.x + size.x / 2, point.y + size.y / 2))).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            All(layerMask).Where(c =>
            {
                var b = c.Box;
                float dx = point.x - Math.Clamp(point.x, b.x0, b.x1), dy = point.y - Math.Clamp(point.y, b.y0, b.y1);
                return dx * dx + dy * dy < radius * radius;
            }).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        /// <summary>
        /// This stub returns the first matching collider in list order, not the one nearest to
        /// start as Unity does.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1) =>
            new RaycastHit2D { collider = All(layerMask).FirstOrDefault(c => Crosses(start, end, c.Box)) };

        static bool Crosses(Vector2 a, Vector2 b, (float x0, float y0, float x1, float y1) box)
        {
            float enter = 0, leave = 1;
            foreach (var (from, delta, low, high) in new[] { (a.x, b.x - a.x, box.x0, box.x1), (a.y, b.y - a.y, box.y0, box.y1) })
            {
                if (MathF.Abs(delta) < 1e-9f)
                {
                    if (from <= low || from >= high) return false;
                    continue;
                }
                float t0 = (low - from) / delta, t1 = (high - from) / delta;
                enter = MathF.Max(enter, MathF.Min(t0, t1));
                leave = MathF.Min(leave, MathF.Max(t0, t1));
            }
            return enter < leave;
        }

        // one physics step: bodies move and rest against solids, then collision and trigger messages
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = All(-1);
            var onBodies = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToHashSet();
            var statics = colliders.Where(c => !c.isTrigger && !onBodies.Contains(c)).ToList();
            var stopped = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in Host.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.x += body.force.x * dt;
                body.velocity.y += (body.force.y + Gravity * body.gravityScale) * dt;
                body.force = default;
                var solids = colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToList();
                for (int axis = 0; axis < 2; axis++)
                {
                    float v = axis == 0 ? body.velocity.x : body.velocity.y;
                    Move(body, axis, v * dt);
                    foreach (var solid in solids)
                        foreach (var wall in statics.Where(s => !ignored.Contains((solid, s)) && Overlap(solid.Box, s.Box)))
                        {
                            var (c, s) = (solid.Box, wall.Box);
                            if (axis == 0) { Move(body, 0, v > 0 ? s.x0 - c.x1 : s.x1 - c.x0); body.velocity.x = 0; }
                            else { Move(body, 1, v > 0 ? s.y0 - c.y1 : s.y1 - c.y0); body.velocity.y = 0; }
                            stopped.Add((solid, wall));
                        }
                }
            }
            foreach (var (solid, wall) in stopped.Where(p => !contacts.Contains(p)).ToList())
                solid.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = wall.gameObject });
            contacts = stopped;

            var pairs = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !ignored.Contains((a, b))
                        && (onBodies.Contains(a) || onBodies.Contains(b)) && Overlap(a.Box, b.Box))
                        pairs.Add((a, b));
                }
            foreach (var pair in pairs) Touch(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !pairs.Contains(p) && p.Item1 && p.Item2)) Touch(pair, "OnTriggerExit2D");
            touching = pairs;
        }

        static void Move(Rigidbody2D body, int axis, float distance)
        {
            Vector3 p = body.transform.position;
            if (axis == 0) p.x += distance; else p.y += distance;
            body.transform.position = p;
        }

        static void Touch((Collider2D a, Collider2D b) pair, string message)
        {
            pair.a.SendMessage(message, pair.b);
            pair.b.SendMessage(message, pair.a);
        }
    }
}
