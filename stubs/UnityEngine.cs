// Unity engine stand-in: objects, components and the script life cycle that Engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a && b ? ReferenceEquals(a, b) : !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Engine.Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        /// <summary>
        /// Only GameObjects are accepted; a component throws an invalid cast here, while Unity's
        /// Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);
        public static void DestroyImmediate(Object o) => Engine.DestroyNow((GameObject)o);
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept, asset;
        internal readonly List<Component> components = new List<Component>();

        GameObject() => Engine.objects.Add(this);

        public GameObject(string name, params Type[] types) : this()
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Serialize(c);
            Engine.Refresh(this);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.Walk().SelectMany(t => t.gameObject.components).OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject { name = name, tag = tag, activeSelf = activeSelf };
            map[this] = g;
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
                if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
            }
            g.transform.children = new List<Transform>();
            g.transform.parent = parent;
            parent?.children.Add(g.transform);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(g.transform, map);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.Start(this, (IEnumerator)Engine.Call(this, methodName, null), methodName);
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.routines)
                if (ReferenceEquals(c.owner, this) && c.method == methodName)
                    c.done = true;
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Vector3 position
        {
            // World position only adds the parent's position and ignores its rotation and scale,
            // which Unity applies.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get
            {
                Vector3 e = parent is null ? localEulerAngles : parent.rotation.eulerAngles + localEulerAngles;
                return new Quaternion { eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };
            }
            set => localEulerAngles = parent is null ? value.eulerAngles : value.eulerAngles - parent.rotation.eulerAngles;
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public Vector3 up => Turn(new Vector3(0, 1));

        Vector3 Turn(Vector3 v)
        {
            float a = rotation.eulerAngles.z * Mathf.PI / 180;
            return new Vector3(v.x * MathF.Cos(a) - v.y * MathF.Sin(a), v.x * MathF.Sin(a) + v.y * MathF.Cos(a), v.z);
        }

        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        public void Translate(Vector3 translation) => position += Turn(translation);

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
            Engine.Refresh(gameObject);
        }

        public Transform FindChild(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        /// <summary>
        /// A root object gives 0 here, while Unity gives its index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parent is null ? 0 : parent.children.IndexOf(this);
        internal IEnumerable<Transform> Walk() => children.SelectMany(c => c.Walk()).Prepend(this);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
