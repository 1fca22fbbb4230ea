// Stand-in for Unity's legacy Animation, AnimationClip, AnimationEvent and the Animator: state only, nothing is drawn.
// A played clip runs for its length on the game's clock; its events are sent to the object as they pass.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        AnimationEvent[] m_Events = new AnimationEvent[0];

        public AnimationClip() { }
        /// <summary>Stand-in: a clip of that length with its events, as scene building makes them.</summary>
        public AnimationClip(string name, float length, params AnimationEvent[] events)
        {
            this.name = name;
            this.length = length;
            this.events = events;
        }

        public float length { get; }
        /// <summary>The clip's events, kept in time order.</summary>
        public AnimationEvent[] events
        {
            get => m_Events;
            set => m_Events = (value ?? new AnimationEvent[0]).OrderBy(e => e.time).ToArray();
        }
    }

    public class Animation : Behaviour
    {
        [Serializable]
        class Entry
        {
            public string name;
            public AnimationClip clip;
        }

        [SerializeField] List<Entry> m_Clips = new List<Entry>();
        public AnimationClip clip;
        public bool playAutomatically = true;

        // the state playing now (only one: every Play stops the others)
        Entry playing;
        float time;
        float eventsDoneTo;

        public void AddClip(AnimationClip newClip, string newName)
        {
            m_Clips.RemoveAll(e => e.name == newName);
            m_Clips.Add(new Entry { name = newName, clip = newClip });
        }

        public AnimationClip GetClip(string name) => m_Clips.Find(e => e.name == name)?.clip;

        public bool Play()
        {
            if (clip == null) return false;
            var entry = m_Clips.Find(e => e.clip == clip);
            return Play(entry != null ? entry.name : clip.name);
        }

        /// <summary>Plays the named clip from its start, unless it is already playing (then it goes on).</summary>
        public bool Play(string animation)
        {
            var entry = m_Clips.Find(e => e.name == animation);
            if (entry == null || entry.clip == null)
            {
                Debug.LogWarning($"The animation state {animation} could not be played because it couldn't be found!");
                return false;
            }
            if (!isActiveAndEnabled) return false;
            if (playing == entry) return true;
            playing = entry;
            time = 0f;
            eventsDoneTo = -1f;
            return true;
        }

        public void Stop() => playing = null;
        public void Stop(string name) { if (playing != null && playing.name == name) playing = null; }
        public bool IsPlaying(string name) => playing != null && playing.name == name;

        void OnEnable() { if (playAutomatically) Play(); }
        void OnDisable() => Stop();

        void Update()
        {
            if (playing == null) return;
            var entry = playing;
            float length = entry.clip.length;
            time = Mathf.Min(time + Time.deltaTime, length);
            foreach (var ev in entry.clip.events)
            {
                if (ev.time <= eventsDoneTo || ev.time > time) continue;
                gameObject.SendMessage(ev.functionName);
                if (playing != entry) return;
            }
            eventsDoneTo = time;
            if (time >= length) playing = null;
        }
    }

    public class Animator : Behaviour
    {
        readonly List<string> triggers = new List<string>();

        public float speed = 1f;
        public void SetTrigger(string name) => triggers.Add(name);
    }
}

namespace UnityEngine.Playables
{
    // src only names the namespace (a using); this type gives it a member.
    public class PlayableDirector : Behaviour { }
}
