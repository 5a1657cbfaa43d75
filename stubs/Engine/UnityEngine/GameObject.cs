// Stand-in of the Unity engine (not the real Unity): GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> __components = new List<Component>();
        /// <summary>__asset: a loaded resource (not in the scene); __placeholder: absent children/components are made on demand.</summary>
        [NonSerialized] internal bool __activeSelf = true, __asset, __placeholder;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            __asset = asset;
            // Every GameObject here starts with a RectTransform, whereas in Unity a plain new
            // GameObject gets an ordinary Transform.
            var t = new RectTransform { __gameObject = this };
            __components.Add(t);
            if (!asset) Runtime.roots.Add(this);
        }

        public Transform transform { get { return (Transform)__components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return __activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.__parent;
                return __activeSelf && !__destroyed && (p == null ? !__asset : p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (__activeSelf == value) return;
            bool was = activeInHierarchy;
            __activeSelf = value;
            if (was != activeInHierarchy) Runtime.Activate(this, !was);
        }

        internal Component __Get(Type t)
        {
            foreach (var c in __components)
                if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = __Get(typeof(T));
            // On a placeholder object a missing concrete component is created and returned here,
            // unlike Unity, where GetComponent never adds a component and gives null when none is
            // found.
            if (c == null && __placeholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
                c = AddComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (__Get(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.__gameObject = this;
            __components.Add(c);
            if (__placeholder) Runtime.FillPlaceholder(c);
            if (c is Behaviour b && Runtime.InScene(this))
            {
                Runtime.behaviours.Add(b);
                if (b is MonoBehaviour mb && activeInHierarchy) Runtime.Enable(mb);
            }
            return c;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject __gameObject;

        public GameObject gameObject { get { return __gameObject; } }
        public Transform transform { get { return __gameObject.transform; } }
        public override string name { get { return __gameObject.name; } set { __gameObject.name = value; } }
        public T GetComponent<T>() { return __gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.__components)
                if (c is T x) list.Add(x);
            foreach (var ch in t.__children) Collect(ch, includeInactive, list);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.__awoken && gameObject.activeInHierarchy)
                    Runtime.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name, private too.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool __awoken, __started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Runtime.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.__root == routine); }
        public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Runtime.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, time = Time.time + time }); }
        public void CancelInvoke() { Runtime.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour __owner;
        internal IEnumerator __root;
        internal readonly Stack<IEnumerator> __stack = new Stack<IEnumerator>();
        internal float __wakeTime;
        internal Coroutine __waitFor;
        internal int __frame;
        internal bool __done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float __seconds;
        public WaitForSeconds(float seconds) { __seconds = seconds; }
    }
}
