/*
 * Creates pooled AudioItem units that play one-shot or looping sound effects. OnInitFirst
 * registers the static instance. Each Create fetches the "Pool_Shooting" component pool, gives it
 * the audioItem prefab as template, parents it under this object, then takes a unit, starts the
 * clip on it and activates it. Create also raises pitchValue toward a cap, and OnEnable resets it
 * to 1.
 */
using UnityEngine;
using AndrewBox;
using AndrewBox.Comp;
using AndrewBox.Pool;

public class AudioManagerPool : BaseBehavior
{
    [Header("音乐的预置")]
    public GameObject audioItem;
    [Tooltip("组件对象池")]
    private Pool_Comp audioManagerPool;
    [Header("AudioSource的Pitch值")]
    public float pitchValue = 1;

    public static AudioManagerPool _instance;

    void OnEnable()
    {
        pitchValue = 1f;
    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    public void Create(AudioClip clip,bool isLoop = false)
    {
        // When UserData's soundBool is set, no unit is created; this check is separate from
        // AudioManager's Sound switch.
        if (UserData._instance.soundBool)
        {
            return;
        }
        audioManagerPool = Singletons.Get<Pool_Comp>("Pool_Shooting");
        audioManagerPool.getList<AudioItem>().setTemplate(audioItem);
        audioManagerPool.transform.parent = transform;
        AudioItem obj = audioManagerPool.takeUnit<AudioItem>();
        obj.GetComponent<AudioItem>().Info(clip, isLoop);
        obj.gameObject.SetActive(true);
        // pitchValue grows by 0.06 per call while it is at most 1.8, then by 0.02 until it reaches
        // 2.6. Starting from 1, the 14th call gives about 1.84, and about 38 more calls reach the
        // cap.
        if (pitchValue<2.6)
        {
            if (pitchValue <= 1.8f)
            {
                 pitchValue += 0.06f;
            }
            else
            {
                pitchValue += 0.02f;
            }
             
        }
    }

    

}
