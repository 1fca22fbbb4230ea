// Stand-in for Unity's AndroidJavaClass. Off a device no Java answers: each call goes to the handler the start
// registered for the class name (StandIn.Java), to its public method of that name and parameter count.
// With no handler a call does nothing and returns the default value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) => Java.Call(className, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Java.ConvertTo(Java.Call(className, methodName, args), typeof(T));
    }
}

namespace StandIn
{
    public static class Java
    {
        static readonly Dictionary<string, object> handlers = new Dictionary<string, object>();

        /// <summary>The object that answers calls made to that Java class (null: none).</summary>
        public static void Register(string className, object handler)
        {
            if (handler == null) handlers.Remove(className);
            else handlers[className] = handler;
        }

        internal static object Call(string className, string methodName, object[] args)
        {
            if (!handlers.TryGetValue(className, out var handler)) return null;
            args ??= new object[0];
            var method = handler.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                Debug.LogWarning($"{className} has no method {methodName} taking {args.Length} arguments");
                return null;
            }
            var converted = method.GetParameters().Select((p, i) => ConvertTo(args[i], p.ParameterType)).ToArray();
            return method.Invoke(method.IsStatic ? null : handler, BindingFlags.DoNotWrapExceptions, null, converted, null);
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
