/*
 * Runs one pooled jump pillar. On enable it resets its motion state and picks one of three pillar
 * looks at random (25%, 35%, 40%). Move(size) puts the springboard 40 units below a random x and
 * scales it. OnUpdate then raises the springboard to y = 0 and, with the RandomNum chance from
 * JumpConfig, starts side-to-side motion that moveLeftOrRight runs only for the third look.
 * PlayAnim starts a sink that lowers the object for 100 counted frames and then calls restore.
 */
using AndrewBox.Pool;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class JumpObj : Pooled_BehaviorUnit
{
    [Header("物体起始坐标")]
    private Vector3 startPosition = Vector3.zero;
    [Header("距离")]
    private float des = 10;
    [Header("柱子上的金蛋")]
    public GameObject jindan;
    [Header("刚开始赋值坐标的类型")]
    private string vType = "start";
    [Header("板子")]
    public GameObject tiaoBanObj;
    public bool go;
    /// <summary>
    /// Frame counter for the sink started by PlayAnim; it counts only frames where timeScale is 1.
    /// </summary>
    private int time;
    private float speed = 60;
    private float x;
    private bool moveBool;
    private Vector3 startPoint;
    private Vector3 endPoint;
    /// <summary>
    /// Right swing bound; Move recomputes both bounds as ±(2.4 + 1 - size). Example: size 0.8 gives
    /// ±2.6.
    /// </summary>
    private Vector3 startPoint2 = new Vector3(2.4f, 0, 0);
    private Vector3 endPoint2 = new Vector3(-2.4f, 0, 0);
    private Vector3 v3 = Vector3.zero;
    [Header("左右运动的信息")]
    public MoveInfo moveInfo;
    private float radian;
    [Header("步长")]
    public float step;
    [Header("当前关卡ID")]
    private int checkpointId;
    [Header("关卡表数据")]
    private JumpConfig data;
    [Header("随机数")]
    private int num;
    [Header("概率")]
    private int randomNum;
    private Color colorv;
    /// <summary>
    /// 柱子
    /// </summary>
    [Header("柱子")]
    public List<GameObject> objList;
    private int showId;
    [Header("结束")]
    public GameObject end;
    [Header("烟花")]
    public GameObject yanhua;
    [Header("中心在实例出来时复原")]
    public GameObject xin;
    /// <summary>
    /// 初始化（第一次创建时执行一次）
    /// </summary>
    protected override void OnInitFirst()
    {
        
    }

    /// <summary>
    /// 父物体重构时调用（可以执行多次）
    /// </summary>
    protected override void OnInitSecond() { }

    protected override void OnUpdate()
    {
        if (go && Time.timeScale==1)
        {
            time++;
            // The object sinks 0.2 per frame only while its y is at least -1, so from y = 0 it
            // stops just below -1 after about six frames, while the 100-frame count continues.
            if (transform.localPosition.y >= -1)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.2f, transform.localPosition.z);
            } 
            // time counts from 0, so this fires on the 100th counted frame and resets the counter.
            if (time % 100 == 0)
            {
                time = 0;
                go = false;
                restore();
            }
        }
        if (moveBool)
        {
            float sp = speed * Time.deltaTime;
            // MoveTowards never overshoots endPoint; once y reaches 0 the board is snapped exactly
            // onto it.
            tiaoBanObj.transform.localPosition = Vector3.MoveTowards(tiaoBanObj.transform.localPosition, endPoint, sp);
            if (tiaoBanObj.transform.localPosition.y >= 0)
            {
                moveBool = false;
                tiaoBanObj.transform.localPosition = endPoint;
                // Random.Range with ints returns 0 to 99, so RandomNum acts as a percent chance.
                // Example: 30 starts the swing 30% of the time, 0 never starts it, and 100 always
                // does.
                num = Random.Range(0, 100);
                randomNum = data.GetInfo(checkpointId).RandomNum;
                if (num < randomNum)
                {
                    moveInfo.speed = data.GetInfo(checkpointId).ObjMoveSpeed;
                    moveInfo.move = true;
                }
            }  
        }
        moveLeftOrRight();
    }

    private void OnEnable()
    {
        step = 0;
        des = 10;
        time = 0;
        moveBool = false;
        go = false;
        moveInfo.move = false;
        if (moveInfo.obj != null)
        {
            moveInfo.obj.transform.localPosition = startPosition;
        }
        radian = 0;
        // Thresholds 25 and 60 split 0 to 99 into 25%, 35% and 40% for looks 0, 1 and 2; only look
        // 2 swings.
        int num = Random.Range(0, 100);
        if (num < 25)
        {
            objList[0].SetActive(true);
            objList[1].SetActive(false);
            objList[2].SetActive(false);
            showId = 0;
        }
        else if (num < 60)
        {
            objList[0].SetActive(false);
            objList[1].SetActive(true);
            objList[2].SetActive(false);
            showId = 1;
        }
        else
        {
            objList[0].SetActive(false);
            objList[1].SetActive(false);
            objList[2].SetActive(true);
            showId = 2;
        }
        end.SetActive(false);
        yanhua.SetActive(false);
    }

    public void PlayAnim()
    {
        go = true;
    }

    /// <summary>
    /// When jumpBool is set, the board is centred at x = 0 and the end marker is shown. A smaller
    /// size widens the swing range.
    /// </summary>
    public void Move(float size)
    {
        x = Random.Range(-2.4f, 2.4f);
        if (UserData._instance.jumpBool)
        {
            end.SetActive(true);
            x = 0f;
        }
        endPoint = new Vector3(x, 0,0);
        startPoint = new Vector3(x, -40, 0);
        tiaoBanObj.transform.localPosition = startPoint;
        data = ConfigList._instance.JumpConfig;
        startPoint2 = new Vector3(2.4f + (1 - size), 0, 0);
        endPoint2 = new Vector3(-2.4f - (1 - size), 0, 0);
        tiaoBanObj.transform.localScale = new Vector3(size,size,size);
        // The integer overload returns 0 or 1, so the first swing target is either side with equal
        // chance.
        int num = Random.Range(0, 2);
        if (num == 0)
        {
            vType = "end";
            v3 = endPoint2;
        }
        else
        {
            vType = "start";
            v3 = startPoint2;
        }
        moveBool = true;
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void moveLeftOrRight()
    {
        if (moveInfo.obj != null && moveInfo.move && showId==2)
        {
            // des is a length, so it reaches 0 only when the object sits exactly on the target.
            // MoveTowards lands it there exactly, which flips the target to the other bound.
            des = (moveInfo.obj.transform.localPosition - v3).magnitude;
            if (des <= 0)
            {
                if (vType == "start")
                {
                    vType = "end";
                    v3 = endPoint2;
                }
                else
                {
                    vType = "start";
                    v3 = startPoint2;
                }
            }
            // Turns the swing speed in units per second into this frame's maximum move.
            step = moveInfo.speed * Time.deltaTime;
            moveInfo.obj.transform.localPosition = Vector3.MoveTowards(moveInfo.obj.transform.localPosition, v3, step);
        }
    }

    public void ShowJumpType(string str)
    {
    }
}
