// Stand-in of the Unity engine (not the real Unity): UnityEvent with runtime and persistent (view-wired) listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<(Object target, MethodInfo method, object arg)> __persistent = new List<(Object, MethodInfo, object)>();

        internal void __Persist(Object target, MethodInfo method, object arg) { __persistent.Add((target, method, arg)); }

        protected void InvokePersistent(object dynamicArg)
        {
            foreach (var p in __persistent.ToArray())
                if (p.target)
                    p.method.Invoke(p.target, p.method.GetParameters().Length == 0 ? null : new[] { p.arg ?? dynamicArg });
        }

        internal UnityEventBase __Clone(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var p in __persistent)
                e.__persistent.Add((map.TryGetValue(p.target, out Object m) ? m : p.target, p.method, p.arg));
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> __calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { __calls.Add(call); }
        /// <summary>
        /// Removes only the first matching entry; Unity's removes every registration of the same
        /// target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) { __calls.Remove(call); }
        public void RemoveAllListeners() { __calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var c in __calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> __calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { __calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { __calls.Remove(call); }
        public void RemoveAllListeners() { __calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var c in __calls.ToArray()) c(arg0);
        }
    }
}
