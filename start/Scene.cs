// The start's scene building (the engine's part, not a Unity API): objects are built from the game's real
// classes, and each serialized field that the designer wires in Unity's inspector gets, in its plainest
// working form, what the code looks up: a child object named after the field with the component asked for,
// a blank placeholder asset, a prefab, or the scene's one instance of that class. Buttons are wired to the
// handler the code names (onBtnLisenter(Button), BtnClickList(GameObject)), one per name the handler compares.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Start
{
    public static class Scene
    {
        static readonly Assembly game = Assembly.Load("Game");
        public static readonly Dictionary<Type, Component> Singletons = new Dictionary<Type, Component>();
        /// <summary>Prefabs that need more than components (children, tags, colliders), made by name.</summary>
        public static readonly Dictionary<string, Func<string, GameObject>> Builders = new Dictionary<string, Func<string, GameObject>>();
        /// <summary>The designer's inspector values, Game5*.json: class -> field -> a value; for a list of objects a
        /// count or the names of its elements; for an object a path to a shared object, or {"prefab": [...]},
        /// {"prefab": "builder"}, {"hidden": true}, with "count" for a list of prefabs.</summary>
        static JObject inspector = new JObject();
        static readonly HashSet<Component> wired = new HashSet<Component>();

        public static void Reset()
        {
            Singletons.Clear();
            wired.Clear();
            inspector = new JObject();
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "Game5*.json"))
                inspector.Merge(JObject.Parse(File.ReadAllText(file)), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
        }

        static JToken Spec(Component owner, string field) => inspector[owner.GetType().Name]?[field];

        public static Type Class(string name) => game.GetType(name) ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace?.StartsWith("UnityEngine") == true);

        /// <summary>The object at that path, made with its parents where missing.</summary>
        public static GameObject At(string path, bool? active = null)
        {
            var parts = path.TrimStart('/').Split('/');
            var t = Engine.Roots.FirstOrDefault(r => r.name == parts[0])?.transform ?? new GameObject(parts[0]).transform;
            foreach (var part in parts.Skip(1))
                t = t.Find(part) ?? Child(t, part).transform;
            if (active.HasValue) t.gameObject.SetActive(active.Value);
            return t.gameObject;
        }

        public static GameObject Child(Transform parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>Adds the game's class by name (nothing when that class is not in the build yet).</summary>
        public static Component Add(GameObject g, string className)
        {
            var type = Class(className);
            if (type == null) return null;
            var c = g.GetComponent(type) ?? g.AddComponent(type);
            if (type.Assembly == game && !Singletons.ContainsKey(type)) Singletons[type] = c;
            return c;
        }
        public static Component Add(string path, string className, bool? active = null) => Add(At(path, active), className);

        /// <summary>A prefab (an asset never in the scene) holding these classes, wired.</summary>
        public static GameObject Prefab(string name, params string[] classes) => Prefab(name, classes, null);

        static GameObject Prefab(string name, string[] classes, JObject spec)
        {
            var g = Engine.MakeAsset(new GameObject(name));
            foreach (var c in classes)
            {
                var type = Class(c);
                if (type != null) g.AddComponent(type);
            }
            if (spec != null) Apply(g, spec);
            foreach (var c in g.GetComponents<Component>().ToList()) Wire(c);
            return g;
        }

        /// <summary>The designer's settings of an object: hidden, tag, layer, more components, children, animation clips.</summary>
        public static void Apply(GameObject g, JObject spec)
        {
            if ((bool?)spec["hidden"] == true) g.SetActive(false);
            if (spec["tag"] != null) g.tag = (string)spec["tag"];
            if (spec["layer"] != null) g.layer = (int)spec["layer"];
            foreach (var c in spec["components"] ?? new JArray())
            {
                var type = Class((string)c);
                if (type != null && g.GetComponent(type) == null) g.AddComponent(type);
            }
            if (spec["clips"] is JObject clips)
            {
                var anim = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
                foreach (var clip in clips.Properties())
                {
                    var events = (spec["events"]?[clip.Name] as JObject)?.Properties()
                        .Select(e => new AnimationEvent { time = float.Parse(e.Name, System.Globalization.CultureInfo.InvariantCulture), functionName = (string)e.Value }).ToArray();
                    anim.AddClip(new AnimationClip(clip.Name, (float)clip.Value, events ?? new AnimationEvent[0]), clip.Name);
                }
                if (spec["clip"] != null) anim.clip = anim.GetClip((string)spec["clip"]);
            }
            if (spec["children"] is JObject children)
                foreach (var child in children.Properties())
                    Apply(Find(g.transform, child.Name) ?? Child(g.transform, child.Name), (JObject)child.Value);
        }

        /// <summary>Fills every unwired serialized field of the scene's game components.</summary>
        public static void WireAll()
        {
            for (int pass = 0; pass < 4; pass++)
                foreach (var c in Engine.AllObjects.SelectMany(g => g.GetComponents<Component>()).ToList())
                    if (c.GetType().Assembly == game) Wire(c);
        }

        public static void Wire(Component c)
        {
            if (c.GetType().Assembly != game || !wired.Add(c)) return;
            WireButtons(c);
            WireFields(c, c, c.transform, 0);
        }

        static void WireFields(Component owner, object target, Transform holder, int depth)
        {
            var type = target.GetType();
            for (var k = type; k != null && k.Assembly == game; k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    var spec = depth == 0 ? Spec(owner, f.Name) : null;
                    var value = f.GetValue(target);
                    var ft = f.FieldType;
                    bool isList = ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
                    var et = !isList ? ft : ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    if (spec != null && !typeof(Object).IsAssignableFrom(et)) { f.SetValue(target, spec.ToObject(ft)); continue; }
                    if (ft == typeof(string)) { if (value == null) f.SetValue(target, ""); continue; }
                    if (isList)
                    {
                        if (value is ICollection col && col.Count > 0) continue;
                        var names = (spec as JArray ?? (spec as JObject)?["names"] as JArray)?.Select(x => (string)x).ToArray();
                        int n = names?.Length ?? (spec?.Type == JTokenType.Integer ? (int)spec : (int?)(spec as JObject)?["count"] ?? 0);
                        var items = new ArrayList();
                        for (int i = 0; i < n; i++)
                            items.Add(Make(owner, et, names != null ? names[i] : f.Name + i, spec is JObject ? spec : null, holder, depth));
                        if (ft.IsArray) { var a = Array.CreateInstance(et, n); items.CopyTo(a); f.SetValue(target, a); }
                        else { var l = (IList)Activator.CreateInstance(ft); foreach (var x in items) l.Add(x); f.SetValue(target, l); }
                        continue;
                    }
                    if (value is Object o && o) continue;
                    if (typeof(Object).IsAssignableFrom(ft)) { f.SetValue(target, Make(owner, ft, f.Name, spec, holder, depth)); continue; }
                    if (value == null && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft))
                    {
                        value = Activator.CreateInstance(ft, true);
                        f.SetValue(target, value);
                    }
                    if (value != null && ft.IsClass && ft.Assembly == game && depth < 3) WireFields(owner, value, holder, depth + 1);
                }
        }

        static object Make(Component owner, Type type, string name, JToken spec, Transform holder, int depth)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type == typeof(string)) return name;
            if (!typeof(Object).IsAssignableFrom(type))
                return type.IsDefined(typeof(SerializableAttribute), false) ? Activator.CreateInstance(type, true) : null;

            if (spec?.Type == JTokenType.String) return Pick(At((string)spec), type);
            if (name.StartsWith("/")) return Pick(At(name), type);
            var prefab = (spec as JObject)?["prefab"];
            if (prefab != null)
            {
                var p = prefab.Type == JTokenType.String ? Builders[(string)prefab](name) : Prefab(name, prefab.Select(x => (string)x).ToArray(), (JObject)spec);
                return Pick(p, type);
            }
            if (type.Assembly == game && Singletons.TryGetValue(type, out var single)) return single;
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                if (type.IsAbstract) return null;
                var asset = type == typeof(AudioClip) ? new AudioClip(name, (float?)(spec as JObject)?["length"] ?? 1f) : (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            var g = Find(holder, name) ?? Child(holder, name).gameObject;
            var c = Pick(g, type);
            if (spec is JObject o) Apply(g, o);
            if (c is Button b) Handle(owner, b);
            if (c is Component made && depth < 2) Wire(made);
            return c;
        }

        /// <summary>The object itself, its transform, or its component of that type (added when missing).</summary>
        static object Pick(GameObject g, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return g;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return g.transform;
            if (type.IsAbstract || type == typeof(Component) || type == typeof(MonoBehaviour) || type == typeof(Behaviour)) return g.GetComponent(type);
            return g.GetComponent(type) ?? g.AddComponent(type);
        }

        /// <summary>An object of that name under the holder, searched through its children.</summary>
        public static GameObject Find(Transform holder, string name) =>
            Engine.Walk(holder.gameObject).FirstOrDefault(g => g.name == name && g != holder.gameObject);

        // ---------- buttons ----------

        static void WireButtons(Component c)
        {
            foreach (var handler in new[] { "onBtnLisenter", "BtnClickList" })
            {
                var m = c.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
                if (m == null) continue;
                foreach (var name in ComparedNames(m))
                {
                    var g = Find(c.transform, name) ?? Child(c.transform, name).gameObject;
                    Handle(c, g.GetComponent<Button>() ?? g.AddComponent<Button>());
                }
            }
        }

        /// <summary>Points a button at the handler the owner's code names for it.</summary>
        public static void Handle(Component owner, Button b)
        {
            if (b.onClick.GetPersistentEventCount() > 0) return;
            var t = owner.GetType();
            if (t.GetMethod("onBtnLisenter", new[] { typeof(Button) }) != null) b.onClick.AddPersistentListener(owner, "onBtnLisenter", b);
            else if (t.GetMethod("BtnClickList", new[] { typeof(GameObject) }) != null) b.onClick.AddPersistentListener(owner, "BtnClickList", b.gameObject);
        }

        /// <summary>A public method of the owner, pressed by a button of that name.</summary>
        public static Button Method(Component owner, string method, string path = null)
        {
            if (owner == null) return null;
            var g = path == null ? (Find(owner.transform, method) ?? Child(owner.transform, method).gameObject) : At(path);
            var b = g.GetComponent<Button>() ?? g.AddComponent<Button>();
            if (b.onClick.GetPersistentEventCount() == 0) b.onClick.AddPersistentListener(owner, method);
            return b;
        }

        /// <summary>The strings a handler compares a name with (the button names its switch or ifs test).</summary>
        static IEnumerable<string> ComparedNames(MethodInfo m)
        {
            var il = m.GetMethodBody()?.GetILAsByteArray();
            if (il == null) yield break;
            for (int i = 0; i + 10 <= il.Length; i++)
            {
                if (il[i] != 0x72 || il[i + 4] != 0x70 || il[i + 5] != 0x28) continue;
                string s = null; MethodBase callee = null;
                try
                {
                    s = m.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    callee = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6));
                }
                catch (ArgumentException) { }
                if (s != null && callee != null && callee.DeclaringType == typeof(string) && (callee.Name == "op_Equality" || callee.Name == "Equals"))
                    yield return s;
            }
        }
    }
}
