/*
 * Drives a computer opponent ball in war mode. Update resets it once per countdown through
 * ReadyGo. On each racing frame, Speed picks a target speed from a set of timers, Lane slides the
 * ball toward a lane, the body moves forward, and CheckProp tests the player's placed props
 * against the ball's position. A prop hit by CheckProp only sets a timer or starts PlayBoom, and
 * Speed and Update turn those timers into slowing, stopping, backing up or hiding AICamera. The
 * first ball past the last road end marks the race as ending and starts the player's end routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kept as one serializable unit so the four indices can be copied to another AIPlayer together.
/// </summary>
[System.Serializable]
public class AIInfo
{
    [Header("AI球的皮肤ID")]
    public int _BallID;
    [Header("AI昵称的下标")]
    public int _IDIndex;
    [Header("AI的段位")]
    public int _LevelIndex;
    [Header("AI头像的下标")]
    public int _TouxiangIndex;
}

//对战模式中的AI对手：开局倒计时时回到起点，比赛中自己向前跑、换道、加速，被玩家的道具打中时做出反应
public class AIPlayer : MonoBehaviour
{
    [Header("球球皮肤组")]
    public List<GameObject> _players;
    [Header("AI的信息，再战时保留")]
    public AIInfo _AIInfo = new AIInfo();
    //昵称、头像、皮肤、段位都读写_AIInfo：再战时接受邀请的AI换到1号位，它的信息跟着过去
    public int AIPlayerID { get => _AIInfo._IDIndex; set => _AIInfo._IDIndex = value; }
    public int AITouxiangID { get => _AIInfo._TouxiangIndex; set => _AIInfo._TouxiangIndex = value; }
    public int AIreallyBallID { get => _AIInfo._BallID; set => _AIInfo._BallID = value; }
    //段位越高越常加速
    public int _dIndex { get => _AIInfo._LevelIndex; set => _AIInfo._LevelIndex = value; }
    [Header("AI的球")]
    public PlayerTrigger AIplayer;
    [Header("AI被泥巴打中时显示的画面")]
    public GameObject AICamera;
    [Header("AI球的材质")]
    public Material ballMaterial;
    [Header("AI邀请或者回复的显示")]
    [HideInInspector]
    public GameObject AI_reply;
    [Header("AI邀请或者回复的内容")]
    [HideInInspector]
    public Text AI_replyText;
    [Header("是否接受再战")]
    public bool isAgain;
    [Header("是否停止")]
    public bool des;
    [Header("是否被玩家的墨水打中")]
    public bool isGetMoshui;
    [Header("复活点")]
    public List<Transform> relivePos;
    [Header("AI的平均速度")]
    public float AISpeed;
    [Header("最初的速度")]
    public float startSpeed = 24;
    [Header("向前移动的实时速度")]
    public float moveSpeed;
    [Header("比赛用时")]
    public float useTimes;

    /// <summary>
    /// Start pose saved in Awake, so that ReadyGo and PlayBoom can return the ball to it.
    /// </summary>
    private Vector3 startV3;
    private float startX;
    private float laneX;
    private bool isReady;
    private bool isDie;
    private bool isSpeedUp;
    private float speedTimer;
    private float laneTimer;
    private float nibaTimer;
    private float qipaoTimer;
    private float backTimer;
    private float moshuiTimer;
    private float cameraTimer;

    private void Awake()
    {
        startV3 = transform.localPosition;
        // The slide child carries the lane offset on x, while the root carries forward progress on
        // z.
        startX = AIplayer._slideControlObj.localPosition.x;
        //AI的球上的PlayerTrigger只处理玩家自己的输入和碰撞，由AI移动时关闭
        AIplayer.enabled = false;
    }

    private void Update()
    {
        // During the countdown the ball never moves. isReady makes ReadyGo run only on the first
        // countdown frame.
        if (UIControl._instance.isStart)
        {
            if (!isReady)
                ReadyGo();
            return;
        }
        // Clearing isReady once the countdown is over lets the next countdown reset the ball
        // again.
        isReady = false;
        // Once isFnish is set here, later frames stop at this guard, so finishing happens only
        // once per race.
        if (des || isDie || !UIControl._instance.isGame || UIControl._instance.gameMode != GameMode.WarMode || AIplayer.isFnish)
            return;

        // Counted only on racing frames. It has already grown before the division below, so the
        // divisor is never zero.
        useTimes += Time.deltaTime;
        Speed();
        Lane();
        // Translate uses the root's local forward, and moveSpeed can be negative while backTimer
        // runs.
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        AIplayer._rotateControlBall.Rotate(new Vector3(1f, 0f, 0f) * moveSpeed * 50f * Time.deltaTime);
        CheckProp();

        //每秒速度，与玩家的MySpeed算法相同
        int num = (int)(transform.localPosition.z / useTimes * 10);
        // num holds tenths of a unit per second, truncated. For example, z 123.4 after 10 s gives
        // num 123, so AISpeed is 12 + 3*0.1 = 12.3. num/10 is integer division.
        AISpeed = num / 10 + num % 10 * 0.1f;

        List<Transform> endList = RoadControl._instance.roadEndPosfList;
        // An empty roadEndPosfList skips the finish check.
        if (endList.Count > 0 && transform.position.z >= endList[endList.Count - 1].position.z)
        {
            AIplayer.isFnish = true;
            //第一个到达终点的球开始终点倒计时，玩家没到也会结算
            if (!UIControl._instance.isEnd)
            {
                UIControl._instance.isEnd = true;
                StartCoroutine(Player._instance.player.LoadEnd());
            }
        }
        // The AICamera countdown only advances on racing frames, because the guards above return
        // first.
        if (cameraTimer > 0)
        {
            cameraTimer -= Time.deltaTime;
            if (cameraTimer <= 0)
                AICamera.SetActive(false);
        }
    }

    //开局倒计时：回到起点，清除上一局的状态
    void ReadyGo()
    {
        isReady = true;
        // Stops a pending PlayBoom, so it cannot teleport or revive the ball after this reset.
        StopAllCoroutines();
        transform.localPosition = startV3;
        AIplayer._slideControlObj.localPosition = new Vector3(startX, 0f, 0f);
        laneX = startX;
        AIplayer.isFnish = false;
        AIplayer.ballBoom.SetActive(false);
        AIplayer.Niba_qiu.SetActive(false);
        AIplayer._qipao.SetActive(false);
        AIplayer._rotateControlBall.gameObject.SetActive(true);
        AICamera.SetActive(false);
        // The skin is read through AIreallyBallID, so after a swap it follows the copied _AIInfo.
        ballMaterial.mainTexture = UserData._instance.ballTexture[AIreallyBallID];
        des = false;
        isDie = false;
        isGetMoshui = false;
        isSpeedUp = false;
        moveSpeed = 0;
        useTimes = 0;
        AISpeed = 0;
        speedTimer = 0;
        laneTimer = 0;
        nibaTimer = 0;
        qipaoTimer = 0;
        backTimer = 0;
        moshuiTimer = 0;
        cameraTimer = 0;
    }

    /// <summary>
    /// The checks are ordered so that later ones overwrite toSpeed: the qipao stop (0) beats niba
    /// (half), which beats the boost (double). backTimer overrides everything and sets the speed
    /// directly instead of easing.
    /// </summary>
    void Speed()
    {
        if (isGetMoshui)
        {
            //被墨水挡住视线，2秒内不加速
            isGetMoshui = false;
            moshuiTimer = 2f;
        }
        // isSpeedUp is re-rolled once per second.
        speedTimer += Time.deltaTime;
        if (speedTimer >= 1f)
        {
            speedTimer = 0;
            // The boost chance is 40% plus 10% per tier, capped at 90%. For example, _dIndex 3
            // gives 70%, and tier 5 or above gives 90%.
            isSpeedUp = Random.Range(0, 100) < Mathf.Min(90, 40 + 10 * _dIndex);
        }
        float toSpeed = startSpeed;
        if (isSpeedUp && moshuiTimer <= 0)
            toSpeed = startSpeed * 2;
        if (moshuiTimer > 0)
            moshuiTimer -= Time.deltaTime;
        if (nibaTimer > 0)
        {
            toSpeed = startSpeed / 2;
            nibaTimer -= Time.deltaTime;
            if (nibaTimer <= 0)
                AIplayer.Niba_qiu.SetActive(false);
        }
        if (qipaoTimer > 0)
        {
            toSpeed = 0;
            qipaoTimer -= Time.deltaTime;
            if (qipaoTimer <= 0)
                AIplayer._qipao.SetActive(false);
        }
        // While pushed back, the ball moves at -2×startSpeed (-48 with the default 24). When the
        // timer ends, moveSpeed eases back up from there.
        if (backTimer > 0)
        {
            backTimer -= Time.deltaTime;
            moveSpeed = -2 * startSpeed;
            return;
        }
        // Eases at 300 units/s². For example, going from 0 to the default 24 takes 0.08 s.
        moveSpeed = Mathf.MoveTowards(moveSpeed, toSpeed, 300f * Time.deltaTime);
    }

    //每隔1.5-3秒随机换到 -4、0、4 三条道中的一条
    void Lane()
    {
        // laneTimer is 0 after ReadyGo, so a lane is picked on the first racing frame.
        laneTimer -= Time.deltaTime;
        if (laneTimer <= 0)
        {
            laneTimer = Random.Range(1.5f, 3f);
            // The integer Random.Range(-1, 2) returns -1, 0 or 1, so the lane is -4, 0 or 4.
            laneX = Random.Range(-1, 2) * 4f;
        }
        Transform slide = AIplayer._slideControlObj;
        // The slide moves 24 units/s, so a 4-unit lane change takes about 0.17 s.
        slide.localPosition = new Vector3(Mathf.MoveTowards(slide.localPosition.x, laneX, 24f * Time.deltaTime), 0f, 0f);
    }

    //玩家放下的道具（UserData.obsList）被AI的球碰到
    void CheckProp()
    {
        Vector3 ball = AIplayer.transform.position;
        foreach (Obstem obs in UserData._instance.obsList)
        {
            // Only active props with _prop equal to _propType.My are tested.
            if (obs == null || obs._prop != _propType.My || !obs.gameObject.activeInHierarchy)
                continue;
            Collider col = obs.GetComponentInChildren<Collider>();
            if (col == null)
                continue;
            Bounds bounds = col.bounds;
            // This is a flat overlap test on x and z only, with 0.5 added to each half-extent.
            // Height is ignored.
            if (Mathf.Abs(ball.x - bounds.center.x) > bounds.extents.x + 0.5f || Mathf.Abs(ball.z - bounds.center.z) > bounds.extents.z + 0.5f)
                continue;
            // Layer and tag are read before restore is called, so the reaction uses what the prop
            // was when it was hit.
            int layer = col.gameObject.layer;
            string tag = col.gameObject.tag;
            obs.restore();
            if (layer == Layer.niba)
            {
                //泥巴：减速1秒，显示AI被打中的画面
                nibaTimer = 1f;
                AIplayer.Niba_qiu.SetActive(true);
                AICamera.SetActive(true);
                cameraTimer = 3f;
            }
            else if (tag == "qipao")
            {
                qipaoTimer = 2f;
                AIplayer._qipao.SetActive(true);
            }
            else if (tag == "dangong" || tag == "playAnima")
            {
                backTimer = 0.5f;
            }
            else if (layer == Layer.yellowBall || layer == Layer.redBall || layer == Layer.greenBall)
            {
                StartCoroutine(PlayBoom());
            }
            // At most one prop is handled per frame. A prop that matches no case is still
            // restored.
            return;
        }
    }

    //撞到玩家的蛋：爆炸，1.5秒后在已经通过的最近复活点复活
    IEnumerator PlayBoom()
    {
        // isDie stops Update's movement, so the ball stays where it blew up during the wait.
        isDie = true;
        AIplayer.ballBoom.SetActive(true);
        AIplayer._rotateControlBall.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        // This is the fallback when no relive point is behind the ball. Its y is offset by -0.85
        // so that adding 0.85 below gives back startV3.y.
        Vector3 nearPos = new Vector3(startX, startV3.y - 0.85f, startV3.z);
        // Takes the last qualifying point in list order. That is the nearest one only when
        // relivePos is sorted by increasing z.
        for (int i = 0; i < relivePos.Count; i++)
        {
            if (relivePos[i] != null && relivePos[i].gameObject.activeInHierarchy && AIplayer.transform.position.z >= relivePos[i].position.z)
            {
                nearPos = relivePos[i].position;
            }
        }
        // The root keeps its start x. The point's x goes to the slide child and becomes the lane
        // target.
        transform.localPosition = new Vector3(startV3.x, nearPos.y + 0.85f, nearPos.z);
        AIplayer._slideControlObj.localPosition = new Vector3(nearPos.x, 0f, 0f);
        laneX = nearPos.x;
        moveSpeed = 0;
        AIplayer.ballBoom.SetActive(false);
        AIplayer._rotateControlBall.gameObject.SetActive(true);
        isDie = false;
    }
}
