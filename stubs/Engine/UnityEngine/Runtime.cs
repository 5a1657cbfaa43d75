// Stand-in of the Unity engine (not the real Unity): the scene, the messages by name, coroutines, Invoke and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Runtime
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal float time; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> __methods = new Dictionary<(Type, string), MethodInfo>();
        static int __fillDepth;

        internal static bool InScene(GameObject go)
        {
            while (go.transform.__parent != null) go = go.transform.__parent.gameObject;
            return !go.__asset && !go.__destroyed;
        }

        internal static Transform NewChild(Transform parent, string name)
        {
            var go = new GameObject(name, true) { __placeholder = parent.gameObject.__placeholder };
            go.transform.__Attach(parent);
            return go.transform;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (__methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return __methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name; an exception is logged as Unity does and the frame goes on.</summary>
        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Method(mb.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Register(GameObject go)
        {
            foreach (var c in go.__components)
                if (c is Behaviour b) behaviours.Add(b);
            foreach (var ch in go.transform.__children) Register(ch.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.__awoken)
            {
                mb.__awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.__destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>go's activeInHierarchy has become <paramref name="on"/>: Awake/OnEnable or OnDisable down its active subtree.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (var c in go.__components.ToArray())
            {
                if (go.activeInHierarchy != on) return;
                if (!(c is MonoBehaviour mb) || mb.__destroyed) continue;
                if (on) Enable(mb);
                else
                {
                    if (mb.__awoken && mb.enabled) Send(mb, "OnDisable");
                    StopCoroutines(mb, x => true);
                }
            }
            foreach (var ch in go.transform.__children.ToArray())
                if (ch.gameObject.__activeSelf) Activate(ch.gameObject, on);
        }

        /// <summary>A component added to a placeholder gets its unset serialized fields filled (views made on demand).</summary>
        internal static void FillPlaceholder(Component c)
        {
            if (__fillDepth > 8 || c.GetType().Assembly == typeof(Runtime).Assembly) return;
            __fillDepth++;
            try
            {
                foreach (var f in Cloner.SerializedFields(c.GetType(), typeof(Component)))
                {
                    Type t = f.FieldType;
                    object v = f.GetValue(c);
                    if (v != null) continue;
                    if (t == typeof(GameObject)) v = c.transform.Find(f.Name).gameObject;
                    else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        GameObject child = c.transform.Find(f.Name).gameObject;
                        v = child.__Get(t) ?? child.AddComponent(t);
                    }
                    else if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (!t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsClass) v = Activator.CreateInstance(t, true);
                    if (v != null) f.SetValue(c, v);
                }
            }
            finally
            {
                __fillDepth--;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { __owner = owner, __root = routine };
            c.__stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines)
                if (c.__owner == (object)owner && which(c)) c.__done = true;
        }

        static void Step(Coroutine c)
        {
            c.__frame = Time.frameCount;
            c.__waitFor = null;
            while (!c.__done)
            {
                if (c.__stack.Count == 0)
                {
                    c.__done = true;
                    return;
                }
                IEnumerator top = c.__stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        c.__stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.__done = true;
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator inner) c.__stack.Push(inner);
                else
                {
                    if (y is WaitForSeconds w) c.__wakeTime = Time.time + w.__seconds;
                    else if (y is Coroutine other) c.__waitFor = other;
                    return;
                }
            }
        }

        internal static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Behaviour[] list = behaviours.ToArray();
            foreach (var b in list)
                if (b is MonoBehaviour mb && mb.__awoken && !mb.__started && !mb.__destroyed && mb.isActiveAndEnabled)
                {
                    mb.__started = true;
                    if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            // No FixedUpdate is sent anywhere in this frame loop, unlike Unity, which calls
            // FixedUpdate on enabled MonoBehaviours at the physics rate.
            Call(list, "Update");
            foreach (var b in list)
                if (b is Animator a && !a.__destroyed && a.isActiveAndEnabled) a.__Step(deltaTime);
            foreach (var c in coroutines.ToArray())
                if (!c.__done && c.__frame < Time.frameCount && Time.time >= c.__wakeTime && (c.__waitFor == null || c.__waitFor.__done))
                    Step(c);
            coroutines.RemoveAll(c => c.__done || !c.__owner);
            foreach (var i in invokes.ToArray())
                if (i.time <= Time.time)
                {
                    invokes.Remove(i);
                    if (i.owner) Send(i.owner, i.method);
                }
            DG.Tweening.DOTween.__Step(deltaTime);
            Call(list, "LateUpdate");
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
        }

        static void Call(Behaviour[] list, string message)
        {
            foreach (var b in list)
                if (b is MonoBehaviour mb && mb.__started && !mb.__destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                Kill(go, active);
                if (go.transform.__parent != null) go.transform.__parent.__children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                KillComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.__components.Remove(c);
            }
            else o.__destroyed = true;
        }

        static void Kill(GameObject go, bool active)
        {
            foreach (var c in go.__components.ToArray()) KillComponent(c, active);
            foreach (var ch in go.transform.__children.ToArray()) Kill(ch.gameObject, active && ch.gameObject.__activeSelf);
            go.__destroyed = true;
        }

        static void KillComponent(Component c, bool active)
        {
            if (c.__destroyed) return;
            if (c is MonoBehaviour mb && mb.__awoken)
            {
                if (active && mb.enabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.__destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            invokes.RemoveAll(i => i.owner == (object)c);
        }
    }
}
