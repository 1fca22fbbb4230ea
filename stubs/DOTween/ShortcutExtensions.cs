// Stand-in for DOTween's Transform shortcuts (DG.Tweening): DOMove, DOScale, DORotate and DOPath.
// DOPath runs at constant speed along a Catmull-Rom curve from the target's position through the waypoints.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut hands a start reader and a setter to a Tweener, and DOPath samples its curve
    /// only when the tween first runs. RotateMode, PathType and PathMode each have a single member
    /// here, where DOTween's enums offer more.
    /// </summary>
    public enum RotateMode { Fast }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position,
                t => target.position = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.localScale,
                t => target.localScale = Vector3.LerpUnclamped(from, endValue, t));
        }

        /// <summary>Turns the shortest way to the rotation given by these Euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = default, to = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => from = target.rotation,
                t => target.rotation = Quaternion.SlerpUnclamped(from, to, t));
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var waypoints = (Vector3[])path.Clone();
            List<Vector3> line = null;
            List<float> lengths = null;
            return new Tweener(target, duration,
                () => Sample(target.position, waypoints, Mathf.Max(1, resolution), out line, out lengths),
                t => target.position = PointAt(line, lengths, t));
        }

        // The curve as a polyline of `resolution` pieces per segment, with the running length at each point.
        static void Sample(Vector3 start, Vector3[] waypoints, int resolution, out List<Vector3> line, out List<float> lengths)
        {
            var p = new List<Vector3> { start };
            foreach (var w in waypoints) if (w != p[p.Count - 1]) p.Add(w); // a repeated point would make a loop
            line = new List<Vector3> { start };
            lengths = new List<float> { 0f };
            for (int i = 0; i < p.Count - 1; i++)
            {
                Vector3 a = i > 0 ? p[i - 1] : 2f * p[0] - p[1];
                Vector3 d = i + 2 < p.Count ? p[i + 2] : 2f * p[i + 1] - p[i];
                for (int k = 1; k <= resolution; k++)
                {
                    var q = k == resolution ? p[i + 1] : CatmullRom(a, p[i], p[i + 1], d, (float)k / resolution);
                    lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(line[line.Count - 1], q));
                    line.Add(q);
                }
            }
        }

        static Vector3 CatmullRom(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * b + (c - a) * t + (2f * a - 5f * b + 4f * c - d) * t2 + (3f * b - a - 3f * c + d) * t3);
        }

        static Vector3 PointAt(List<Vector3> line, List<float> lengths, float t)
        {
            float total = lengths[lengths.Count - 1];
            if (t >= 1f || total <= 0f) return line[line.Count - 1];
            float s = Mathf.Max(0f, t) * total;
            int i = lengths.BinarySearch(s);
            if (i >= 0) return line[i];
            i = ~i; // lengths[i - 1] < s < lengths[i]
            float piece = lengths[i] - lengths[i - 1];
            return Vector3.LerpUnclamped(line[i - 1], line[i], (s - lengths[i - 1]) / piece);
        }
    }
}
