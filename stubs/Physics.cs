// Stand-in for Unity's physics engine, not rebuilt: unrotated boxes, a body that moves by its velocity, falls and
// stops on what is under it, and the collision and trigger messages that the scripts get.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    //the unit box around its object's position, scaled by its world scale
    public class BoxCollider : Collider
    {
        internal Vector3 min => transform.position - transform.lossyScale * 0.5f;
        internal Vector3 max => transform.position + transform.lossyScale * 0.5f;

        internal bool Touches(BoxCollider o, float margin) =>
            min.x < o.max.x + margin && o.min.x < max.x + margin && min.y < o.max.y + margin && o.min.y < max.y + margin
            && min.z < o.max.z + margin && o.min.z < max.z + margin;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        internal List<BoxCollider> contacts = new List<BoxCollider>();

        //a force of one fixed step
        public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        //one fixed step of 0.02 s
        internal static void Step()
        {
            BoxCollider[] colliders = Object.FindObjectsOfType<BoxCollider>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                BoxCollider box = rb.GetComponent<BoxCollider>();
                float bottom = box.min.y;
                rb.velocity += gravity * 0.02f;
                rb.transform.position += rb.velocity * 0.02f;
                foreach (BoxCollider c in colliders)
                    if (c != box && !c.isTrigger && rb.velocity.y <= 0 && bottom >= c.max.y - 0.001f && box.Touches(c, 0))
                    {
                        rb.transform.position += new Vector3(0, c.max.y - box.min.y, 0);
                        rb.velocity = new Vector3();
                    }

                List<BoxCollider> touching = colliders.Where(c => c != box && box.Touches(c, 0.001f)).ToList();
                foreach (BoxCollider c in touching.Except(rb.contacts))
                    foreach (MonoBehaviour b in rb.gameObject.components.OfType<MonoBehaviour>())
                        if (c.gameObject.activeInHierarchy)
                            Engine.Send(b, c.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", c.isTrigger ? c : new Collision { collider = c });
                rb.contacts = touching;
            }
        }
    }
}
