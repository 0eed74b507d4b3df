// Stand-in for the Unity engine (not Unity): plain 2D physics, with only the members the game's
// scripts call. Bodies move by their velocity each step, and fall where their gravity scale asks;
// newly overlapping boxes get trigger or collision messages. No other forces, no response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>How strongly gravity pulls the body down; zero keeps its velocity as set.</summary>
        public float gravityScale;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// A plain collider has zero-size bounds at its position here, unlike Unity, where bounds
        /// cover the collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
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
                // The box ignores rotation and has no offset here, unlike Unity's BoxCollider2D,
                // whose bounds follow both.
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> Contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }

        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        static List<Collider2D> Active()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Engine.Colliders)
            {
                if (c.isActiveAndEnabled && !c.m_Destroyed)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Active())
            {
                Bounds b = c.bounds;
                float dx = Math.Max(b.min.x - point.x, Math.Max(0, point.x - b.max.x));
                float dy = Math.Max(b.min.y - point.y, Math.Max(0, point.y - b.max.y));
                if (InMask(c, layerMask) && dx * dx + dy * dy <= radius * radius)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask)
        {
            Bounds area = new Bounds((Vector3)(pointA + pointB) / 2f, new Vector3(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y), 0));
            int count = 0;
            foreach (Collider2D c in Active())
            {
                if (count < results.Length && InMask(c, layerMask) && Overlap(area, c.bounds))
                {
                    results[count++] = c;
                }
            }
            return count;
        }

        /// <summary>
        /// Only enter messages go out; unlike Unity, no stay or exit messages follow, and no layer
        /// collision matrix is consulted.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Engine.Bodies.ToArray())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    body.velocity += Vector2.down * 9.81f * body.gravityScale * dt;
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
            }
            List<Collider2D> colliders = Active();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            List<Tuple<Collider2D, Collider2D>> entered = new List<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Bounds bi = colliders[i].bounds;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject == colliders[j].gameObject || !Overlap(bi, colliders[j].bounds))
                    {
                        continue;
                    }
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create(colliders[i], colliders[j]);
                    now.Add(pair);
                    if (!Contacts.Contains(pair))
                    {
                        entered.Add(pair);
                    }
                }
            }
            Contacts.Clear();
            Contacts.UnionWith(now);
            foreach (Tuple<Collider2D, Collider2D> pair in entered)
            {
                Contact(pair.Item1, pair.Item2);
            }
        }

        static void Contact(Collider2D a, Collider2D b)
        {
            if (!a.isActiveAndEnabled || !b.isActiveAndEnabled)
            {
                return;
            }
            // Trigger messages go out here even when neither collider has a Rigidbody2D, unlike
            // Unity, which needs a body on at least one side.
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, b, true);
                Send(b, a, true);
            }
            else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
            {
                Send(a, b, false);
                Send(b, a, false);
            }
        }

        static void Send(Collider2D to, Collider2D other, bool trigger)
        {
            if (!to.gameObject.activeInHierarchy)
            {
                return;
            }
            Collision2D collision = trigger ? null : new Collision2D { collider = other };
            foreach (Component c in to.gameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                Action<object, object> call = trigger ? mb.m_Messages.OnTriggerEnter2D : mb.m_Messages.OnCollisionEnter2D;
                if (call != null)
                {
                    Engine.Safe(() => call(mb, trigger ? (object)other : collision));
                }
            }
        }
    }
}
