/*
 * Pooled sound player: Info puts a clip on the AudioSource and starts it, and OnUpdate counts
 * update calls so the unit returns itself to its pool.
 */
using DG.Tweening;
using UnityEngine;
using AndrewBox.Pool;
public class AudioItem : Pooled_BehaviorUnit
{
    public AudioSource audioSource;
    private int time;

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        time++;
        // Integer division means the check first passes when time reaches 300 (299/60 is 4, 300/60
        // is 5). That is 300 update calls, or about five seconds at 60 frames per second.
        if(time/60>=5)
        {
            time = 0;
            restore();
        }
    }


    public override void restore()
    {
        base.restore();
    }

    public void Info(AudioClip clip,bool isLoop = false)
    {
        audioSource.clip = clip;
        audioSource.Play();
        audioSource.loop = isLoop;
    }
}
