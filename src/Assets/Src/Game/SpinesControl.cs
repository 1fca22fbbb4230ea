/*
 * Drives a spike trap. moveObs waits timer seconds at each end, then rises by dis at speed or
 * sinks back at downSpeed. toEnd and toStart hold the direction and isMove whether it is
 * travelling. Obj is switched on as each move starts and off once _time, counted only while toEnd
 * is set and Obj is active, passes 0.5 s. Update does nothing unless UIControl reports a game in
 * progress.
 */
using UnityEngine;

public class SpinesControl : MonoBehaviour
{
    [Header("锥形尖刺闪现的子物体")]
    public GameObject Obj;

    [Header("锥形尖刺闪现一下计时器")]
    public float _time;

    [Header("移动障碍物子物体")]
    public Transform moveObs;

    [Header("移动距离")]
    public float dis = 1.5f;

    [Header("移动的时间间隔")]
    public float timer = 5;
    [Header("移动间隔计时器")]
    private float moveTimer;

    [Header("速度")]
    public float speed = 30;

    [Header("向下移动速度")]
    public float downSpeed = 3;

    [Header("是否正在移动")]
    private bool isMove;

    [Header("移动终点")]
    private Vector3 endPos;

    [Header("移动起点")]
    public Vector3 startPos;


    [Header("指向终点")]
    public bool toEnd;

    [Header("指向起点")]
    public bool toStart;

    void OnEnable()
    {
        Obj.SetActive(false);
        moveTimer = 0;
        isMove = false;
        downSpeed = this.gameObject.GetComponent<Obstem>().moveDownSpeed;
        downSpeed = 3;
        dis = this.gameObject.GetComponent<Obstem>().moveDistance;
        dis = 1.5f;
        speed = this.gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 30;
        timer = this.gameObject.GetComponent<Obstem>().Timer;
        timer = 5;
        startPos = moveObs.transform.localPosition;
        // With the values set above, the spike rises 1.5 units in 0.05 s at speed 30 and sinks
        // back in 0.5 s at speed 3.
        endPos = new Vector3(startPos.x, startPos.y + dis, startPos.z);
    }

    void Update()
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        //关闭锥形尖刺的子物体
        if (toEnd && Obj.activeInHierarchy)
        {
            if (_time >= 0.5f)
            {
                Obj.SetActive(false);
                _time = 0;
            }
            else
            {
                _time += Time.deltaTime;
            }

        }
        if (!toStart)
        {
            // Reaching the top snaps to endPos, flips direction and stops, so the next move waits
            // for the timer.
            if (moveObs.transform.localPosition.y >= endPos.y)
            {
                moveObs.transform.localPosition = endPos;
                toEnd = false;
                toStart = true;
                isMove = false;
            }
        }
        if (!toEnd)
        {
            // With both flags clear at start the piece sits at startPos, so this check picks the
            // upward direction first.
            if (moveObs.transform.localPosition.y <= startPos.y)
            {
                moveObs.transform.localPosition = startPos;
                toEnd = true;
                toStart = false;
                isMove = false;
            }
        }
        if (!isMove)
        {
            moveTimer += Time.deltaTime;
            // Every arrival clears isMove, so a pause of timer seconds (5 with the values above)
            // comes before each rise and each fall.
            if (moveTimer >= timer)
            {
                moveTimer = 0;
                isMove = true;
                Obj.SetActive(true);
            }
        }
        if (toEnd && isMove)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);
        }
        if (toStart && isMove)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * downSpeed);
        }

    }

    void OnDisable()
    {
        // Resetting here matters because OnEnable reads startPos from the current position;
        // otherwise a reused trap would treat wherever it stopped as its start.
        moveObs.transform.localPosition = startPos;
        Obj.SetActive(false);
    }
}
