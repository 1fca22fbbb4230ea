/*
 * Moves moveObs back and forth along local z between its position on enable and dis units further,
 * spinning rotateObs one way going out and the other way coming back.
 */
using UnityEngine;

public class SpinesobsControl : MonoBehaviour
{
    [Header("移动障碍物子物体")]
    public Transform moveObs;

    [Header("旋转障碍物子物体")]
    public Transform rotateObs;

    [Header("移动距离")]
    public float dis = 10;

    [Header("速度")]
    public float speed = 3;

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
        dis = this.gameObject.GetComponent<Obstem>().moveDistance;
        dis = 10;
        speed = this.gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 3;
        startPos = moveObs.transform.localPosition;
        // With dis 10 and speed 3, each leg takes about 3.3 s.
        endPos = new Vector3(startPos.x, startPos.y, startPos.z + dis);
    }

    void Update()
    {
        //到达终点则往回走
        if (moveObs.transform.localPosition.z >= endPos.z)
        {
            toEnd = false;
            toStart = true;
        }
        //到达起点则往终点移动
        if (moveObs.transform.localPosition.z <= startPos.z)
        {
            toEnd = true;
            toStart = false;
        }
        if (toEnd)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);
            // Rotate turns by speed degrees per frame, not scaled by deltaTime, so the spin rate
            // follows the frame rate.
            rotateObs.Rotate(-Vector3.left * speed);
        }
        if (toStart)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * speed);
            rotateObs.Rotate(Vector3.left * speed);
        }
    }

    void OnDisable()
    {
        moveObs.transform.localPosition = startPos;
    }
}
