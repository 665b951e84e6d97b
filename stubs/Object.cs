// Stand-in for Unity's objects (Object, GameObject, Component, MonoBehaviour, Transform): the engine is not to be
// had here. It holds only what the scripts, example/ and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        //an object of a scene that was unloaded is destroyed: it compares equal to null, as in Unity
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) == Alive(b) && (!Alive(a) || ReferenceEquals(a, b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        //copy of an object with its children and components
        public static GameObject Instantiate(GameObject original) => original.transform.Copy(null).gameObject;

        /// <summary>
        /// Gives at most one component per object, the first of type T, unlike Unity, which returns
        /// every matching component.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.awaking.Add(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// A shallow copy: fields that point at objects in the original hierarchy still point
        /// there, unlike Unity's Instantiate, which redirects them to the copies.
        /// </summary>
        internal void CopyTo(GameObject o) => o.Add((Component)MemberwiseClone());
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    //position and scale follow the parent's; rotation is kept but not applied
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 d = value - parent.position, s = parent.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        //setting the parent keeps the world position
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal Transform Copy(Transform to)
        {
            GameObject o = new GameObject(gameObject.name) { tag = gameObject.tag };
            o.SetActive(gameObject.activeSelf);
            foreach (Component c in gameObject.components.Skip(1)) c.CopyTo(o);
            o.transform.parentTransform = to;
            to?.children.Add(o.transform);
            o.transform.localPosition = localPosition;
            o.transform.localScale = localScale;
            o.transform.rotation = rotation;
            foreach (Transform child in children) child.Copy(o.transform);
            return o.transform;
        }
    }
}
