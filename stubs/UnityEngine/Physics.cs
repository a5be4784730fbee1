// Stand-in for the Unity engine: plain physics with axis-aligned boxes, no gravity and no ground.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class ControllerColliderHit
    {
        public Rigidbody rigidbody;
    }

    /// <summary>
    /// An axis-aligned box of the given size around its transform's position plus center.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Vector3 otherCenter, Vector3 halfExtents)
        {
            var d = transform.position + center - otherCenter;
            return System.Math.Abs(d.x) < size.x / 2 + halfExtents.x
                && System.Math.Abs(d.y) < size.y / 2 + halfExtents.y
                && System.Math.Abs(d.z) < size.z / 2 + halfExtents.z;
        }

        internal bool Overlaps(Collider other) => Overlaps(other.transform.position + other.center, other.size / 2);
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the motion, then tells its own object of each solid collider with a Rigidbody
        /// that it overlaps.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            foreach (var other in Physics.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject && c.Overlaps(this)))
            {
                var body = other.GetComponent<Rigidbody>();
                if (body)
                {
                    SendMessage("OnControllerColliderHit", new ControllerColliderHit { rigidbody = body });
                }
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Only a distance of 0 is modelled: a hit for each collider whose box overlaps the query box.
        /// </summary>
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance) =>
            Colliders().Where(c => c.Overlaps(center, halfExtents)).Select(c => new RaycastHit { transform = c.transform }).ToArray();

        internal static Collider[] Colliders() => Object.FindObjectsOfType<Collider>();

        internal static void Clear() => _contacts.Clear();

        /// <summary>
        /// Moves rigidbodies and agents, then sends OnTriggerEnter and OnTriggerExit for overlaps of
        /// which one side is a trigger.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var agent in Object.FindObjectsOfType<AI.NavMeshAgent>())
            {
                agent.Step();
            }
            var colliders = Colliders();
            var contacts = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        contacts.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(c => !_contacts.Contains(c)))
            {
                a.SendMessage("OnTriggerEnter", b);
                b.SendMessage("OnTriggerEnter", a);
            }
            // As in the engine, a collider that is destroyed inside a trigger sends no exit.
            foreach (var (a, b) in _contacts.Where(c => !contacts.Contains(c) && c.Item1 && c.Item2))
            {
                a.SendMessage("OnTriggerExit", b);
                b.SendMessage("OnTriggerExit", a);
            }
            _contacts = contacts;
        }
    }
}
