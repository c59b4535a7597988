// Stand-in for Unity's engine, not Unity: plain 2D physics. Boxes centred on their object, gravity
// for Dynamic bodies, enter and exit messages, and Linecast; no forces, bouncing or solving.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only box colliders are tested here, while Unity's Linecast considers colliders of every
    /// shape.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type;
        internal Vector2 velocity;

        public RigidbodyType2D bodyType
        {
            get => type;
            set
            {
                type = value;
                velocity = new Vector2(0, 0);
            }
        }

        public bool isKinematic
        {
            get => type == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// Sets the position at once, while Unity's MovePosition moves the body during the next
        /// physics update.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the collider is filled in this stub. Unity's RaycastHit2D also carries the point,
        /// normal, distance and fraction of the hit.
        /// </summary>
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The first enabled collider on those layers that the segment crosses.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float t = Crossing(box, start, end);
                if (t < nearest)
                {
                    nearest = t;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Where along the segment (0..1) it enters the box, or MaxValue when it misses.
        static float Crossing(BoxCollider2D box, Vector2 start, Vector2 end)
        {
            float enter = 0, leave = 1;
            float[] from = { start.x, start.y }, delta = { end.x - start.x, end.y - start.y };
            float[] centre = { box.transform.position.x, box.transform.position.y }, half = { box.size.x / 2, box.size.y / 2 };
            for (int axis = 0; axis < 2; axis++)
            {
                float low = centre[axis] - half[axis], high = centre[axis] + half[axis];
                if (delta[axis] == 0)
                {
                    if (from[axis] < low || from[axis] > high)
                        return float.MaxValue;
                    continue;
                }
                float t1 = (low - from[axis]) / delta[axis], t2 = (high - from[axis]) / delta[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : float.MaxValue;
        }

        static IEnumerable<T> Active<T>() => PlayerLoop.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>());

        static List<BoxCollider2D> Colliders() => Active<BoxCollider2D>().Where(c => c.enabled).ToList();

        /// <summary>
        /// Ignores the collider's offset and the transform's rotation and scale, which Unity
        /// applies to a box.
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + b.size.x) / 2
            && Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + b.size.y) / 2;

        // Moves the Dynamic bodies, then sends the messages of the pairs that begin or stop touching.
        // The scene keeps its objects in order, so a pair keeps its order from one step to the next.
        internal static void Simulate(float step)
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>().Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                body.velocity += new Vector2(gravity.x * step, gravity.y * step);
                body.position += new Vector2(body.velocity.x * step, body.velocity.y * step);
            }
            List<BoxCollider2D> boxes = Colliders();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && (boxes[i].GetComponent<Rigidbody2D>() != null || boxes[j].GetComponent<Rigidbody2D>() != null) && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.Send("OnTriggerEnter2D", b);
                    b.gameObject.Send("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b.gameObject));
                    b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            // Only trigger pairs get an exit message. This stub never sends OnCollisionExit2D or
            // any Stay message, which Unity does.
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                if (!a.destroyed)
                    a.gameObject.Send("OnTriggerExit2D", b);
                if (!b.destroyed)
                    b.gameObject.Send("OnTriggerExit2D", a);
            }
            touching = now;
        }

        internal static void Clear() => touching.Clear();
    }
}
