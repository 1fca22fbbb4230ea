// Stand-in for DOTween (DG.Tweening): tweens and sequences that the engine's frame loop advances.
// A hidden "[DOTween]" object updates every live tween by Time.deltaTime; a tween reads its start value
// when it first runs (a sequence's child when the sequence reaches it), and stops if its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Goto drives every tween: the first call reads the start values, a finite run is clamped to
    /// its full length, onComplete fires once at the end, and a lost target kills the tween. A
    /// sequence places each appended tween or callback at its running length and drives those
    /// children itself, so DOTween.Update skips nested tweens and drops them from its live list,
    /// along with finished and killed ones.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases are defined here, while DOTween's Ease enum has many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutSine }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        internal float elapsed;
        internal bool started, completed, killed, nested;

        /// <summary>Length of the whole run, loops included; negative when it loops forever.</summary>
        internal abstract float FullDuration { get; }
        /// <summary>Reads the start values; false when the target is gone.</summary>
        internal abstract bool Begin();
        /// <summary>Shows the state at this time since the start; false when the target is gone.</summary>
        internal abstract bool Apply(float time);

        internal void Goto(float time)
        {
            if (completed || killed) return;
            if (!started)
            {
                started = true;
                if (!Begin()) { killed = true; return; }
            }
            elapsed = time;
            float full = FullDuration;
            bool end = full >= 0f && time >= full;
            if (!Apply(end ? full : time)) { killed = true; return; }
            if (end)
            {
                completed = true;
                Fire(onComplete);
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> set;
        internal int loops = 1;

        internal Tweener(Object target, float duration, Action begin, Action<float> set)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.set = set;
            DOTween.Add(this);
        }

        internal override float FullDuration => loops < 0 ? -1f : duration * loops;

        internal override bool Begin()
        {
            if (target == null) return false;
            begin();
            return true;
        }

        internal override bool Apply(float time)
        {
            if (target == null) return false;
            float t = 1f;
            if (duration > 0f && (loops < 0 || time < duration * loops)) t = time % duration / duration;
            set(Evaluate(ease, t));
            return true;
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Step { public float at; public Tween tween; public TweenCallback callback; public bool called; }

        readonly List<Step> steps = new List<Step>();
        float length;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            steps.Add(new Step { at = length, tween = t });
            length += Mathf.Max(0f, t.FullDuration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add(new Step { at = length, callback = callback });
            return this;
        }

        internal override float FullDuration => length;
        internal override bool Begin() => true;

        internal override bool Apply(float time)
        {
            bool end = time >= length;
            float pos = end ? length : Evaluate(ease, time / length) * length;
            foreach (var step in steps)
            {
                if (step.at > pos) break;
                if (step.tween != null)
                {
                    float d = step.tween.FullDuration, local = pos - step.at;
                    if (d >= 0f && (end || local > d)) local = d;
                    step.tween.Goto(local);
                }
                else if (!step.called)
                {
                    step.called = true;
                    Fire(step.callback);
                }
            }
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();
        static TweenRunner runner;

        public static Sequence Sequence() => new Sequence();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                live.Clear(); // the world they ran in is gone
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            live.Add(t);
        }

        internal static void Update(float dt)
        {
            foreach (var t in live.ToArray())
                if (!t.nested) t.Goto(t.elapsed + dt);
            live.RemoveAll(t => t.nested || t.completed || t.killed);
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Plays it this many times over (-1: for ever), each time from the start.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tweener { t.loops = loops == 0 ? 1 : loops; return t; }
    }
}
