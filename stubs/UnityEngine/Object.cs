// Stand-in for the Unity engine's object model (Object, GameObject, components, transforms),
// written from what the game's scripts call. Lifecycle calls go through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Only GameObjects can be cloned in this stub, because the argument is cast to GameObject
        /// and a component throws InvalidCastException, whereas Unity's Instantiate also clones a
        /// component along with its GameObject.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.buildingAssets;
            components.Add(new RectTransform { gameObject = this });
            if (!asset) Engine.roots.Add(this);
        }

        /// <summary>
        /// Every GameObject here carries a RectTransform as its first component, unlike Unity,
        /// where a plain GameObject gets a Transform and only UI objects get a RectTransform.
        /// </summary>
        public RectTransform transform { get { return (RectTransform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            // As the serializer does, public UnityEvent fields are made, never left null.
            foreach (FieldInfo f in typeof(T).GetFields())
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.All()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? Engine.FindMethod(c.GetType(), methodName) : null;
                if (m == null) continue;
                found = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? new object[0]
                    : new[] { value == null ? ps[0].DefaultValue : ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
                Engine.Safe(() => m.Invoke(c, args));
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Engine.Print("error SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject;
        public RectTransform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool notified, started;

        public bool enabled
        {
            get { return on; }
            set { on = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, Time.time + time, methodName);
        }

        public void CancelInvoke(string methodName) { Engine.Unschedule(this, methodName); }
    }

    public class Transform : Component
    {
        internal readonly List<RectTransform> children = new List<RectTransform>();
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; internal set; }

        public Vector3 position
        {
            // World position here is the sum of local positions up the parent chain, ignoring
            // parent rotation and scale, unlike Unity, which applies both.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove((RectTransform)this);
            else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add((RectTransform)this);
            else if (!gameObject.asset) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
