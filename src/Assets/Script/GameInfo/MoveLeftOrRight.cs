/*
 * Moves an obstacle once the player's ball comes near it along Z, in one of two ways. MoveInfo
 * drives a side-to-side sine swing of this object. OneMove slides its obj toward endV3 at speed
 * units per second. Start records the moved object's starting local position, and each later
 * enable puts the object back there and rearms both motions.
 */
using UnityEngine;

[System.Serializable]
public class MoveInfo
{
    [Header("左右运动的物体")]
    public GameObject obj;
    [Header("是否左右运动")]
    public bool move;
    /// <summary>
    /// Z gap to the ball that starts the swing; 0 starts it at once.
    /// </summary>
    [Header("触发距离")]
    public float distance = 50;
    [Header("左右运动的速度")]
    public float speed = 1;
    /// <summary>
    /// Peak side offset, used as x = sin(radian) * disLeftOrRight.
    /// </summary>
    [Header("左右运动的距离")]
    public float disLeftOrRight = 1.1f;
}
public class MoveLeftOrRight : MonoBehaviour
{
    [Header("左右运动的信息")]
    public MoveInfo moveInfo;
    [Header("单个物体移动到指定坐标")]
    public OneMove OneMove;
    private bool leftOrRightUse = false;
    private bool oneMoveOpen = false;//正方体是否开始运动
    private float radian;
    [Header("物体起始坐标")]
    private Vector3 startPosition = Vector3.zero;
    private int leftOrRightUseFlag = 1;
    private void OnEnable()
    {
        radian = 0;
        leftOrRightUse = false;
        oneMoveOpen = false;
        // A zero start position counts as not yet recorded. So the first enable, which Unity runs
        // before Start, moves nothing.
        if (moveInfo.obj != null && startPosition != Vector3.zero)
        {
            moveInfo.obj.transform.localPosition = startPosition;
        }
        if (this.OneMove.obj != null && startPosition != Vector3.zero)
        {
            this.OneMove.obj.transform.localPosition = startPosition;
        }
    }
    // Use this for initialization
    void Start()
    {
        // moveInfo.obj takes precedence when both objects are set.
        if (moveInfo.obj != null || this.OneMove.obj != null)
            startPosition = moveInfo.obj != null ? moveInfo.obj.transform.localPosition : this.OneMove.obj.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        moveLeftOrRight();
        OneMoveIng();
    }
    void moveLeftOrRight()
    {
        if (moveInfo.obj != null && moveInfo.move == true)
        {
            if (moveInfo.move)
            {
                float Z1 = moveInfo.obj.transform.position.z;
                float Z2 = PlayerControl._instance.Ball.transform.position.z;
                float distance = Z1 - Z2;
                // Once triggered, leftOrRightUse stays true until the next enable, so the swing
                // goes on after the ball has passed.
                if (Mathf.Abs(distance) <= moveInfo.distance || moveInfo.distance == 0)
                {
                    leftOrRightUse = true;
                }
                if (leftOrRightUse == true)
                {
                    // radian grows by speed/100 each frame. A speed of 1 adds 0.01, so one full
                    // swing takes about 628 frames.
                    radian += moveInfo.speed/100;
                    float x = Mathf.Sin(radian) * moveInfo.disLeftOrRight;
                    if (moveInfo.speed <= 0)
                    {
                        // Only the x of this component's own transform changes; y and z stay as
                        // they are.
                        transform.localPosition = new Vector3(startPosition.x - x, transform.localPosition.y, transform.localPosition.z);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(startPosition.x + x, transform.localPosition.y, transform.localPosition.z);
                    }
                }
            }
        }
    }
    void OneMoveIng()
    {
        if (this.OneMove.obj != null)
        {
            if (this.OneMove.oneMoveBool)
            {
                float Z1 = this.transform.position.z;
                float Z2 = PlayerControl._instance.Ball.transform.position.z;
                float distance = Mathf.Abs(Z1 - Z2);
                // Triggers when the ball is within OneMove.distance along Z, on either side.
                if (distance <= this.OneMove.distance)
                {
                    oneMoveOpen = true;
                }
                if (oneMoveOpen == true)
                {

                    float oneMoveSpeed = this.OneMove.speed * Time.deltaTime;
                    // MoveTowards never overshoots, so the exact equality check below is reached
                    // and ends the move.
                    this.OneMove.obj.localPosition = Vector3.MoveTowards(this.OneMove.obj.localPosition, this.OneMove.endV3, oneMoveSpeed);
                    if (this.OneMove.obj.localPosition == this.OneMove.endV3)
                    {
                        oneMoveOpen = false;
                    }
                }
            }
        }
    }
}
