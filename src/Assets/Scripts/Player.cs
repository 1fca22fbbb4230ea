/*
 * Runs the player ball. StartPlayerGame resets every run flag, timer and position on this root and
 * on its PlayerTrigger child. Update then moves the root each frame. Update first tracks elapsed
 * time and average speed. Only while des is false does it apply hit effects, shield time, revive
 * points and a chain of speed states (tap boost, boost belt, mud, slingshot), all of which write
 * moveSpeed before it becomes the frame's step. Movement then comes from whichever mode is active:
 * big-jump arcs, UFO flight, springboard approach, ball bounce or plain forward travel. The static
 * _instance set in Awake is the shared access point, and flags such as isDaJumpUp, isCollidBall
 * and isDangong are only ever cleared in this class.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
using UnityEngine.UI;
using DG.Tweening;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last Player to wake is the one every caller reaches.
    /// </summary>
    public static Player _instance;
    [Header("球球皮肤组")]
    public List<GameObject> _players;

    [Header("玩家的ID")]
    public string PlayerID = string.Empty;
    [Header("输入球的类型")]
    public int ballType = Layer.yellowBall;
    [Header("是否正在游戏中")]
    public bool isPlay = true;
    [Header("向前移动的实时速度")]
    public float moveSpeed = 24;
    /// <summary>
    /// Starts true, so Update skips all movement until StartPlayerGame sets it false.
    /// </summary>
    [Header("是否已经死亡")]
    public bool des = true;
    [Header("开始生成下一段道路时球与终点的距离")]
    public float distance = 100;
    [Header("终点结算此次得分综合")]
    public int myScore;

    [Header("结算显示得分")]
    public int lastScore;

    [Header("关卡模式是否选择了飞碟道具")]
    public bool isChooseFeidie;
    [Header("关卡模式是否选择了护罩道具")]
    public bool isChooseHuzhao;

    [Header("玩家邀请或者回复的显示")]
    [HideInInspector]
    public GameObject My_reply;
    [Header("玩家的邀请或者回复内容")]
    [HideInInspector]
    public Text My_replyText;
    [Header("玩家当前关卡获得金币的数量")]
    public double GetCoinNum;

    [Header("玩家的头像下标")]
    public int TouxiangID;
    [Header("玩家球的材质")]
    public Material ballMaterial;

    [Header("玩家是否到达终点并停止计时")]
    public bool isMyEnd;

    [Header("玩家自己到达终点锁消耗的时间")]
    public float myUseTimes;
    [Header("玩家自己的速度")]
    public float MySpeed;

    [Header("是否使用了大招")]
    public bool isUse;
    [Header("大招飞跃时间计时器")]
    public float bigTimer;

    [Header("是否接受到AI发射的气泡")]
    public bool isGetQipao;
    [Header("接收到AI气泡攻击时停止前进计时器")]
    public float stopTimer;

    [Header("是否接受到AI球发射的墨水")]
    public bool isGetMoshui;
    [Header("接受墨水攻击的表现动画")]
    public Animation _MoshuiAnima;
    [Header("墨水攻击警告动画")]
    public Animation _JinggaoAnima;
    [Header("是否碰到了弹弓")]
    public bool isDangong;
    [Header("触发弹弓后退计时器")]
    public float backTimer;

    public bool isPlayAudio;

    [Header("对战模式下击中靶心彩带特效")]
    public GameObject caidaiEffect;
    [Header("关卡模式下击中靶心彩带特效")]
    public GameObject caidaiEffect1;

    [Header("前进距离显示")]
    public Text RangeText;

    [Header("不在飞碟上时加速线")]
    public GameObject jiasu_Xian;
    [Header("飞碟加速线")]
    public GameObject FeidieJiasu_Xian;

    /// <summary>
    /// The shield shows while this is at or below 5. Update adds deltaTime each frame, so a value
    /// of 0 gives 5 seconds of shield.
    /// </summary>
    [Header("无敌时间计时器")]
    public float _timer;
    //记录原速度
    [Header("保存最初的速度")]
    public float startSpeed;
    /// <summary>
    /// Distance for this frame, moveSpeed times deltaTime, recomputed in Update after every speed
    /// rule has run.
    /// </summary>
    [Header("步长")]
    float step;
    [Header("球")]
    public PlayerTrigger player;
    [Header("无敌护罩")]
    public GameObject zhaozi;

    [Header("倒计时")]
    public GameObject daojishi;
    [Header("存储开始的位置")]
    public Vector3 startV3;

    [Header("通过的最远目标点(可在距离已通过的最近距离点位置复活)")]
    public List<Transform> relivePos;
    [Header("记录已通过的最近复活点")]
    public Vector3 nearPos;

    /// <summary>
    /// Resets everything for a new run and must run before play, because Update only moves the ball
    /// once des is false. It also consumes one chosen UFO or shield item from the saved counts.
    /// </summary>
    public void StartPlayerGame()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            // curTank is 1-based. With curTank 2, only _players[1] stays active, and any value
            // outside the list hides every skin.
            if (i == (AppData.Instance.curTank -1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        UIControl._instance.starsAnima.gameObject.SetActive(false);
        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
        //--------玩家游戏道具-------------
        if (isChooseFeidie)
        {
            UserData._instance.FeidieNum -= 1;
            GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
        }
        if (isChooseHuzhao)
        {
            UserData._instance.HuzhaoNum -= 1;
            GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
        }
        //-------------开始游戏后将本次关卡所获得的金币数量归零------------------
        GetCoinNum = 0;
        //------------------开始游戏后将球上的道具与球的状态全都清除，以作下一次游戏的保存----------------
        player._prop = PropType.NO;
        isGetQipao = false;
        stopTimer = 0;
        isGetMoshui = false;
        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);
        isDangong = false;
        backTimer = 0;
        //------------开始游戏后将球上是否使用飞碟道具等于道具拥有状态----------
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            // In checkpoint mode a chosen UFO starts the run in flight, because the isUse branch
            // in Update runs from the first frame.
            if (isChooseFeidie)
                isUse = true;
            else
                isUse = false;
        }
        else
            isUse = false;
        bigTimer = 0;
        //------------跳版计时器----------------
        tTimer = 0;
        //------------开始游戏将球的尾巴倒霉套装与气泡消除-------------
        player.Niba_qiu.SetActive(false);
        player._qipao.SetActive(false);
        player.Feidie.gameObject.SetActive(false);
        //--------------将球上的蛋清零-----------------
        player.EggNum = 0;
        player.dianchiNum = 0;
        //--------------开始游戏回归到起点----------
        transform.localPosition = new Vector3(0, 0, 0);
        player._slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
        player.transform.localPosition = new Vector3(0, 0, 0);
        player.aliveDownSpeed = 0;
        player.deathDownSpeed = 0;
        player.deathDown = false;
        player.aliveDown = false;
        player.jump = false;
        player.down = false;
        player.isPlaying = false;
        player.isEndPos = false;
        player.isEndShow = false;
        player.isTiaobanDown = false;
        player.isTiaobanJump = false;
        player.rotateSpeed = 20f;
        player.obsV = new Vector3(0, 0, 0);
        player.praiseDis = 0;
        player.isInPraise = false;
        player.isPassInTeach = false;
        player.isFnish = false;
        player.isOpenNext = false;
        player.isOff = false;
        player.isInTiaoban = false;
        player.isInEndpos = false;
        player.isLeftTeach = false;
        player.isRightTeach = false;
        player.isPushTeach = false;
        player.isTrrigerTeach = false;
        player.isJiasudaiTeach = false;
        player.isFnishJiasudai = false;
        player.tiaobanSpeed = player.shezhiTiaobanSpeed;
        player.slideLeft = false;
        player.slideRight = false;
        player.isStop = false;
        player.sTimer = 0;
        player.jumpSpeed = player.ShezhiJumpSpeed;
        player.slideSpeed = player.ShezhiSlideSpeed;
        player._time = 0;
        player.reliveTimes = 0;
        player._rotateControlBall.gameObject.SetActive(true);
        player.jiasuEffect.SetActive(false);
        player.tailObj.SetActive(true);
        player.ballBoom.SetActive(false);
        player.End.SetActive(false);
        // Reactivates the ball, which may have been hidden by a death explosion.
        player.gameObject.SetActive(true);
        //-----------------激活人物--------------
        des = false;
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            if (isChooseHuzhao)
            {
                // With _timer at -1000, the <= 5 check keeps the shield on for about 1005 seconds
                // of play. isChooseHuzhao is cleared so the next run does not get it again without
                // reselecting.
                _timer = -1000f;
                isChooseHuzhao = false;
            }
            else
                _timer = 0f;
        }
        else
            _timer = 0f;
        _timer1 = 0f;
        _timer2 = 0f;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        // Restores the speed captured in Start, undoing any boost or slowdown left from the last
        // run.
        moveSpeed = startSpeed;
        // isClickOnce true makes Update ramp straight into the 2x boost when the run begins.
        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        AudioManager._instance.PlayAudioEffect("jiasu", false);
    }

    [Header("是否已经加速")]
    public bool isSpeedUp;
    [Header("是否踩到泥巴而减速")]
    public bool isSpeedDown;
    [Header("是否已经减速")]
    public bool isSpeedDownOver;
    [Header("加速时长计时器")]
    public float _timer1;
    [Header("减速时长计时器")]
    public float _timer2;
    [Header("是否加速")]
    public bool isClickOnce;
    /// <summary>
    /// Marks a boost-belt speed-up (3x), as opposed to the ordinary 2x boost.
    /// </summary>
    [Header("是否通过加速带加速<普通加速为2倍，加速带为3倍>")]
    public bool isJiasudaiSpeedUp;

    [Header("是否往上大跳")]
    public bool isDaJumpUp;
    [Header("是否向上大跳之后开始下落")]
    public bool isDown0;
    [Header("是否往下大跳")]
    public bool isDaJumpDown;
    [Header("是否向下大跳之后开始下落")]
    public bool isDown1;
    //大跳速度
    [Header("大跳速度")]
    public float DaJumpSpeed = 0.72f;
    //大跳步长
    [Header("大跳步长")]
    public float DaJumpStep = 0.02f;
    //大跳之间高度差
    [Header("大跳之间高度差")]
    public float differ = 5f;
    //保存每次大跳之后的位置
    [Header("保存每次大跳之后的位置")]
    public Vector3 jumpV3;

    [Header("是否碰撞到篮球或足球，碰到要反弹一下")]
    public bool isCollidBall;
    [Header("碰撞反弹计时器")]
    public float cTimer;
    [Header("跳板跳跃计时")]
    public float tTimer;
    public Vector3 currentV3;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Re-selects the active skin whenever the object is enabled, matching the selection in Start
    /// and StartPlayerGame.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == (AppData.Instance.curTank - 1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }

    void Start()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == (AppData.Instance.curTank - 1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        //---------------------初始化玩家获得金币数量------------------
        GetCoinNum = 0;

        //---------------------初始化玩家的ID--------------
        //这里是第几次退出游戏
        int g = GameData._instance.GetInt("GameTimes", 0);
        // A saved GameTimes of 0 is treated as the first launch. A new ID is created and GameTimes
        // is raised so later launches only read the stored ID.
        if (g == 0)
        {
            PlayerID = GameData._instance.GetString("PlayerID", string.Empty); //用于保存玩家UID
            // "N" formats the GUID as 32 hex digits without hyphens. The first 6 are uppercased,
            // giving an ID like "User_" followed by six characters.
            string guidStr = System.Guid.NewGuid().ToString("N").Substring(0, 6);  // 去除‘-’   
            guidStr = guidStr.ToUpper();
            PlayerID = "User_" + guidStr;
            GameData._instance.SetString("PlayerID", PlayerID);
            g += 1;
            GameData._instance.SetInt("GameTimes", g);
        }
        else
        {
            PlayerID = GameData._instance.GetString("PlayerID", string.Empty);
        }

        TouxiangID = GameData._instance.GetInt("TouxiangID", 0);

        isChooseFeidie = false;
        isChooseHuzhao = false;

        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);

        //玩家达到终点数据初始化
        isMyEnd = false;
        myUseTimes = 0;
        MySpeed = 0;
        isUse = false;
        //发射通道状态数据初始化
        UIControl._instance.starsAnima.gameObject.SetActive(false);
        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);

        isDangong = false;
        backTimer = 0;

        isGetMoshui = false;
        isGetQipao = false;
        stopTimer = 0;
        bigTimer = 0;
        isPlay = true;
        RangeText.text  = "0";

        //移动速度数据初始化
        startSpeed = moveSpeed;

        //记录位置
        startV3 = player.transform.localPosition;
        // jumpV3 is the height reference for big jumps. Each landing rewrites it, so heights add
        // up across jumps.
        jumpV3 = this.transform.localPosition;
        nearPos = startV3;
        daojishi.SetActive(false);

        //护罩数据初始化
        zhaozi.SetActive(false);

        //速度反馈线数据初始化
        jiasu_Xian.SetActive(false);
        FeidieJiasu_Xian.SetActive(false);

        //--------------特效数据初始化--------------
        caidaiEffect.SetActive(false);
        caidaiEffect1.SetActive(false);
        //------------加速数据初始化-------------------

        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;

    }

    /// <summary>
    /// Shows the warning animation first. When it ends, an active shield (_timer &lt;= 5) absorbs
    /// the ink: the shield-break sound plays and _timer goes to 6, which ends the shield. Without a
    /// shield, the ink animation plays and hides itself when done.
    /// </summary>
    public void LoadMoshui()
    {
        _JinggaoAnima.gameObject.SetActive(true);
        _JinggaoAnima.Play("jinggao");
        StartCoroutine(UserData._instance.AnimListener(_JinggaoAnima, "jinggao", delegate
        {
            _JinggaoAnima.gameObject.SetActive(false);
            if(_timer <= 5)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi", false);
                _timer = 6f;
                return;
            }
            _MoshuiAnima.gameObject.SetActive(true);
            _MoshuiAnima.Play("moshui");
            StartCoroutine(UserData._instance.AnimListener(_MoshuiAnima, "moshui", delegate
            {
                _MoshuiAnima.gameObject.SetActive(false);
            }));
            
        }));
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing at all happens outside a running game, including the timer and speed readout.
        if (!UIControl._instance.isGame)
            return;

        //-------------------------------------增加金币触发颜色（三次换色）-------------------------------------
        if (!MaterialControl._instance.toChangeColor)
        {
            // Three z windows (600–650, 1200–1250, 1800–1850) each request a color change. Setting
            // toChangeColor true blocks any further trigger while it stays true, so each window
            // fires at most once per clearing of that flag.
            if (transform.localPosition.z >= 600f)
            {
                if (transform.localPosition.z <= 650f)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        if (!MaterialControl._instance.toChangeColor)
        {
            if (transform.localPosition.z >= 1200f)
            {
                if (transform.localPosition.z <= 1250f)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        if (!MaterialControl._instance.toChangeColor)
        {
            if (transform.localPosition.z >= 1800f)
            {
                if (transform.localPosition.z <= 1850f)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        //--------------------------------------玩家达到终点相关---------------------------
        //到达终点时锁计时，使得终点为"0"秒,对战模式走完这段路程消耗的时间，显示在ui的“时间”中
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            // Checkpoint mode copies its time from the run dialog. Other modes add deltaTime here.
            // Both stop once isMyEnd is set or while isStart is true.
            if (!isMyEnd)
            {
                if (!UIControl._instance.isStart)
                    myUseTimes = CheckpointRunDlg._instance.useTime;
            }
        }
        else
        {
            if (!isMyEnd)
            {
                if (!UIControl._instance.isStart)
                    myUseTimes += Time.deltaTime;
            }
        }
        //每秒速度
        int num = myUseTimes > 0 ? (int)(transform.localPosition.z / myUseTimes * 10) : 0;
        MySpeed = num / 10 + num % 10 * 0.1f;

        // Time and average speed keep updating after death, but everything below only runs for a
        // live ball.
        if (des)
            return;
        
        //玩家被打中拥有状态相关  
        if (isGetMoshui)
        {
            isGetMoshui = false;
            // The flag is cleared before LoadMoshui so the attack starts only once per hit.
            LoadMoshui();
        }

        if (isGetQipao)
        {
            // A bubble hit holds the ball still for 2 seconds, then restores base speed and pops
            // the bubble.
            moveSpeed = 0;
            stopTimer += Time.deltaTime;
            if (stopTimer >= 2)
            {
                moveSpeed = startSpeed;
                stopTimer = 0;
                isGetQipao = false;
                player._qipao.SetActive(false);
                AudioManager._instance.PlayAudioEffect("qipao_posui", false);
            }
        }


        //玩家前进距离
        RangeText.text = ((int)(transform.position.z)).ToString();


        //无敌护罩5s时间计算
        _timer += Time.deltaTime;
        if (_timer <= 5f)
        {
            zhaozi.SetActive(true);
        }
        else
        {
            zhaozi.SetActive(false);
        }

        //已通过的坐标
        for (int i = 0; i < relivePos.Count; i++)
        {
            if (player.transform.position.z >= relivePos[i].position.z)
            {
                nearPos  = relivePos[i].position;
            }
        }

        // Always true here because of the des return above.
        if (!des)
        {
            //加速线相关
            if (isSpeedUp && !isSpeedDown)
            {
                jiasu_Xian.SetActive(true);
                player.tailObj.SetActive(false);
                player.jiasuEffect.SetActive(true);
                // A belt boost lasts 1.5 seconds. It then drops straight back to base speed and
                // clears both isClickOnce and the belt flag, so neither boost restarts by itself.
                // The tail only reappears when not in UFO flight.
                if (isJiasudaiSpeedUp) //如果是加速带的话，加速期间不让个人点击加速与疲劳值系统
                {
                    _timer1 += Time.deltaTime;
                    if (_timer1 >= 1.5f)
                    {
                        if (!isUse)
                        {
                            player.tailObj.SetActive(true);
                        }
                        
                        jiasu_Xian.SetActive(false);
                        player.jiasuEffect.SetActive(false);
                        isClickOnce = false;
                        isSpeedUp = false;
                        moveSpeed = startSpeed;
                        _timer1 = 0f;
                        isJiasudaiSpeedUp = false;
                    }
                }
            }
            //点击加速相关
            if (isJiasudaiSpeedUp) //如果是加速带加速，则加速带带来的速度影响人物速度，让人物变成加速带速度
            {
                // Adds 5 per frame up to 3x base. With startSpeed 24, the cap is 72.
                moveSpeed += 5;
                if (moveSpeed >= startSpeed *3)
                {
                    moveSpeed = startSpeed * 3;
                    isSpeedUp = true;
                }
            }
            if (!isSpeedUp && isClickOnce)
            {
                // Adds 5 per frame up to 2x base. With startSpeed 24, it goes 29, 34, 39, 44, 49,
                // and that last step is clamped to 48, which sets isSpeedUp.
                moveSpeed += 5;
                if (moveSpeed >= startSpeed * 2)
                {
                    moveSpeed = startSpeed * 2;
                    isSpeedUp = true;
                }
            }
            //加速结束后逐渐减速到原速度
            if (isSpeedUp && !isClickOnce && !isJiasudaiSpeedUp)
            {
                moveSpeed -= 5;
                if (moveSpeed <= startSpeed)
                {
                    moveSpeed = startSpeed;
                    player.tailObj.SetActive(true);
                    isSpeedUp = false;
                    jiasu_Xian.SetActive(false);
                    player.jiasuEffect.SetActive(false);
                    _timer1 = 0f;
                }
            }

            //踩泥潭减速相关（速度先变成当前值的一半，一秒后再恢复原速）
            if (isSpeedDown)
            {
                // Mud cancels any boost visuals. isSpeedDownOver makes the halving happen only
                // once. For example, 48 becomes 24 and is reset to base after 1 second.
                _timer1 = 0f;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);
                jiasu_Xian.SetActive(false);
                if (!isSpeedDownOver)
                {
                    isSpeedDownOver = true;
                    moveSpeed = moveSpeed / 2;
                }
                _timer2 += Time.deltaTime;
                if (_timer2 >= 1f)
                {
                    isSpeedDown = false;
                    isSpeedDownOver = false;
                    moveSpeed = startSpeed;
                    _timer2 = 0f;
                    player.Niba_qiu.SetActive(false);
                }
            }

            //后退相关
            if (isDangong)
            {
                _timer1 = 0f;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);

                jiasu_Xian.SetActive(false);
                // The slingshot makes the speed negative, so the forward translate moves the ball
                // back. At startSpeed 24 that is -48 for half a second.
                moveSpeed = -2 * startSpeed;
                backTimer += Time.deltaTime;
                if (backTimer >= 0.5f)
                {
                    isDangong = false;
                    moveSpeed = startSpeed;
                    backTimer = 0;
                }
            }

            //基本速度步长
            step = moveSpeed * Time.deltaTime;

            //大跳跃过程
            if (isDaJumpUp)
            {
                jiasu_Xian.SetActive(false);
                DaJumpSpeed = DaJumpSpeed - DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpUp = false;
                    isDown0 = true;
                }
                // Translate works in local space by default: DaJumpSpeed is the vertical move and
                // step carries the forward motion during the jump.
                transform.Translate(0, DaJumpSpeed, step);

            }
            if (isDown0)
            {
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0, -DaJumpSpeed, step);
                // The fall speeds up each frame until the ball reaches differ above the last
                // landing height. It is snapped there, and that point becomes the new jumpV3, so
                // each upward jump lands 5 units higher by default.
                if (transform.localPosition.y <= jumpV3.y + differ)
                {
                    isDown0 = false;
                    isDaJumpUp = false;
                    // Restores the initial vertical speed so the next jump uses the same arc.
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y + differ, transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }
            }
            if (isDaJumpDown)
            {
                jiasu_Xian.SetActive(false);
                DaJumpSpeed = DaJumpSpeed - DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpDown = false;
                    isDown1 = true;
                }
                transform.Translate(0, DaJumpSpeed, step);

            }
            if (isDown1)
            {
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0, -DaJumpSpeed, step);
                // The downward jump uses the same arc but lands differ below the previous landing
                // height.
                if (transform.localPosition.y <= jumpV3.y - differ)
                {
                    isDown1 = false;
                    isDaJumpDown = false;
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y - differ, transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }

            }

            //飞碟相关
            if (isUse)
            {
                player.Feidie.gameObject.SetActive(true);
                FeidieJiasu_Xian.SetActive(true);
                player.tailObj.SetActive(false);


                _timer = 4;
                bigTimer += Time.deltaTime;
                // For 5 seconds the ball flies at 3x base, rising 1 unit per frame up to 10 above
                // currentV3.y. From 4 seconds the "doudong" trigger is set each frame.
                if (bigTimer < 5)
                {
                    if(bigTimer >= 4)
                    {
                        player.Feidie.SetTrigger("doudong");
                    }
                        
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        // Shows the whole seconds of 6 minus bigTimer: 6 at the start, down to 1
                        // just before 5 seconds.
                        RunDlg._instance.daojishiText.text = ((int)(6f - bigTimer)).ToString();
                        RunDlg._instance.daojishiText.gameObject.SetActive(true);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.daojishiText.text = ((int)(6f - bigTimer)).ToString();
                        CheckpointRunDlg._instance.daojishiText.gameObject.SetActive(true);
                    }
                    moveSpeed = startSpeed * 3;
                    //上升高度往上10
                    if (transform.localPosition.y >= currentV3.y + 10f)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y + 10f, transform.localPosition.z);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1, transform.localPosition.z);
                    }

                }
                else
                {
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.daojishiText.gameObject.SetActive(false);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.daojishiText.gameObject.SetActive(false);
                    }
                    moveSpeed = startSpeed;
                    UIControl._instance.starsAnima.gameObject.SetActive(false);
                    UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
                    // After 5 seconds the ball descends 0.5 per frame at base speed. Only when it
                    // reaches currentV3.y does flight end and bigTimer reset.
                    if (transform.localPosition.y <= currentV3.y)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y, transform.localPosition.z);
                        player.Feidie.gameObject.SetActive(false);
                        //飞碟消失
                        player.tailObj.SetActive(true);
                        isUse = false;
                        bigTimer = 0;
                        FeidieJiasu_Xian.SetActive(false);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.5f, transform.localPosition.z);
                        _timer = 4;
                        //-------------------添加护罩--------------------------
                        zhaozi.SetActive(false);
                        // Turning the shield off and on each descending frame sends OnDisable and
                        // OnEnable to its components every frame.
                        zhaozi.SetActive(true);
                        if (UIControl._instance.gameMode == GameMode.WarMode)
                        {
                            RunDlg._instance.CheckDianchiNum();
                        }
                    }
                }
            }

            // Plain forward travel only runs when no jump phase, ball bounce or springboard state
            // is moving the ball.
            if (!isDaJumpUp && !isDaJumpDown && !isDown0 && !isDown1 && !isCollidBall && !player.isTiaobanDown && !player.isTiaobanJump)
            {
                transform.Translate(Vector3.forward * step);
            }


            //跳板向上
            if (player.isTiaobanJump || player.isTiaobanDown)
            {
                // tTimer runs at 5/3 of real time while a springboard state is active.
                tTimer += Time.deltaTime * 5 / 3;
                Vector3 to = new Vector3(player.tiaodianTransf.position.x, player.tiaodianTransf.position.y, player.tiaodianTransf.position.z + 24);
                // Only z changes here. It moves toward 24 beyond the springboard point by at most
                // 0.71 per frame, regardless of moveSpeed.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y, to.z), 0.71f);    
            }
            // Hitting a ball pushes the ball back by step each frame for about 0.1 seconds, then
            // normal forward movement resumes.
            if (isCollidBall)
            {
                if (cTimer >= 0.1f)
                {
                    isCollidBall = false;
                    cTimer = 0;
                }
                else
                {
                    cTimer += Time.deltaTime;
                }
                transform.Translate(-Vector3.forward * step);

            }
        }
    }
}
