/*
 * A pooled effect unit that returns itself to its pool once 2 seconds of scaled time have passed.
 * restore also resets the timer, so an early manual return starts the next use from zero.
 */
using UnityEngine;
using AndrewBox.Pool;

public class Effecttem : Pooled_BehaviorUnit
{
    private float t;

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        // Time.deltaTime is zero while timeScale is 0, so paused time does not count toward the 2
        // seconds.
        t += Time.deltaTime;
        if (t >= 2.0f)
        {
            restore();
            t = 0;
        }
    }


    public override void restore()
    {
        t = 0;
        base.restore();
    }

    public void Info()
    {

    }
}
