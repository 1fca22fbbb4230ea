// Stand-in for Unity's AudioSource and AudioClip: no sound, only the state. A source plays its clip for the
// clip's length in real time (audio does not follow Time.timeScale), or on and on when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Stand-in: a silent clip of that name and length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool playOnAwake = true;

        bool playing, paused;
        float time;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            playing = clip != null;
            paused = false;
            time = 0f;
        }
        public void Stop() { playing = paused = false; time = 0f; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() => paused = false;

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() => Stop();

        void Update()
        {
            if (!isPlaying) return;
            float length = clip != null ? clip.length : 0f;
            time += Time.unscaledDeltaTime;
            if (time < length) return;
            if (loop && length > 0f) time %= length;
            else Stop();
        }
    }
}
