// Stand-in for Unity's JsonUtility, handing on to Newtonsoft.Json with Unity's rules: public fields and
// [SerializeField] private fields (never properties), nested values only of [Serializable] classes, lists,
// arrays and structs; references to engine objects are left out. Null strings, lists and classes are written empty.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace, // never fill the empty values NeverNull hands out
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json)
        {
            if (typeof(Object).IsAssignableFrom(typeof(T)))
                throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{typeof(T).Name}.'");
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (var t = objectType; t != null && !IsEngineObjectBase(t); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Kept(f.FieldType))
                            fields.Add(f);
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                var type = ((FieldInfo)member).FieldType;
                if (type == typeof(string) || type.IsArray || !type.IsValueType) p.ValueProvider = new NeverNull(p.ValueProvider, type);
                return p;
            }

            // the engine's own classes (Object, Component, MonoBehaviour...) add nothing to the JSON
            static bool IsEngineObjectBase(Type t) => t == typeof(object) || (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly);

            static bool Kept(Type t)
            {
                if (typeof(Object).IsAssignableFrom(t)) return false;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (t.IsArray) return t.GetArrayRank() == 1 && Kept(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Kept(t.GetGenericArguments()[0]);
                return !t.IsGenericType && !t.IsAbstract && (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false));
            }
        }

        // Unity writes a null string as "", a null list or array as [], a null class as one with its defaults
        sealed class NeverNull : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;
            public NeverNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }
            public void SetValue(object target, object value) => inner.SetValue(target, value);
            public object GetValue(object target) => inner.GetValue(target) ?? Empty();
            object Empty() =>
                type == typeof(string) ? "" :
                type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) :
                Activator.CreateInstance(type, true);
        }
    }
}
