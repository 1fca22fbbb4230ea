/*
 * Pooled item spawned by OtherPool. On each update it can fly its sameBall model away and return
 * to the pool once the model is far enough. Ids 2 to 6 return on their own after 120 updates.
 * LateUpdate keeps the item's x equal to a followed transform's x. Initialize resets the counters
 * and flags each time the item is reused.
 */
using UnityEngine;
public class OtherItem : AndrewBox.Pool.Pooled_BehaviorUnit
{
    public int id;
    [Header("保龄球模型")]
    public GameObject sameBall;
    [Header("是否飞走")]
    public bool moveOut;
    [Header("飞走的速度")]
    private float speed = 0.05f;
    [Header("旋转的速度")]
    private float rotateSpeed = 10f;
    private float z;
    private float y;
    private float step;
    private float rotateStep;

    private Vector3 v3Start = new Vector3(0, 0.157f, 0);

    private Vector3 reboundAngle = new Vector3(0, 0.5f, -1);

    [Header("自动释放计时器")]
    private int _timer = 0;


    Transform traObj1;

    protected override void OnInitFirst()
    {

    }
    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {
        MoveOut();
        // The timer counts OnUpdate calls, not seconds, so the lifetime depends on the frame rate.
        if (id >= 2 && id <= 6)
        {
            _timer++;
            if (_timer >= 120)
            {
                _timer = 0;

                restore();
            }
        }
    }
    public override void restore()
    {
        base.restore();
    }


    private void FixedUpdate()
    {
    }

    private void LateUpdate()
    {
        // Only x is copied from the target; y and z stay the item's own.
        if (traObj1 != null)
        {
            transform.localPosition = new Vector3(traObj1.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }
    }


    public void Initialize(int _id, Transform obj2 = null)
    {
        _timer = 0;
        rotateStep = 0;
        z = 0;
        y = 0;
        moveOut = false;
        id = _id;
        // Id 0 puts its model back at the start pose, undoing any earlier fly-away.
        if (id == 0 && sameBall != null)
        {
            sameBall.transform.localRotation = Quaternion.Euler(0f, 190f, 0f);
            sameBall.transform.localPosition = v3Start;
        }
        // A null obj2 keeps whatever target was set before.
        if (obj2 != null)
        {
            traObj1 = obj2;
        }

    }

    private void MoveOut()
    {
        if (moveOut)
        {
            // z and y are running totals added on every frame, so the steps grow. At 50 frames per
            // second z adds 0.2, then 0.4, then 0.6, and so on.
            z += 10 * Time.deltaTime;
            y += 2 * Time.deltaTime;
            sameBall.transform.localPosition = new Vector3(sameBall.transform.localPosition.x,
                sameBall.transform.localPosition.y + y, sameBall.transform.localPosition.z + z);

            // Once the model passes local z 200, the flight stops and the item returns to the
            // pool.
            if (sameBall.transform.localPosition.z >= 200)
            {
                moveOut = false;
                restore();
            }
            // The spin is a fixed 40 degrees per frame, so it depends on the frame rate.
            rotateStep -= 40f;
            sameBall.transform.localRotation = Quaternion.Euler(rotateStep, 190f, 0f);
        }
    }
}
