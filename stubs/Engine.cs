// Unity engine stand-in: the host's hooks (scenes, frames, input, settings) and the life cycle it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static string[] scenes = { };
        public static Action<int> build;
        public static int screenWidth = 1080, screenHeight = 1920;
        public static SystemLanguage language = SystemLanguage.English;
        public static string deviceModel = "Android";
        public static Vector3 mousePosition;
        public static bool mouse;
        public static string openedURL;
        public static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseBefore;
        internal static int loaded, pending = -1;
        static bool building, endOfFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Press(KeyCode key) => keys.Add(key);

        public static void Run(float seconds, float dt = .02f)
        {
            for (float t = 0; t < seconds; t += dt)
                Frame(dt);
        }

        public static void Frame(float dt = .02f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time here advances by dt each frame and not by the clock, unlike Unity.
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours().Where(b => b.live && !b.started))
            {
                b.started = true;
                if (Call(b, "Start", null) is IEnumerator r)
                    Start(b, r, null);
            }
            foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).ToList())
                if (body != null && !body.isKinematic)
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && b.started)
                    Call(b, "Update", null);
            Resume();
            endOfFrame = true;
            Resume();
            endOfFrame = false;
            foreach (GameObject g in doomed.ToList())
                DestroyNow(g);
            doomed.Clear();
            mouseBefore = mouse;
            keys.Clear();
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        public static void Load(int index)
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent is null && !o.kept).ToList())
                DestroyNow(g);
            loaded = index;
            building = true;
            try { build(index); }
            finally { building = false; }
            foreach (GameObject g in objects.Where(o => o.transform.parent is null).ToList())
                Refresh(g);
        }

        public static GameObject Asset(Func<GameObject> make)
        {
            int n = objects.Count;
            bool was = building;
            building = true;
            GameObject g = make();
            building = was;
            foreach (GameObject o in objects.Skip(n))
                o.asset = true;
            objects.RemoveRange(n, objects.Count - n);
            return g;
        }

        public static void Reset()
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent is null).ToList())
                DestroyNow(g);
            routines.Clear();
            doomed.Clear();
            keys.Clear();
            pending = -1;
            mouse = mouseBefore = false;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Resume()
        {
            foreach (Coroutine c in routines.ToList())
                if (!c.done && c.owner.live && c.frame <= Time.frameCount && Ready(c))
                    Step(c);
            routines.RemoveAll(c => c.done);

            // Any yielded value other than WaitForEndOfFrame, WaitForSeconds or a Coroutine
            // resumes after one frame, unlike Unity, which waits on yield instructions such as
            // WaitForSecondsRealtime and runs a yielded IEnumerator as a nested coroutine.
            bool Ready(Coroutine c) => c.routine.Current is WaitForEndOfFrame ? endOfFrame
                : !endOfFrame && Time.time >= c.until && (!(c.routine.Current is Coroutine w) || w.done);
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            object wait = c.routine.Current;
            c.frame = Time.frameCount + (wait is WaitForEndOfFrame && !endOfFrame ? 0 : 1);
            c.until = wait is WaitForSeconds s ? Time.time + s.seconds : 0;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static object Call(MonoBehaviour b, string name, object arg)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Awake on first activation, then OnEnable or OnDisable as the object's activity changes.
        internal static void Refresh(GameObject g)
        {
            if (building || g.asset)
                return;
            foreach (Transform t in g.transform.Walk().ToList())
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    bool on = t.gameObject.activeInHierarchy && !b.destroyed;
                    if (on && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake", null);
                        on = t.gameObject.activeInHierarchy && !b.destroyed;
                    }
                    if (on && !b.live)
                    {
                        b.live = true;
                        Call(b, "OnEnable", null);
                    }
                    else if (!on && b.live)
                    {
                        b.live = false;
                        foreach (Coroutine c in routines.Where(c => ReferenceEquals(c.owner, b)))
                            c.done = true;
                        Call(b, "OnDisable", null);
                    }
                }
        }

        // Unity's serializer leaves no public array, list or string of a new component null.
        internal static void Serialize(Component c)
        {
            if (!(c is MonoBehaviour))
                return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
                if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, f.FieldType == typeof(string) ? "" : Activator.CreateInstance(f.FieldType));
        }

        internal static void DestroyNow(GameObject g)
        {
            foreach (Transform t in g.transform.Walk().ToList())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(t.gameObject);
            }
            Refresh(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        // Copies a whole hierarchy; references inside the copy are pointed at the copies.
        internal static Object Clone(Object original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy = (original as GameObject ?? ((Component)original).gameObject).Copy(null, map);
            building = was;
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(b, Remap(f.GetValue(b), map));
            place?.Invoke(copy.transform);
            Refresh(copy);
            return map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (!(value is Object[] array))
                return value;
            var copies = (Object[])array.Clone();
            for (int i = 0; i < copies.Length; i++)
                copies[i] = (Object)Remap(copies[i], map);
            return copies;
        }
    }
}
