/*
 * Drives the optional motions of one obstacle, each set up in the inspector. These are a sine sway
 * of obj along world x, an up-and-down bounce of obj, two pieces opening apart, a stretch of
 * unilateral.obj and a single move of OneMove.obj to an end point. Start records the starting
 * positions, scales and trigger distances, and OnEnable puts them back and clears every trigger
 * flag, so a re-enabled obstacle starts over. Update runs the motions only while Time.timeScale is
 * exactly 1. The bounce, the opening, the one-shot stretch and the single move wait until the
 * player's ball comes within a set z distance of this obstacle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 要缩进的结构体
/// </summary>
[System.Serializable]
public class Unilateral
{
    [Header("如果要往右边单边缩进的时候要把Rotation的Y改成180")]
    [Header("如果要往下边单边缩进的时候要把Rotation的X改成180")]
    [Header("要单边缩进的物体")]
    public Transform obj;
    [Header("是否要水平缩进")]
    public bool HorizontalBool;
    [Header("是否要竖直缩进")]
    public bool VerticalBool;
    [Header("是否单边不循环伸长")]
    public bool notLoopBool;
    /// <summary>
    /// In looping mode the sine is taken in absolute value, so the sign of speed has no effect; in
    /// one-shot mode a negative value shrinks the scale instead of growing it.
    /// </summary>
    [Header("速度，单边不循环的时候有正负数之分")]
    public float speed = 1;
    /// <summary>
    /// Largest change to the base scale: the looping stretch ranges from base to base + distance.
    /// </summary>
    [Header("移动距离，确保是正数")]
    public float distance = 1;
    /// <summary>
    /// Compared with the z gap between the object and the player's ball; only the one-shot stretch
    /// uses it.
    /// </summary>
    [Header("触发距离")]
    public float triggerDistance = 20;
}

/// <summary>
/// 单个移动结构体
/// </summary>
[System.Serializable]
public class OneMove
{
    [Header("单个移动的物体")]
    public Transform obj;
    [Header("是否移动")]
    public bool oneMoveBool;
    [Header("触发的距离")]
    public float distance = 30;
    [Header("速度")]
    public float speed = 1;
    /// <summary>
    /// Target in the object's local space; the move stops once localPosition equals it.
    /// </summary>
    [Header("终点的坐标")]
    public Vector3 endV3 = Vector3.zero;
}

[System.Serializable]
public class UnilateralOne  //单边
{
   
}

public class Obstacles : MonoBehaviour
{
    public static Obstacles _Instance;

    [Header("要移动的物体")]
    public GameObject obj;
    [Header("是否左右移动")]
    public bool moveLeftOrRight;
    [Header("是否上下移动")]
    public bool moveUpOrDown;
    /// <summary>
    /// Latches true once the bounce is triggered and is cleared only in OnEnable.
    /// </summary>
    private bool UpOrDownUse;
    private float UpOrDown_Y;

    /// <summary>
    /// Shared by the sway frequency, the bounce rate and the opening step.
    /// </summary>
    [Header("移动的速度(都是用同一个速度)")]
    public int speed = 3;
    [Header("左右移动的距离")]
    public float disLeftOrRight = 1.1f;
    [Header("上下移动的距离")]
    public float disUpOrDown = 1.1f;
    /// <summary>
    /// Start-time local position of obj, which is also the centre of the bounce range.
    /// </summary>
    [Header("保存移动物体的坐标数据")]
    private Vector3 objV3 = Vector3.zero;
    /// <summary>
    /// Bounce direction, +1 or -1, multiplied with speed in Translate.
    /// </summary>
    private int UpOrDownUseFlag=1;


    [Header("是否往两边缩")]
    public bool moveOpen;
    /// <summary>
    /// Latched trigger for the opening motion, cleared in OnEnable.
    /// </summary>
    private bool _moveOpen;
    [Header("往两边移动的物体")]
    public List<Transform> openObjList;

    [Header("要单边缩进的参数")]
    public Unilateral unilateral;
    [Header("保存单边缩进物体的tran")]
    private Vector3 unilateralV3;
    [Header("触发单边缩进")]
    private bool unilateralBool;
    /// <summary>
    /// Set once the one-shot stretch reaches its end; the stretch then stays stopped until
    /// OnEnable.
    /// </summary>
    private bool unilateralBool2;

    private float move_d;


    [Header("单个移动到指定位置的参数")]
    public OneMove OneMove;
    [Header("保存开始的位置")]
    private Vector3 oneMoveV3;
    //触发Move
    [Header("触发Move")]
    private bool oneMoveOpen;

    [Header("触发的距离")]
    public float distance = 20;
    public int _increaseNum4 = 30;
    /// <summary>
    /// Running total added to the base x scale by the one-shot stretch.
    /// </summary>
    private float unilateral_d2;


    /// <summary>
    /// Start-time local positions of the two opening pieces.
    /// </summary>
    Vector3 open0 = Vector3.zero;
    Vector3 open1 = Vector3.zero;
    private int TriggerDistance;
    /// <summary>
    /// Trigger distances saved in Start and copied back in OnEnable.
    /// </summary>
    float distance2;
    float distance3;
    float distance4;
    /// <summary>
    /// World x and y of obj at Start; the sway is centred on X.
    /// </summary>
    float X;
    float Y;
    void Awake()
    {
        _Instance = this;
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, when these saved values are still zero,
        // so the checks skip restoring then; a saved value of exactly zero is likewise never
        // restored.
        if (distance2 != 0)
        {
            distance = distance2;
        }
        if (distance3 != 0)
        {
            unilateral.triggerDistance = distance3;
        }
        if (distance4 != 0)
        {
            OneMove.distance = distance4;
        }
        this.gameObject.SetActive(true);
        unilateral_d2 = 0;
        unilateralBool2 = false;
        unilateralBool = false;
        move_d = 0;
        _moveOpen = false;
        oneMoveOpen = false;
        UpOrDownUse = false;
        UpOrDown_Y = 0;
        if (obj != null && objV3 != Vector3.zero)
        {
            obj.transform.localPosition = objV3;
        }
        // Restoring assumes openObjList holds at least two entries whenever it is not empty.
        if (openObjList.Count != 0 && open0 != Vector3.zero)
        {
            openObjList[0].localPosition = open0;
            openObjList[1].localPosition = open1;
        }
        if (unilateral.obj != null && unilateralV3 != Vector3.zero)
        {
            unilateral.obj.localScale = unilateralV3;
        }
        if (OneMove.obj != null && oneMoveV3 != Vector3.zero)
        {
            OneMove.obj.localPosition = oneMoveV3;
        }
    }

    void Start()
    {
        // Captured once, after the first OnEnable, so that later enables can reset any runtime
        // changes.
        distance2 = distance;
        distance3 = unilateral.triggerDistance;
        distance4 = OneMove.distance;
        _increaseNum4 = 0;
        if (obj != null)
        {
            objV3 = obj.transform.localPosition;
            X = obj.transform.position.x;
            Y = obj.transform.position.y;
        }
        if (openObjList.Count != 0)
        {
            open0 = openObjList[0].localPosition;
            open1 = openObjList[1].localPosition;
        }
        if (unilateral.obj != null)
        {
            unilateralV3 = unilateral.obj.localScale;
        }
        if (OneMove.obj != null)
        {
            oneMoveV3 = OneMove.obj.localPosition;
        }

    }

    void Update()
    {

        // Motion is frozen at any other time scale, whether slowed or paused.
        if (Time.timeScale == 1)
        {
            if (obj != null)
            {
                float t1 = obj.transform.position.x;
                float t2 = obj.transform.position.y;
                float t3 = obj.transform.position.z;
                if (moveLeftOrRight)
                {
                    // Example: disLeftOrRight 1.1 and speed 3 swing x between X - 1.1 and X + 1.1
                    // with a period of 2π/3, about 2.1 seconds; y and z keep their current values.
                    t1 = disLeftOrRight * Mathf.Sin(Time.time * speed);
                    obj.transform.position = new Vector3(t1 + X, t2, t3);
                }
                if (moveUpOrDown)
                {
                    float selfZ = this.transform.position.z;     //自己的位置
                    float z = 0;
                    // Without a player the z used is 0.
                    if (PlayerControl._instance != null)
                    {
                        z = PlayerControl._instance.Ball.transform.position.z;    //玩家的位置
                    }
                    float a = selfZ - z;
                    // A distance of 0 starts the bounce at once; the trigger is not cleared here,
                    // so the bounce continues after the ball has passed.
                    if (Mathf.Abs(a) <= distance || distance == 0)
                    {
                        //开始上下移动
                        UpOrDownUse = true;
                    }
                    if (UpOrDownUse)
                    {
                        // Example: objV3.y 0, disUpOrDown 1.1 and speed 3 move obj 3 units a
                        // second, turning once it passes 1.1 or -1.1.
                        float max = objV3.y + disUpOrDown;
                        float min = objV3.y - disUpOrDown;
                        if (speed>=0)
                        {
                            if (obj.transform.localPosition.y > max)
                            {
                                UpOrDownUseFlag = -1;
                            }
                            if (obj.transform.localPosition.y < min)
                            {
                                UpOrDownUseFlag = 1;
                            }
                        }
                        else
                        {
                            // With a negative speed the flag signs swap, so flag times speed still
                            // points back into the range.
                            if (obj.transform.localPosition.y > max)
                            {
                                UpOrDownUseFlag = 1;
                            }
                            if (obj.transform.localPosition.y < min)
                            {
                                UpOrDownUseFlag = -1;
                            }
                        }
                        // Translate moves in obj's own space by default, so the bounce follows
                        // obj's local up axis.
                        obj.transform.Translate(new Vector3(0, UpOrDownUseFlag, 0) * Time.deltaTime * speed);
                    }
                }
            }

            if (moveOpen)
            {
                //双边缩进
                if (Mathf.Abs(this.transform.position.z - PlayerControl._instance.Ball.transform.position.z) <= distance)
                {
                    _moveOpen = true;
                }
                // Both pieces move at speed units a second toward the fixed local targets (3, 0.3,
                // 0) and (-3, 0.3, 0); MoveTowards does not overshoot, so they come to rest there.
                if (openObjList.Count != 0 && _moveOpen)
                {
                    Vector3 tem0 = openObjList[0].localPosition;
                    Vector3 tem1 = openObjList[1].localPosition;
                    Vector3 op = new Vector3(3f, 0.3f, 0);
                    Vector3 op1 = new Vector3(-3f, 0.3f, 0);
                    float step = speed * Time.deltaTime;
                    openObjList[0].localPosition = Vector3.MoveTowards(tem0, op, step);
                    openObjList[1].localPosition = Vector3.MoveTowards(tem1, op1, step);
                }
            }
            // These two run on every unpaused frame after the motions above, and each checks that
            // its own object is set.
            UnilateralIng();
            OneMoveIng();
        }
    }

    void UnilateralIng()
    {
        //单边缩进
        if (unilateral.obj != null)
        {
            float _x = unilateral.obj.localScale.x;
            float _y = unilateral.obj.localScale.y;
            float _z = unilateral.obj.localScale.z;
            float z = unilateral.obj.position.z;    //位置
            // Looping stretch: d runs from 0 to distance and back twice per sine period. Example:
            // distance 1, speed 1 and base x 1 give an x scale that rises to 2 and falls back to 1
            // every π seconds.
            float d = Mathf.Abs(unilateral.distance * Mathf.Sin(Time.time * unilateral.speed));
            if (unilateral.HorizontalBool)
            {
                unilateral.obj.localScale = new Vector3(unilateralV3.x + d, _y, _z);
            }
            if (unilateral.VerticalBool)
            {
                unilateral.obj.localScale = new Vector3(_x, unilateralV3.y + d, _z);
            }
            // One-shot mode writes the x scale after the looping write, so on frames where it runs
            // its value is the one kept.
            if (unilateral.notLoopBool)
            {
                if (!unilateralBool2)
                {
                    float ba = PlayerControl._instance.Ball.transform.position.z;    //玩家的位置
                    float p = Mathf.Abs(z - ba);
                    if (p <= unilateral.triggerDistance)
                    {
                        unilateralBool = true;
                    }
                    if (unilateralBool)
                    {
                        // For small angles sin(deltaTime * speed) is close to deltaTime * speed,
                        // so growth is about distance * |speed| per second. Example: distance 1
                        // and speed 1 at 0.02 s frames add about 0.02 per frame.
                        unilateral_d2 += Mathf.Abs(unilateral.distance * Mathf.Sin(Time.deltaTime * unilateral.speed));

                        if (unilateral.speed >= 0)
                        {
                            unilateral.obj.localScale = new Vector3(unilateralV3.x + unilateral_d2, _y, _z);
                            // Finishes 0.2 short of base + distance; the flags then keep this
                            // branch off until OnEnable.
                            if (unilateral.obj.localScale.x >= (unilateralV3.x + unilateral.distance) - 0.2f)
                            {
                                unilateralBool2 = true;
                                unilateralBool = false;
                                // The second assignment overwrites the first, leaving the collider
                                // centre at (-0.5, 0.5, 0).
                                if (this.gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0f);
                                }
                            }
                        }
                        else
                        {
                            unilateral.obj.localScale = new Vector3(unilateralV3.x - unilateral_d2, _y, _z);
                            // Mirror of the positive case: the scale shrinks until it is within
                            // 0.2 of base - distance.
                            if (unilateral.obj.localScale.x <= (unilateralV3.x - unilateral.distance) + 0.2f)
                            {
                                unilateralBool2 = true;
                                unilateralBool = false;
                                if (this.gameObject.GetComponent<BoxCollider>() != null)
                                {
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
                                    this.gameObject.GetComponent<BoxCollider>().center = new Vector3(-0.5f, 0.5f, 0f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 单个物体移动到终点
    /// </summary>
    void OneMoveIng()
    {
        if (OneMove.obj != null)
        {
            if (OneMove.oneMoveBool)
            {
                float _x = OneMove.obj.localScale.x;
                float _y = OneMove.obj.localScale.y;
                float _z = OneMove.obj.localScale.z;
                float selfZ = this.transform.position.z;     //自己的位置
                float z = PlayerControl._instance.Ball.transform.position.z;    //玩家的位置
                float a = Mathf.Abs(selfZ - z);
                // The trigger is rechecked on every frame, so while the ball stays in range the
                // flag is set again even after the end is reached; MoveTowards then leaves the
                // position unchanged.
                if (a <= OneMove.distance)
                {
                    oneMoveOpen = true;
                }
                if (oneMoveOpen)
                {
                    float step = OneMove.speed * Time.deltaTime;
                    OneMove.obj.localPosition = Vector3.MoveTowards(OneMove.obj.localPosition, OneMove.endV3, step);
                    // MoveTowards lands exactly on endV3 on its last step, so this equality check
                    // does end the move.
                    if (OneMove.obj.localPosition == OneMove.endV3)
                    {
                        oneMoveOpen = false;
                    }
                }
            }
        }
    }
}
