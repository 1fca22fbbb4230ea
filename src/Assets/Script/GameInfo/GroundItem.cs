/*
 * Pooled ground piece that GroundPool spawns and returns. Its hooks and Info are empty, and
 * restore simply defers to the base unit.
 */
using UnityEngine;
public class GroundItem : AndrewBox.Pool.Pooled_BehaviorUnit
{
    protected override void OnInitFirst()
    {

    }
    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {

    }
    // Use this for initialization
    private void OnEnable()
    {
    }
    public override void restore()
    {
        base.restore();
    }

    public void Info(GameObject obj)
    {

    }
}
