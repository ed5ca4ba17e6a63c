// Plain stand-in of the Unity engine (no renderer): 2D physics reduced to what the scripts use.
// Rigidbody2D moves by its velocity each fixed step without gravity; overlapping colliders, one of
// them a trigger and one of them with a Rigidbody2D, send OnTriggerEnter2D / OnTriggerExit2D to
// both objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        void OnDisable() { velocity = Vector2.zero; }

        internal void Move(float dt)
        {
            if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * dt);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        public Vector2 center { get { return transform.position; } }
        public abstract Bounds bounds { get; }
        internal virtual float radius2D { get { return -1f; } }

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) return false;
            float ra = radius2D, rb = other.radius2D;
            if (ra >= 0f && rb >= 0f) return (center - other.center).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (ra < 0f && rb < 0f) return true;
            Collider2D circle = ra >= 0f ? this : other;
            Bounds box = ra >= 0f ? b : a;
            Vector2 c = circle.center;
            Vector2 closest = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
            float r = circle.radius2D;
            return (c - closest).sqrMagnitude <= r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 half = new Vector3(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f, 0f);
                Quaternion q = transform.rotation;
                Vector3 ax = q * new Vector3(half.x, 0f, 0f), ay = q * new Vector3(0f, half.y, 0f);
                Vector3 extents = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y), 0f);
                return new Bounds(center, extents * 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float radius2D
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }

        public override Bounds bounds { get { float r = radius2D; return new Bounds(center, new Vector3(r * 2f, r * 2f, 0f)); } }
    }

    public static class Physics2D
    {
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> pairs = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

        internal static void Clear() { touching.Clear(); pairs.Clear(); }

        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.isAsset; }

        internal static void Step()
        {
            var colliders = new List<Collider2D>();
            foreach (Component c in Host.AllComponents())
            {
                if (!c.gameObject.activeInHierarchy) continue;
                if (c is Rigidbody2D rb) rb.Move(Time.fixedDeltaTime);
            }
            foreach (Component c in Host.AllComponents())
                if (c is Collider2D col && Live(col)) colliders.Add(col);
            var boxes = new Bounds[colliders.Count];
            var bodies = new Rigidbody2D[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) { boxes[i] = colliders[i].bounds; bodies[i] = colliders[i].attachedRigidbody; }
            var order = new int[colliders.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            System.Array.Sort(order, (a, b) => boxes[a].min.x.CompareTo(boxes[b].min.x));

            var now = new HashSet<long>();
            var entered = new List<long>();
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < order.Length && boxes[order[oj]].min.x <= boxes[i].max.x; oj++)
                {
                    int j = order[oj];
                    Collider2D a = colliders[i], b = colliders[j];
                    // Pairs with no trigger are passed over, so two solid colliders here neither
                    // stop each other nor get OnCollisionEnter2D. Unity does both when solid
                    // colliders touch and one of them has a dynamic Rigidbody2D.
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
                    if (!a.Overlaps(b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!touching.Contains(key)) { entered.Add(key); pairs[key] = new KeyValuePair<Collider2D, Collider2D>(a, b); }
                }
            }
            var left = new List<long>();
            foreach (long key in touching) if (!now.Contains(key)) left.Add(key);
            touching = now;
            // Only the step on which a pair starts touching sends a message. Unity also sends
            // OnTriggerStay2D on each step while they stay overlapped, which this stub never does.
            foreach (long key in entered) Send(pairs[key], "OnTriggerEnter2D");
            foreach (long key in left)
            {
                KeyValuePair<Collider2D, Collider2D> pair = pairs[key];
                pairs.Remove(key);
                if (Live(pair.Key) && Live(pair.Value)) Send(pair, "OnTriggerExit2D");
            }
        }

        static void Send(KeyValuePair<Collider2D, Collider2D> pair, string message)
        {
            if (Live(pair.Key) && Live(pair.Value)) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
            if (Live(pair.Key) && Live(pair.Value)) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
        }
    }
}
