// Stand-in for Unity's 2D physics (UnityEngine): plain axis-aligned boxes. Bodies fall and move by
// their velocity; overlapping triggers send enter, stay and exit; overlapping solids are pushed
// apart along the axis of least overlap and send collision enter and stay with the contact normal.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public float gravityScale = 1f;
        public float mass = 1f;

        /// <summary>
        /// The velocity changes at once here, by force / mass * Time.deltaTime, while Unity's
        /// AddForce collects the force and applies it during the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        /// <summary>The bounding box of the box through the object's world transform.</summary>
        internal (Vector2 min, Vector2 max) Bounds()
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                // A rotated box is widened here to its enclosing axis-aligned box, so it touches
                // over more area than in Unity, where the box turns with the object.
                var corner = new Vector3(offset.x + size.x * (i % 2 == 0 ? -0.5f : 0.5f), offset.y + size.y * (i < 2 ? -0.5f : 0.5f), 0);
                var p = transform.TransformPoint(corner);
                if (p.x < minX) minX = p.x;
                if (p.x > maxX) maxX = p.x;
                if (p.y < minY) minY = p.y;
                if (p.y > maxY) maxY = p.y;
            }
            return (new Vector2(minX, minY), new Vector2(maxX, maxY));
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string name) => System.Array.IndexOf(Engine.LayerNames, name);
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.001f;

        /// <summary>A game setting: the two layers pass through each other.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        internal static void ResetState() => touching.Clear();

        static IEnumerable<BoxCollider2D> Colliders()
            => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        static Rigidbody2D BodyOf(Component c)
        {
            for (var t = c.transform; t != null; t = t._parent)
            {
                var body = t.go.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        static bool Overlaps((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float skin)
            => a.min.x < b.max.x + skin && b.min.x < a.max.x + skin && a.min.y < b.max.y + skin && b.min.y < a.max.y + skin;

        /// <summary>One physics step: bodies move, then contacts are found, solved and reported.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var body in Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
                         .Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && b.simulated).ToList())
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }

            var colliders = Colliders().Select(c => (c, body: BodyOf(c))).Where(x => x.body == null || x.body.simulated).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<(GameObject to, string name, object arg)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, ba) = colliders[i];
                    var (b, bb) = colliders[j];
                    if ((ba == null && bb == null) || ba == bb || ignored.Contains((a.go.layer, b.go.layer))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    var boxA = a.Bounds();
                    var boxB = b.Bounds();
                    if (!Overlaps(boxA, boxB, trigger ? 0 : Skin)) continue;
                    bool first = !touching.Contains((a, b));
                    now.Add((a, b));
                    if (trigger)
                    {
                        string name = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        messages.Add((a.go, name, b));
                        messages.Add((b.go, name, a));
                        continue;
                    }
                    Vector2 normal = Solve(boxA, boxB, ba, bb);
                    foreach (var name in first ? new[] { "OnCollisionEnter2D", "OnCollisionStay2D" } : new[] { "OnCollisionStay2D" })
                    {
                        messages.Add((a.go, name, new Collision2D { gameObject = b.go, collider = b, contacts = new[] { new ContactPoint2D { normal = normal } } }));
                        messages.Add((b.go, name, new Collision2D { gameObject = a.go, collider = a, contacts = new[] { new ContactPoint2D { normal = -normal } } }));
                    }
                }
            // Only trigger pairs get an exit message here, while Unity also sends
            // OnCollisionExit2D when a solid contact ends.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && a.isTrigger | b.isTrigger && !a.go.destroyed && !b.go.destroyed)
                {
                    messages.Add((a.go, "OnTriggerExit2D", b));
                    messages.Add((b.go, "OnTriggerExit2D", a));
                }
            touching = now;
            foreach (var (to, name, arg) in messages)
                foreach (var c in to.components.ToArray())
                    if (c is MonoBehaviour) Engine.Call(c, name, arg);
        }

        /// <summary>Pushes the bodies apart along the axis of least overlap (half each for two bodies)
        /// and cancels their velocity into the surface. Returns the normal from b toward a.</summary>
        static Vector2 Solve((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, Rigidbody2D ba, Rigidbody2D bb)
        {
            float right = b.max.x - a.min.x, left = a.max.x - b.min.x, up = b.max.y - a.min.y, down = a.max.y - b.min.y;
            float dx = System.Math.Min(right, left), dy = System.Math.Min(up, down);
            Vector2 normal = dx < dy ? (right < left ? Vector2.right : Vector2.left) : (up < down ? Vector2.up : Vector2.down);
            float depth = System.Math.Max(0, (dx < dy ? dx : dy));
            // Two bodies split the push equally here whatever their mass, while Unity's solver
            // weights the response by mass.
            float shareA = ba == null ? 0 : bb == null ? 1 : 0.5f;
            Push(ba, normal, depth * shareA);
            Push(bb, -normal, depth * (1 - shareA));
            return normal;
        }

        static void Push(Rigidbody2D body, Vector2 normal, float depth)
        {
            if (body == null || !body.simulated) return;
            body.transform.position += (Vector3)(normal * depth);
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
            // Only the part of the velocity going into the surface is removed here, with no
            // friction or bounce, while Unity also applies the physics material's friction and
            // bounciness.
            if (into < 0) body.velocity -= normal * into;
        }

        static Collider2D Query(System.Func<(Vector2 min, Vector2 max), bool> hit, int layerMask)
            => Colliders().FirstOrDefault(c => (layerMask & 1 << c.go.layer) != 0 && hit(c.Bounds()));

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            var area = (min: new Vector2(System.Math.Min(pointA.x, pointB.x), System.Math.Min(pointA.y, pointB.y)),
                max: new Vector2(System.Math.Max(pointA.x, pointB.x), System.Math.Max(pointA.y, pointB.y)));
            return Query(box => box.min.x <= area.max.x && area.min.x <= box.max.x && box.min.y <= area.max.y && area.min.y <= box.max.y, layerMask);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
            => Query(box => box.min.x <= point.x && point.x <= box.max.x && box.min.y <= point.y && point.y <= box.max.y, layerMask);
    }
}
