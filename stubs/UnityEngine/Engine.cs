// Stand-in for the Unity player loop: the scenes in build order, the frame loop (Start, Update,
// coroutines, Invoke, physics), the lifecycle calls, Instantiate and the host's output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame advances time by exactly this step times timeScale, so deltaTime never varies
        /// the way Unity's does with real frame length.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static TextWriter Out = Console.Out;
        public static bool quit;
        public static int frameCount;
        internal static float time, deltaTime, timeScale = 1;
        internal static bool buildingAssets, mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Vector3 acceleration;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string activeScene;

        static int building;
        static object pendingScene;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, float, string>> invokes = new List<Tuple<MonoBehaviour, float, string>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Print(string line) { Out.WriteLine(line); }

        public static void Safe(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("error " + e.GetType().Name + ": " + e.Message);
            }
        }

        // ---- the host's side ----
        public static void Reset()
        {
            roots.Clear(); routines.Clear(); invokes.Clear(); scenes.Clear(); keysDown.Clear();
            Resources.assets.Clear();
            PlayerPrefs.Reload();
            EasyMobile.RuntimeManager.Reset();
            pendingScene = activeScene = null;
            time = deltaTime = 0; timeScale = 1; frameCount = 0; quit = mouseDown = false;
            acceleration = new Vector3(0, 0, -1);
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// Builds prefabs and Resources assets: objects that are not live.
        public static T Asset<T>(Func<T> build)
        {
            buildingAssets = true;
            try { return build(); } finally { buildingAssets = false; }
        }

        public static bool SceneLoading { get { return pendingScene != null; } }

        public static void Key(KeyCode key) { keysDown.Add(key); }
        public static void Tap() { mouseDown = true; }
        public static void Tilt(Vector3 a) { acceleration = a; }

        public static IEnumerable<Component> Components(GameObject g) { return g.components.ToArray(); }

        public static IEnumerable<GameObject> All()
        {
            foreach (GameObject r in roots.ToArray()) foreach (GameObject g in Tree(r)) yield return g;
        }

        public static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (RectTransform c in g.transform.children.ToArray()) foreach (GameObject d in Tree(c.gameObject)) yield return d;
        }

        // ---- scenes ----
        internal static void LoadScene(object key) { pendingScene = key; }

        static void DoLoad()
        {
            object key = pendingScene;
            pendingScene = null;
            int i = key is int n ? n : scenes.FindIndex(s => s.Key == (string)key);
            if (i < 0 || i >= scenes.Count) { Print("error Scene '" + key + "' couldn't be loaded"); return; }
            foreach (GameObject g in roots.ToArray()) if (!g.kept) Destroy(g);
            activeScene = scenes[i].Key;
            Print("scene " + activeScene);
            building++;
            Safe(scenes[i].Value);
            building--;
            foreach (GameObject g in roots.ToArray()) Refresh(g);
        }

        // ---- lifecycle ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[key] = found;
        }

        static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            // Only parameterless methods are called and their result is discarded, so an
            // IEnumerator Start never runs its body here, while Unity would run it as a coroutine.
            if (m != null && m.GetParameters().Length == 0) Safe(() => m.Invoke(c, null));
        }

        /// Calls OnEnable / OnDisable where a behaviour's state changed, and stops the coroutines
        /// of objects that are no longer active.
        internal static void Refresh(GameObject g)
        {
            if (building > 0 || g.asset || g.destroyed) return;
            foreach (GameObject o in Tree(g))
            {
                bool live = o.activeInHierarchy && !o.destroyed;
                if (!live) routines.RemoveAll(r => r.owner.gameObject == o);
                foreach (Component c in o.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    bool on = live && b.enabled;
                    if (on == b.notified) continue;
                    b.notified = on;
                    Call(b, on ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>
        /// Takes effect at once, marking the tree destroyed and calling OnDestroy before returning,
        /// whereas Unity's Object.Destroy waits until after the current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject g = (GameObject)obj;
            foreach (GameObject o in Tree(g).ToList())
            {
                routines.RemoveAll(r => r.owner.gameObject == o);
                // OnDestroy goes to every Behaviour of a non-asset object, even one that was never
                // active; Unity calls it only on objects that were active before.
                foreach (Component c in o.components) if (c is Behaviour && !o.asset) Call(c, "OnDestroy");
                foreach (Component c in o.components) c.destroyed = true;
                o.destroyed = true;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
        }

        // ---- Instantiate: copy the tree, point references inside the copy at the copy ----
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (object o in map.Values.ToArray()) if (o is Component c && !(c is Transform)) RemapFields(c, map);
            building--;
            Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            bool assets = buildingAssets;
            buildingAssets = false;
            GameObject n = new GameObject(g.name) { active = g.active };
            buildingAssets = assets;
            map[g] = n;
            map[g.transform] = n.transform;
            RectTransform from = g.transform, to = n.transform;
            to.localPosition = from.localPosition; to.eulerAngles = from.eulerAngles;
            to.localScale = from.localScale; to.sizeDelta = from.sizeDelta;
            if (parent != null) to.SetParent(parent, false);
            foreach (Component c in g.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = n;
                if (k is Behaviour b) b.notified = b.started = false;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (RectTransform child in from.children) CopyTree(child.gameObject, to, map);
            return n;
        }

        static void RemapFields(object o, Dictionary<object, object> map)
        {
            for (Type t = o.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) f.SetValue(o, Remap(f.GetValue(o), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            if (v is Delegate d)
            {
                Delegate all = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    object target = Remap(one.Target, map);
                    all = Delegate.Combine(all, ReferenceEquals(target, one.Target) ? one : Delegate.CreateDelegate(one.GetType(), target, one.Method));
                }
                return all;
            }
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(Remap(item, map));
                return n;
            }
            if (v is Events.UnityEventBase || v.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
            {
                object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(v, null);
                map[v] = n;
                RemapFields(n, map);
                return n;
            }
            return v;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) routines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            bool more = false;
            Safe(() => more = c.routine.MoveNext());
            c.done = !more;
            if (more)
            {
                c.wait = c.routine.Current;
                c.frame = frameCount;
                if (c.wait is WaitForSeconds w) c.wake = time + w.seconds;
            }
            return more;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done || !c.owner.gameObject.activeInHierarchy) return false;
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (c.wait is WWW www) return www.isDone;
            if (c.wait is ResourceRequest rr) return rr.isDone;
            if (c.wait is Coroutine inner) return inner.done;
            if (c.wait is WaitForSeconds) return time >= c.wake && frameCount > c.frame;
            return frameCount > c.frame;
        }

        internal static void Schedule(MonoBehaviour owner, float at, string method) { invokes.Add(Tuple.Create(owner, at, method)); }
        internal static void Unschedule(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.Item1 == owner && i.Item3 == method); }

        // ---- one frame ----
        public static void Frame()
        {
            frameCount++;
            if (pendingScene != null) DoLoad();
            deltaTime = FrameTime * timeScale;
            time += deltaTime;

            List<Component> comps = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            // Bodies step once per frame by the frame's deltaTime, not on Unity's fixed physics
            // timestep.
            foreach (Rigidbody2D rb in comps.OfType<Rigidbody2D>()) rb.Step(deltaTime);
            List<Behaviour> live = comps.OfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (Behaviour b in live) if (!b.started && On(b)) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in live) if (b.started && On(b)) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray()) if (Ready(c, false)) Advance(c);
            foreach (Tuple<MonoBehaviour, float, string> inv in invokes.ToArray())
            {
                if (inv.Item2 > time) continue;
                invokes.Remove(inv);
                if (On(inv.Item1)) Safe(() => FindMethod(inv.Item1.GetType(), inv.Item3).Invoke(inv.Item1, null));
            }
            foreach (Coroutine c in routines.ToArray()) if (Ready(c, true)) Advance(c);
            routines.RemoveAll(c => c.done);
            keysDown.Clear();
            mouseDown = false;
        }

        static bool On(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001));
            for (int i = 0; i < frames && !quit; i++) Frame();
        }
    }
}
