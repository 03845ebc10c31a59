// Stand-in for Unity's physics: rigid bodies under gravity and axis-aligned boxes that report
// OnTriggerEnter / OnCollisionEnter once per meeting; a falling body is set on what it lands on.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every enabled collider is tested against every other whether or not either has a Rigidbody,
    /// unlike Unity, where trigger and collision messages need a Rigidbody on at least one side.
    /// </summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private const float Touch = 0.01f;
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                body.velocity = body.velocity + body.force / body.mass * dt;
                body.force = Vector3.zero;
                if (body.useGravity) body.velocity = body.velocity + gravity * dt;
                body.transform.position = body.transform.position + body.velocity * dt;
            }
            List<Collider> colliders = Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            contacts.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Meet(colliders[i], colliders[j]);
                }
            }
        }

        private static void Meet(Collider a, Collider b)
        {
            var pair = (a, b);
            // Both colliders are cast to BoxCollider, so any other Collider type throws
            // InvalidCastException here, while Unity tests every collider shape.
            if (a.gameObject == b.gameObject || !Overlap((BoxCollider)a, (BoxCollider)b))
            {
                contacts.Remove(pair);
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            if (!trigger)
            {
                Land((BoxCollider)a, (BoxCollider)b);
                Land((BoxCollider)b, (BoxCollider)a);
            }
            if (!contacts.Add(pair)) return;
            if (trigger)
            {
                SendAll(a.gameObject, "OnTriggerEnter", b);
                SendAll(b.gameObject, "OnTriggerEnter", a);
            }
            else
            {
                SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
            }
        }

        private static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.gameObject == go && m.isActiveAndEnabled).ToList())
            {
                Engine.Send(m, message, arg);
            }
        }

        /// <summary>A falling body above the other is set on its top, its downward speed cleared.</summary>
        private static void Land(BoxCollider body, BoxCollider ground)
        {
            Rigidbody rb = body.GetComponent<Rigidbody>();
            if (rb == null || rb.velocity.y > 0 || body.Center.y <= ground.Center.y) return;
            float gap = ground.Center.y + ground.size.y / 2 - (body.Center.y - body.size.y / 2);
            if (gap > 0) rb.transform.position = rb.transform.position + new Vector3(0, gap, 0);
            rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.Center - b.Center;
            Vector3 s = (a.size + b.size) / 2;
            return System.Math.Abs(d.x) < s.x + Touch && System.Math.Abs(d.y) < s.y + Touch && System.Math.Abs(d.z) < s.z + Touch;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public bool useGravity = true;
        internal Vector3 force;

        /// <summary>
        /// Only a getter here; Unity's Rigidbody.rotation can also be set.
        /// </summary>
        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        public void AddForce(Vector3 f)
        {
            force = force + f;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal Vector3 Center
        {
            get { return transform.position + center; }
        }
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }
}
