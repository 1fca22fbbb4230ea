/*
 * A singleton that plays the game's background music and hands sound effects to AudioManagerPool.
 * Awake registers the instance and builds a clip dictionary keyed by name. OnEnable takes the
 * first AudioSource for music and reads the Music and Sound switches from GameData, and Start
 * plays "Main". Each Update pauses or resumes music from GameData's Music value. Outside "Main",
 * Update also swaps a BG00N_1 intro for its matching BG00N_2 loop once the intro's length has
 * passed, and fades the volume while reduce is set. PlayAudioEffect skips effects when Sound is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public delegate void AudioCallBack();
    /// <summary>
    /// Set in Awake and read through _instance, so other scripts can only use the manager after
    /// this object has awakened.
    /// </summary>
    static AudioManager instance;
    public AudioClip[] audioArray;
    /// <summary>
    /// Filled by LoadAudio with Dictionary.Add, so two clips in audioArray with the same name throw
    /// an ArgumentException in Awake.
    /// </summary>
    public Dictionary<string, AudioClip> _soundDictionary;
    private AudioSource[] audioSources;
    private AudioSource bgAudioSource = null;
    /// <summary>
    /// Update reloads Music from GameData every frame, so GameData holds the value that actually
    /// takes effect.
    /// </summary>
    [Header("音乐的开关0---开;1---关")]
    public int Music;
    [Header("音效的开关0---开;1---关")]
    public int Sound;
    /// <summary>
    /// Stays empty until the first PlayBGAudio call with a known name; Update compares it with
    /// "Main" to decide whether to run the intro logic.
    /// </summary>
    private string bgName = string.Empty;
    private AudioSource _runBGAudioSource;
    [Header("6组背景音乐随机播放")]
    public int BgSoundID = 1;
    /// <summary>
    /// True while an intro is playing and its loop still has to follow; Update clears it after the
    /// switch so the switch happens once per intro.
    /// </summary>
    private bool playBg2;
    private AudioSource bg1;
    /// <summary>
    /// Uses unscaled seconds, so the intro-to-loop switch keeps counting even when Time.timeScale
    /// is 0.
    /// </summary>
    private float playTime = 0;
    /// <summary>
    /// While true, Update lowers the volume by 0.017 each frame: from 0.5 that takes 30 frames (29
    /// steps leave 0.007). PlayBGAudio clears the flag.
    /// </summary>
    public bool reduce = false;

    public static AudioManager _instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        LoadAudio();
    }

    void OnEnable()
    {
        audioSources = GetComponents<AudioSource>();
        // The first AudioSource on this object is the music source, so the object needs at least
        // one; PlayAudioEffect never uses these sources.
        bgAudioSource = audioSources[0];
        bgAudioSource.playOnAwake = false;
        bgAudioSource.loop = false;
        // GameData._instance must already exist when this object is enabled.
        Music = GameData._instance.GetInt("Music");
        Sound = GameData._instance.GetInt("Sound");
    }

    void Start()
    {
        PlayBGAudio("Main");
    }

    void Update()
    {
        Music = GameData._instance.GetInt("Music");
        // A value of 1 means music off. Because this runs every frame, any Play call made while
        // Music is 1 is paused again on the next Update.
        if (Music == 1)
        {
            BGAudioPause();
        }
        else
        {
            BGAudioUnPause();
        }
        // While "Main" is the current track, both the intro switch and the reduce fade below are
        // skipped.
        if (bgName.Equals("Main"))
            return;
        if (playBg2 && bg1 != null)
        {
            string bgName2 = "BG001_2";
            playTime += Time.unscaledDeltaTime;
            // bg1 is the same source as bgAudioSource, so this compares elapsed time with the
            // current intro's length. For example, with a 12.5 s intro the loop starts on the
            // first frame where playTime is at least 12.5.
            if (playTime>= bg1.clip.length)
            {
                // A BgSoundID outside 1 to 7 keeps the default "BG001_2".
                switch (BgSoundID)
                {
                    case 1:
                        bgName2 = "BG001_2";
                        break;
                    case 2:
                        bgName2 = "BG002_2";
                        break;
                    case 3:
                        bgName2 = "BG003_2";
                        break;
                    case 4:
                        bgName2 = "BG004_2";
                        break;
                    case 5:
                        bgName2 = "BG005_2";
                        break;
                    case 6:
                        bgName2 = "BG006_2";
                        break;
                    case 7:
                        bgName2 = "BG007_2";
                        break;
                }
                PlayBGAudio(bgName2);
                playBg2 = false;
                bgAudioSource.loop = true;
            }
        }
        // The fade stops once the volume is no longer positive; a later PlayBGAudio only restores
        // the volume for the names it sets 0.5 on.
        if (reduce && bgAudioSource != null && bgAudioSource.volume>0)
        {
            bgAudioSource.volume -= 0.017f;
        }
    }
    /// <summary>
    /// 加载音频
    /// </summary>
    void LoadAudio()
    {
        _soundDictionary = new Dictionary<string, AudioClip>();
        foreach (AudioClip clip in audioArray)
        {
            _soundDictionary.Add(clip.name, clip);
        }
    }
    /// <summary>
    /// 加载指定的BGClip
    /// </summary>
    public void PlayBGAudio(string audioName)
    {
        // An unknown name is logged and leaves the current music untouched.
        if (_soundDictionary.ContainsKey(audioName))
        {
            reduce = false;
            if (bgName != string.Empty)
            {
                // Only a repeated "Main" request is ignored; asking for any other track that is
                // already playing restarts it from the beginning.
                if (bgName == audioName && bgName == "Main")
                {
                    return;
                }
            }
            bgName = audioName;
            bgAudioSource.clip = _soundDictionary[audioName];
            bgAudioSource.Play();
            
            // Intro tracks play once at 0.5 volume. Resetting playTime and setting playBg2 arms
            // Update to start the matching _2 loop when the clip ends.
            if (audioName == "BG001_1" || audioName == "BG002_1" || audioName == "BG003_1" || audioName == "BG004_1" || audioName == "BG005_1" || audioName == "BG006_1" || audioName == "BG007_1")
            {
                bgAudioSource.volume = 0.5f;
                playTime = 0;
                bgAudioSource.loop = false;
                bg1 = bgAudioSource;
                playBg2 = true;
            }
            // Loop tracks, "Main" and "BG_result" loop at 0.5. Any other name, such as
            // "SameBallBg", keeps the previous loop and volume settings and leaves playBg2 as it
            // was.
            if(audioName == "BG001_2" || audioName == "BG002_2" || audioName == "BG003_2" || audioName == "BG004_2" || audioName == "BG005_2" || audioName == "BG006_2" || audioName == "BG007_2")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }
            if (audioName == "Main")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }
            if (audioName == "BG_result")
            {
                bgAudioSource.loop = true;
                bgAudioSource.volume = 0.5f;
            }
        }
        else
        {
            Debug.LogError("没有该音乐..." + audioName);
        }
    }

    /// <summary>
    /// Replays whatever clip is currently on the music source, without changing loop, volume or the
    /// intro state.
    /// </summary>
    public void PlayBGAudio()
    {
        bgAudioSource.Play();
    }


    public void SoptBGAudio()
    {
        bgAudioSource.Stop();
    }

    public void BGAudioPause()
    {
        bgAudioSource.Pause();
    }

    public void BGAudioUnPause()
    {
        bgAudioSource.UnPause();
    }

    /// <summary>
    /// Maps BgSoundID to its intro track; a value outside 1 to 7 falls back to "BG001_1".
    /// </summary>
    public void PlayBg()
    {
        string name = "BG001_1";
        switch (BgSoundID)
        {
            case 1:
                name = "BG001_1";
                break;
            case 2:
                name = "BG002_1";
                break;
            case 3:
                name = "BG003_1";
                break;
            case 4:
                name = "BG004_1";
                break;
            case 5:
                name = "BG005_1";
                break;
            case 6:
                name = "BG006_1";
                break;
            case 7:
                name = "BG007_1";
                break;
        }
        PlayBGAudio(name);
    }

	public void PlayAudioEffect(string audioEffectName, bool isLoop = false)
    {
        // Sound is re-read from GameData on each call, so a change there takes effect on the next
        // effect without waiting for OnEnable.
        Sound = GameData._instance.GetInt("Sound");
        if (Sound == 1)
        {
            return;
        }
        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            // Each call takes its own pooled AudioItem, so overlapping effects play on separate
            // sources. An unknown name is silently ignored.
            AudioManagerPool._instance.Create(_soundDictionary[audioEffectName], isLoop);
        }
    }

    /// <summary>
    /// Stores num in the field named by name and ignores any other name. Update overwrites Music
    /// from GameData every frame.
    /// </summary>
    public void Voluation(string name,int num)
    {
        if (name == "Music")
        {
            Music = num;
        }
        if (name == "Sound")
        {
            Sound = num;
        }
    }

    public void RangeBg()
    {
        playTime = 0;
        // The integer form of Random.Range excludes its upper bound, so num is 1 to 6 and BG007 is
        // never picked here.
        int num = Random.Range(1, 7);
        if (num == 1)
        {
            PlayBGAudio("BG001_1");
        }
        else if (num == 2)
        {
            PlayBGAudio("BG002_1");
        }
        else if(num == 3)
        {
            PlayBGAudio("BG003_1");
        }
        else if (num == 4)
        {
            PlayBGAudio("BG004_1");
        }
        else if (num == 5)
        {
            PlayBGAudio("BG005_1");
        }
        else if (num == 6)
        {
            PlayBGAudio("BG006_1");
        }
        // BgSoundID is updated to the picked number so that Update later chooses the matching
        // BG00N_2 loop.
        BgSoundID = num;
        
    }

    /// <summary>
    /// Clearing playBg2 stops a pending intro switch from replacing this track. Loop is forced here
    /// because PlayBGAudio does not set it for this name.
    /// </summary>
    public void SameBallBg()
    {
        PlayBGAudio("SameBallBg");
        playBg2 = false;
        bgAudioSource.loop = true;
    }
}
