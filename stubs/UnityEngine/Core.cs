// Stand-in for Unity's Time, Debug, Physics and colliders, and the inspector attributes.
// Triggers: each fixed step, colliders of a Rigidbody are tested against every other collider by their
// world bounds, and OnTriggerEnter/Stay/Exit go to both objects, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        /// <summary>
        /// Counts only the time handed to Time.Advance by the stepped frames, so it stops between
        /// steps, unlike Unity, where it is the wall-clock time since startup.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time;
        /// <summary>
        /// Equals deltaTime with no smoothing, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = 0f;
            timeScale = 1f; frameCount = 0;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Stand-in only: where Debug.Log lines go (the console by default).</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false in non-development player
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Output.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Output.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Output.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Engine.LogException(e);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 b) { }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Defaults to true in this stub, unlike Unity, where isKinematic starts false; velocity
        /// and useGravity never move anything, because no simulation reads them.
        /// </summary>
        public bool isKinematic = true;
        public bool useGravity;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// Defaults to true in this stub, unlike Unity, where a collider starts as a solid,
        /// non-trigger collider.
        /// </summary>
        public bool isTrigger = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Rigidbody attachedRigidbody => go.GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal bool Live => !destroyed && m_Enabled && go.activeInHierarchy;
        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            var t = transform;
            var s = Vector3.Scale(t.lossyScale, size) * 0.5f;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            var c = t.TransformPoint(center);
            var r = t.rotation;
            Vector3 min = c, max = c;
            for (int i = 0; i < 8; i++)
            {
                var corner = c + r * new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z);
                min = Vector3.Min(min, corner); max = Vector3.Max(max, corner);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// The sphere is treated as a box scaled per axis and rotated with the transform, unlike
        /// Unity, which scales the radius by the largest scale axis and ignores rotation.
        /// </summary>
        public override Bounds bounds => WorldBox(center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public override Bounds bounds => WorldBox(center, new Vector3(radius * 2f, height, radius * 2f));
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The shape comes from a size box, not from any mesh, unlike Unity.
        /// </summary>
        public override Bounds bounds => WorldBox(Vector3.zero, size);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() => contacts.Clear();

        internal static void Simulate()
        {
            var all = new List<Collider>();
            foreach (var g in Engine.AllObjects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is Collider col && col.Live) all.Add(col);
            var bodies = all.Where(c => c.attachedRigidbody != null).ToList();
            var bounds = all.ToDictionary(c => c, c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in bodies)
            {
                var ra = a.attachedRigidbody;
                foreach (var b in all)
                {
                    // Pairs where neither collider is a trigger are skipped with no message at
                    // all, unlike Unity, which sends OnCollision messages for them.
                    if (a == b || !(a.isTrigger || b.isTrigger)) continue;
                    var rb = b.attachedRigidbody;
                    if (rb == ra) continue;
                    if (rb != null && a.GetInstanceID() > b.GetInstanceID() && bodies.Contains(b)) continue; // each pair once
                    if (bounds[a].Intersects(bounds[b])) now.Add((a, b));
                }
            }
            foreach (var p in now)
            {
                bool stay = contacts.Contains(p);
                Send(p.Item1, p.Item2, stay ? 1 : 0);
            }
            foreach (var p in contacts)
                if (!now.Contains(p)) Send(p.Item1, p.Item2, 2);
            contacts = now;
        }

        static void Send(Collider a, Collider b, int kind)
        {
            Deliver(a.gameObject, b, kind);
            Deliver(b.gameObject, a, kind);
        }

        static void Deliver(GameObject g, Collider other, int kind)
        {
            if (Object.IsNull(g) || Object.IsNull(other)) return;
            foreach (var c in g.components.ToArray())
            {
                // Disabled behaviours get no trigger message in this stub, unlike Unity, which
                // sends trigger messages to disabled MonoBehaviours too.
                if (c.destroyed || !c.enabledCalled) continue;
                var m = kind == 0 ? c.msgs.TriggerEnter : kind == 1 ? c.msgs.TriggerStay : c.msgs.TriggerExit;
                if (m == null) continue;
                try { m(c, other); } catch (Exception e) { Engine.LogException(e); }
            }
        }
    }

    // ---------- inspector attributes: no behaviour ----------
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string item) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
}
