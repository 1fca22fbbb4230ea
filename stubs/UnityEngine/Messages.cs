// Stand-in for how Unity finds a script's messages (Awake, Update, OnTriggerEnter, ...): by name,
// public or private, the most derived declaration first. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Messages
    {
        internal sealed class Set
        {
            public Action<Component> Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
            public Func<Component, IEnumerator> StartRoutine;
            public Action<Component, Collider> TriggerEnter, TriggerStay, TriggerExit;
        }

        static readonly Dictionary<Type, Set> cache = new Dictionary<Type, Set>();
        const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static Set For(Component c)
        {
            var t = c.GetType();
            if (cache.TryGetValue(t, out var s)) return s;
            s = new Set
            {
                Awake = Make(t, "Awake"), OnEnable = Make(t, "OnEnable"), Update = Make(t, "Update"),
                LateUpdate = Make(t, "LateUpdate"), FixedUpdate = Make(t, "FixedUpdate"),
                OnDisable = Make(t, "OnDisable"), OnDestroy = Make(t, "OnDestroy"),
                TriggerEnter = MakeTrigger(t, "OnTriggerEnter"), TriggerStay = MakeTrigger(t, "OnTriggerStay"),
                TriggerExit = MakeTrigger(t, "OnTriggerExit"),
            };
            var start = Find(t, "Start", null);
            if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
                s.StartRoutine = x => (IEnumerator)start.Invoke(x, null);
            else s.Start = Make(t, "Start");
            cache[t] = s;
            return s;
        }

        /// <summary>The message method of that name on the type or its bases (user scripts only).</summary>
        public static MethodInfo Find(Type t, string name, Type arg)
        {
            for (var k = t; k != null && k != typeof(Component) && k != typeof(object); k = k.BaseType)
            {
                foreach (var m in k.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(arg)) return m;
                }
            }
            return null;
        }

        static Action<Component> Make(Type t, string name)
        {
            var m = Find(t, name, null);
            if (m == null) return null;
            var p = Expression.Parameter(typeof(Component));
            Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m);
            return Expression.Lambda<Action<Component>>(call, p).Compile();
        }

        static Action<Component, Collider> MakeTrigger(Type t, string name)
        {
            var m = Find(t, name, typeof(Collider));
            if (m == null) return null;
            var p = Expression.Parameter(typeof(Component));
            var a = Expression.Parameter(typeof(Collider));
            Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m, Expression.Convert(a, m.GetParameters()[0].ParameterType));
            return Expression.Lambda<Action<Component, Collider>>(call, p, a).Compile();
        }

        /// <summary>SendMessage: calls the method by name with or without its argument.</summary>
        public static void Send(Component c, string name, object value)
        {
            var m = Find(c.GetType(), name, value?.GetType()) ?? Find(c.GetType(), name, null);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Engine.LogException(e); }
        }
    }
}
