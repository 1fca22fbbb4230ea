// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent. An event holds runtime listeners and
// persistent calls (the inspector's wiring: target, public method name, optional object argument); the
// persistent calls are serialized, so Instantiate copies them with their targets pointed into the copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;

        internal void Invoke()
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return;
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == methodName && Fits(m.GetParameters()))
                .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            if (method == null)
            {
                Debug.LogError($"Persistent call: no public method {target.GetType().Name}.{methodName} taking {(argument == null ? "nothing" : argument.GetType().Name)}");
                return;
            }
            var args = method.GetParameters().Length == 0 ? null : new object[] { argument };
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        bool Fits(ParameterInfo[] ps)
        {
            if (ps.Length == 0) return argument == null;
            if (ps.Length != 1) return false;
            return argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(argument);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        protected readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>Stand-in only: wires a call as a scene's inspector does (argument, if any, goes to a one-parameter method).</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null) =>
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        public int GetPersistentEventCount() => m_PersistentCalls.Count;

        /// <summary>Removes the listeners added from code; the persistent calls stay, as in Unity.</summary>
        public void RemoveAllListeners() => listeners.Clear();

        protected void InvokePersistent()
        {
            foreach (var call in m_PersistentCalls.ToArray()) call.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
