/*
 * Moves the player ball a fixed step per frame and reacts to everything it touches during a run.
 * Update first checks game state and a 0.5 s start delay and runs the two falling states. It then
 * reads keyboard and touch input in SlideInputUpdate, which only raises flags such as slideLeft,
 * slideRight, jump and the boost flags on Player._instance. Left, Right, Jump, Down, TiaobanJump
 * and TiaobanDown consume those flags one step per frame. The trigger callbacks write the same
 * flags and shared state on Player._instance, UIControl and the dialog singletons, and on death or
 * finish start coroutines that respawn, open dialogs or run the end countdown. CheckPass and
 * Refresh then update the level progress saved in GameData.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//玩家碰撞
public class PlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Each collision death calls Init and then SetShake on this, in that order.
    /// </summary>
    public CameraMove cameraMove;                    //摄像机震动脚本
    [Header("主摄像机")]
    public Camera MainCamera;
    [Header("UI摄像机")]
    public Camera UICamera;
    [Header("画布")]
    public Transform canvas;

    /// <summary>
    /// Screen-space target that coins spawned by a fast ball or football hit fly to in checkpoint
    /// mode; it also pulses in scale when a coin arrives.
    /// </summary>
    [Header("关卡模式收集金币位置")]
    public Transform pointCoinPos;

    /// <summary>
    /// isInPraise, praiseDis and obsV are used together. A "praise" trigger in checkpoint mode sets
    /// isInPraise and obsV. The next accepted slide stores praiseDis as the z gap to obsV. When
    /// that slide settles in a lane, praiseDis picks the praise sprite and all three are cleared.
    /// </summary>
    [Header("是否进入赞叹语触发")]
    public bool isInPraise;
    [Header("触发赞叹语距离")]
    public float praiseDis;
    [Header("触发赞叹语的障碍物的位置")]
    public Vector3 obsV = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Set by the passTeach, trrigerTeach and jiasudaiTeach triggers, which only fire while
    /// currentPointID is 0. Start resets it.
    /// </summary>
    [Header("通过终点是否处于教学模式")]
    public bool isPassInTeach;
    /// <summary>
    /// Each teach flag is set by its own trigger in level 0, and the same trigger sets
    /// Time.timeScale to 0. While the flags are set, isLeftTeach rejects right slides, isRightTeach
    /// rejects left slides, and isPushTeach or isTrrigerTeach reject both. Nothing in this class
    /// clears them.
    /// </summary>
    [Header("在教学阶段是否触发左滑教学")]
    public bool isLeftTeach;
    [Header("在教学阶段是否触发右滑教学")]
    public bool isRightTeach;
    [Header("在教学阶段是否触发加速教学")]
    public bool isPushTeach;
    [Header("在教学阶段是否触发长按加速进球教学")]
    public bool isTrrigerTeach;
    [Header("在教学阶段是否触发加速带教学")]
    public bool isJiasudaiTeach;
    /// <summary>
    /// Becomes true on a W hold, an A or D press, or a new touch while isJiasudaiTeach is set. It
    /// is set even when a teach flag then rejects the slide.
    /// </summary>
    [Header("在教学阶段触发加速带教学时只需触摸屏幕即可完成加速带教学")]
    public bool isFnishJiasudai;
    /// <summary>
    /// While true, the W key and the touch hold return before they raise any boost flag. The "off"
    /// trigger sets it, and the "open" trigger and every teach trigger clear it.
    /// </summary>
    [Header("在跳板路段触发停止加速")]
    public bool isOff;
    [Header("是否进入跳板路段")]
    public bool isInTiaoban;
    /// <summary>
    /// Upward speed during a jump-pad hop. TiaobanJump subtracts tiaobanStep each frame,
    /// TiaobanDown adds it back while falling, and landing restores shezhiTiaobanSpeed.
    /// </summary>
    [Header("跳板实时跳跃速度")]
    public float tiaobanSpeed = 0.375f;
    [Header("设置跳板跳跃速度")]
    public float shezhiTiaobanSpeed = 0.375f;
    [Header("跳板跳跃步长")]
    public float tiaobanStep = 0.168f;
    /// <summary>
    /// Set by the "endPos" trigger; once true, UseFeidie returns at once.
    /// </summary>
    [Header("是否进入结束路段")]
    public bool isInEndpos;
    [Header("玩家是否完赛")]
    public bool isFnish;
    [Header("是否解锁下一关")]
    public bool isOpenNext;

    /// <summary>
    /// Kept between 0 and 15 by the pickup clamp. At 15 Update calls UseFeidie every frame until
    /// the call succeeds and resets it to 0.
    /// </summary>
    [Header("获得的电池个数")]
    public int dianchiNum;

    [Header("球上面的气泡动画")]
    public GameObject _qipao;

    /// <summary>
    /// One slide starts at ShezhiSlideSpeed and loses slideStep per frame. With 0.46 and 0.025 the
    /// frame moves are 0.46, 0.435, … 0.01, nineteen frames and about 4.465 Translate units in
    /// total, unless a lane snap stops it first.
    /// </summary>
    [Header("设置的左右滑动速度")]
    public float ShezhiSlideSpeed = 0.46f;
    [Header("左右滑动的实时速度")]
    public float slideSpeed = 0.46f;
    [Header("左右滑动的步长")]
    public float slideStep = 0.025f;

    /// <summary>
    /// Held item, set at random by the "prop" trigger and reset to NO by UseProp once it is used.
    /// Its int value also indexes RunDlg.propSprites.
    /// </summary>
    [Header("得到的道具")]
    public PropType _prop;
    /// <summary>
    /// ShezhiJumpSpeed is the starting speed that Down restores on landing, and jumpSpeed is the
    /// live value. Jump subtracts jumpStep each frame on the way up and Down adds it back on the
    /// way down.
    /// </summary>
    [Header("设置跳跃速度")]
    public float ShezhiJumpSpeed = 0.75f;                   //跳跃的速度
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.75f;                         //跳跃的速度
    [Header("跳跃的步长")]
    public float jumpStep = 0.05f;                          //跳跃的步长
    [Header("踩到泥巴时球上面的泥巴罩子")]
    public GameObject Niba_qiu;
    [Header("释放大招时显示飞碟")]
    public Animator Feidie;
    /// <summary>
    /// Clamped to 0..3 by the pickups and LayEggs. It indexes RunDlg.NumSprites directly, so that
    /// array needs at least four entries.
    /// </summary>
    [Header("捡到的同颜色的蛋的个数")]
    public int EggNum;
    /// <summary>
    /// Hop states started by the autojump trigger. While either is set, slides do not start a
    /// normal hop, and UseFeidie, LayEggs and the ground props refuse to act.
    /// </summary>
    [Header("是否经过跳板起跳")]
    public bool isTiaobanJump;
    [Header("是否经过跳板下降")]
    public bool isTiaobanDown;

    /// <summary>
    /// jump becomes true when a slide is accepted on the ground. Jump switches to down at the peak,
    /// and Down clears both on landing. While either is true the W boost is skipped and no second
    /// hop can start.
    /// </summary>
    [Header("是否上升")]
    public bool jump;
    [Header("是否下降")]
    public bool down;
    /// <summary>
    /// Set by the endJump layer. It blocks new slides and UseFeidie, LayEggs and the ground props
    /// for the rest of the run.
    /// </summary>
    [Header("在终点冲刺阶段只能左右移动无法跳跃")]
    public bool isEndPos;
    /// <summary>
    /// Local position captured in Start. Down and TiaobanDown snap back to it, so it serves as the
    /// grounded rest position.
    /// </summary>
    [Header("开始的位置")]
    Vector3 startV3;

    /// <summary>
    /// aliveDown makes Update drop the ball diagonally, speeding up by 0.05 each frame, until it is
    /// 10 below Player._instance.jumpV3.y. It then clamps the height and clears the flag.
    /// </summary>
    [Header("碰到下降路段球掉落到下降路段上")]
    public bool aliveDown;
    [Header("碰到下降路段球掉落到下降路段上下降的速度")]
    public float aliveDownSpeed;
    /// <summary>
    /// deathDown drops the ball in the same way with 0.1 acceleration. At local y -10 it runs the
    /// full death sequence.
    /// </summary>
    [Header("碰到空路段下降死亡")]
    public bool deathDown;
    [Header("碰到空的路段下降的速度")]
    public float deathDownSpeed;
    /// <summary>
    /// Off until a collision death. Start sets its particle colour from the chosen ball, and
    /// PlayBoom hides it again after 1.5 s.
    /// </summary>
    [Header("炸裂特效")]
    public GameObject ballBoom;
    [Header("拖尾")]
    public GameObject tailObj;
    [Header("加速拖尾特效")]
    public GameObject jiasuEffect;
    [Header("大跳加速线特效")]
    public GameObject xianEffect;

    /// <summary>
    /// Only one direction can be active. A new swipe or key press is accepted only while both are
    /// false, so input made during a slide and its short settle pause is ignored.
    /// </summary>
    [Header("是否左滑")]
    public bool slideLeft;                                  //是否能左滑
    [Header("是否右滑")]
    public bool slideRight;                                 //是否能右滑
    /// <summary>
    /// isStop is raised when a slide runs out of speed or snaps into a lane. Left and Right then
    /// count sTimer for three frames before they clear the slide flag.
    /// </summary>
    public bool isStop;                                     //可以滑动
    public int sTimer;                                      //移动计时器

    private float _horizChangeDistance = 20f;               //横向触发距离
    private float _vertChangeDistance = 15f;                //纵向触发距离
    /// <summary>
    /// Time.unscaledTime when the current touch began. The 0.2 s hold test is measured from here.
    /// </summary>
    private float _touchTime;                               //触摸时间
    private float _touchBeganPosX;                          //触摸点位置X
    private float _touchBeganPosY;                          //触摸点位置Y
    public bool _fingerMove;                                //手指滑动

    /// <summary>
    /// Makes the boost sound play once per hold. A touch ending clears it.
    /// </summary>
    [Header("在长按时是否已经播放加速音效")]
    public bool isPlaying;

    [Header("开始前0.5S禁止滑动")]
    public float _time;                                    //开始移动时间
    [Header("球的旋转速度")]
    public float rotateSpeed = 20f;                        //球的旋转速度
    /// <summary>
    /// Swipe threshold applied to touch deltaPosition.x * 0.01, so a finger must move more than 15
    /// pixels in one frame to count as a slide.
    /// </summary>
    float _speed = 0.15f;                                   //手指滑动速度判定

    /// <summary>
    /// Parent moved sideways by Left and Right. Its local x is clamped to -4 or 4 and snapped to 0
    /// near the centre, which gives three lanes.
    /// </summary>
    [Header("控制左右移动的父物体")]
    public Transform _slideControlObj;                   //控制左右移动的父物体
    /// <summary>
    /// Child spun every frame in proportion to Player._instance.moveSpeed. It is hidden on death
    /// and shown again on respawn.
    /// </summary>
    [Header("控制旋转的子物体")]
    public Transform _rotateControlBall;               //控制旋转的子物体

    [Header("结束击中靶子的特效")]
    public GameObject End;

    /// <summary>
    /// Counts relive dialogs shown in checkpoint mode. The two death paths compare it against
    /// different limits.
    /// </summary>
    [Header("复活次数")]
    public int reliveTimes;

    /// <summary>
    /// One-shot latch so the low-time warning is turned on only once per run.
    /// </summary>
    public bool isEndShow;

    /// <summary>
    /// Set to the autojump trigger's transform when a hop starts.
    /// </summary>
    public Transform tiaodianTransf;
    /// <summary>
    /// Roll in 0..99 from Random.Range(0, 100), which excludes the upper bound. It chooses the item
    /// in OnTriggerEnter.
    /// </summary>
    private int num;

    /// <summary>
    /// Resets the per-run state, copies the configured speeds into the live speed fields and hides
    /// all effects. startV3 is captured here, so the ball must already be at its grounded position
    /// when Start runs.
    /// </summary>
    void Start()
    {
        dianchiNum = 0;
        isOff = false;
        isInEndpos = false;
        isInTiaoban = false;
        rotateSpeed = 20f;
        obsV = new Vector3(0f, 0f, 0f);
        praiseDis = 0f;
        isPassInTeach = false;
        isInPraise = false;
        isPlaying = false;
        _touchTime = 0f;
        reliveTimes = 0;
        jumpSpeed = ShezhiJumpSpeed;
        slideSpeed = ShezhiSlideSpeed;
        Niba_qiu.SetActive(false);
        _qipao.SetActive(false);
        Feidie.gameObject.SetActive(false);
        _prop = PropType.NO;
        tiaobanSpeed = shezhiTiaobanSpeed;
        startV3 = this.transform.localPosition;
        ballBoom.SetActive(false);
        // Tints the explosion particles with the colour entry for the selected ball id in
        // UserData.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        jiasuEffect.SetActive(false);
        xianEffect.SetActive(false);
        End.SetActive(false);
        // The spinning ball may have been hidden by a previous death, so it is turned back on
        // here.
        _rotateControlBall.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        _fingerMove = true;
    }

    private void OnDisable()
    {
    }

    //左右滑动按键操作
    void SlideInputUpdate()
    {
        // While Player._instance.isGetQipao is true, all input is ignored, including the
        // touch-ended branch that would clear the hold state.
        if (Player._instance.isGetQipao)
        {
            return;
        }
        // The W key hold only boosts while grounded. When it is released, or its other conditions
        // fail, isClickOnce is cleared.
        if (!jump && !down)
        {
            if ((Input.GetKey(KeyCode.W)) && Player._instance.isPlay && !Player._instance.isSpeedDown)
            {
                // isOff returns from the whole method, so the A, D and touch checks are also
                // skipped on that frame.
                if (isOff)
                {
                    return;
                }
                if (isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }
                // Holding raises isClickOnce and clears both slow-down flags on Player._instance.
                // Player._instance reads these to change speed.
                Player._instance.isClickOnce = true;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver = false;
                if (!isPlaying)
                {
                    AudioManager._instance.PlayAudioEffect("jiasu");
                    isPlaying = true;
                }
            }
            else
            {
                Player._instance.isClickOnce = false;
            }        
        }
        // A press starts a left slide only when no slide is running, the run is playing and the
        // ball is not on the end ramp.
        if (!slideLeft && !slideRight && Input.GetKeyDown(KeyCode.A) && Player._instance.isPlay && !isEndPos)
        {
            if (isJiasudaiTeach)
            {
                isFnishJiasudai = true;
            }
            // A return here leaves the whole method, so the D key and touch input are also skipped
            // on this frame.
            if (isRightTeach || isPushTeach || isTrrigerTeach)
            {
                return;
            }
            slideLeft = true;
            // Worked example: obstacle z 120 and player z 115 at the moment of the slide give
            // praiseDis 5. Left or Right later turns that into praise sprite index 1.
            if (isInPraise && praiseDis <= 0f)
            {
                praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
            }
            // While Player._instance.isUse is set, a slide also fires the matching animator
            // trigger on Feidie. The hop below is skipped in that state.
            if (Player._instance.isUse)
            {
                Feidie.SetTrigger("left");
            }
            // A ground slide also starts a normal hop. Mid-air or mid-pad slides move the ball
            // sideways only.
            if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
            {
                jump = true;
                AudioManager._instance.PlayAudioEffect("jump");
            }
        }
        // Mirror of the A branch for D. The teach check here rejects the opposite flags.
        if (!slideRight && !slideLeft && Input.GetKeyDown(KeyCode.D) && Player._instance.isPlay && !isEndPos)
        {
            if (isJiasudaiTeach)
            {
                isFnishJiasudai = true;
            }
            if (isLeftTeach || isPushTeach || isTrrigerTeach)
            {
                return;
            }
            slideRight = true;
            if (isInPraise && praiseDis <= 0f)
            {
                praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
            }
            if (Player._instance.isUse)
            {
                Feidie.SetTrigger("right");
            }
            if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
            {
                jump = true;
                AudioManager._instance.PlayAudioEffect("jump");
            }
        }       
        // Only the first touch is read. Other fingers have no effect.
        if (Input.touchCount > 0 && Player._instance.isPlay)//手机多点触控检测
        {
            Touch touch = Input.GetTouch(0);//选择一个触控对象

            // On touch begin only the time and start point are recorded. Slides and holds are
            // decided in later frames.
            if (touch.phase == TouchPhase.Began)//手指第一次触碰手机屏幕 
            {
                if (isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }
                // Unscaled time keeps the hold test running while a teach panel has set
                // Time.timeScale to 0.
                _touchTime = Time.unscaledTime;
                _touchBeganPosX = touch.position.x;
                _touchBeganPosY = touch.position.y;
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)//手指在屏幕上移动 手指在屏幕上持续碰触，不移动
            {
                Vector3 vector3 = Input.GetTouch(0).deltaPosition;
                // Example: a frame delta of -20 px gives -0.2. That is below -0.15, so a left
                // slide starts. A delta of 10 px gives 0.1, which starts nothing.
                float _horizDistance = vector3.x * 0.01f;

                if (_horizDistance < -_speed && !slideLeft && !slideRight && !isEndPos)
                {
                    if (isRightTeach || isPushTeach || isTrrigerTeach)
                    {
                        return;
                    }
                    slideLeft = true;
                    if (isInPraise && praiseDis <= 0f)
                    {
                        praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                    }
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("left");
                    }
                    if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                    {
                        jump = true;
                        AudioManager._instance.PlayAudioEffect("jump");
                    }
                }
                if (_horizDistance > _speed && !slideLeft && !slideRight && !isEndPos)
                {
                    if (isLeftTeach || isPushTeach || isTrrigerTeach)
                    {
                        return;
                    }
                    slideRight = true;
                    if (isInPraise && praiseDis <= 0f)
                    {
                        praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                    }
                    if (Player._instance.isUse)
                    {
                        Feidie.SetTrigger("right");
                    }
                    if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                    {
                        jump = true;
                        AudioManager._instance.PlayAudioEffect("jump");
                    }
                }
                // Once the finger has been down for 0.2 s, Moved or Stationary frames act like
                // holding W. Before that, isClickOnce is kept false, so a quick swipe does not
                // boost.
                if (Time.unscaledTime - _touchTime >= 0.2f)
                {
                    if (!Player._instance.isSpeedDown)
                    {
                        // Like the W path, isOff returns from the method at once.
                        if (isOff)
                        {
                            return;
                        }
                        Player._instance.isClickOnce = true;
                        Player._instance.isSpeedDown = false;
                        Player._instance.isSpeedDownOver = false;
                        if (!isPlaying)
                        {
                            AudioManager._instance.PlayAudioEffect("jiasu");
                            isPlaying = true;
                        }
                    }                   
                }
                else
                {
                    Player._instance.isClickOnce = false;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // Lifting the finger sets isSpeedUp and clears the hold state, so the next hold
                // plays the boost sound again.
                Player._instance.isSpeedUp = true;
                Player._instance.isClickOnce = false;
                isPlaying = false;
            }
        }
    }

    /// <summary>
    /// Runs in a fixed order: game and death checks, the warning timer, rotation and the start
    /// delay. Next come the two fall states, which end the frame early. Last come input and the
    /// movement steps. Each movement routine advances a fixed amount per frame, not per second, so
    /// the ball's motion depends on frame rate.
    /// </summary>
    void Update()
    {
        // When UIControl._instance.isGame is false, nothing happens, not even rotation. LoadEnd
        // sets it false to freeze the player.
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (Player._instance.des)
        {
            return;
        }
        // dianchiNum at 15 is retried here every frame. UseFeidie returns early while airborne or
        // otherwise busy and fires on the first frame it can.
        if (dianchiNum >= 15)
        {
            UseFeidie();
        }
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            // Example: a time limit of 60 for the current level shows the warning once myUseTimes
            // reaches 55. isEndShow then keeps it from being shown again.
            if (!isEndShow && Player._instance.myUseTimes >= UserData._instance.TimeLimits[GameData._instance.GetInt("currentPointID", 0)] - 5)
            {
                isEndShow = true;
                UIControl._instance.lastTime.SetActive(true);
            }
        }
        
        // Spin in degrees per frame tied to forward speed. A moveSpeed of 24 gives 20 degrees, and
        // 12 gives 10.
        rotateSpeed = Player._instance.moveSpeed * 20f / 24f;
        _rotateControlBall.Rotate(new Vector3(1f, 0f, 0f) * rotateSpeed);
        _time += Time.deltaTime;
        if (_time <= 0.5f)
        {
            return;
        }
        //碰到下降路段落到下降路段上
        if (aliveDown)
        {
            // The speed grows 0.05 per frame (0.05, 0.10, 0.15 …), and each frame moves the ball
            // down and forward by the same amount along its own axes.
            aliveDownSpeed += 0.05f;
            transform.Translate(new Vector3(0f, -1f, 1f) * aliveDownSpeed);
            // The landing height is always 10 below Player._instance.jumpV3.y. Clamping keeps a
            // large last step from sinking the ball below it.
            if (transform.localPosition.y <= Player._instance.jumpV3.y - 10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Player._instance.jumpV3.y - 10f, transform.localPosition.z);
                aliveDownSpeed = 0f;
                aliveDown = false;
            }
            // While falling, input and the other movement routines are skipped.
            return;
        }
        //碰到空路段死亡下降
        if (deathDown)
        {
            // Grows twice as fast as the alive fall. Death happens once local y reaches -10.
            deathDownSpeed += 0.1f;
            transform.Translate(new Vector3(0f, -1f, 1f) * deathDownSpeed);
            if (transform.localPosition.y <= -10f)
            {
                AudioManager._instance.PlayAudioEffect("death");
                SDKTool._instan.Vibrations(50,true);
                // Setting des stops the movement routines and makes Update and OnTriggerEnter
                // return early from the next frame.
                Player._instance.des = true;
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                }
                else
                {
                    CheckpointRunDlg._instance.timeGo.speed = 0f;
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }
                jiasuEffect.SetActive(false);
                tailObj.SetActive(false);
                deathDownSpeed = 0f;
                deathDown = false;
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                // In war mode the ball is moved right away to Player._instance.nearPos. The
                // lateral offset goes to the slide parent and this transform returns to local
                // zero.
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    //球复活
                    Vector3 nearPos = Player._instance.nearPos;
                    Player._instance.transform.localPosition = new Vector3(0f, nearPos.y + 0.85f, nearPos.z);
                    Player._instance.player._slideControlObj.localPosition = new Vector3(nearPos.x, 0f, 0f);
                    Player._instance.player.transform.localPosition = Vector3.zero;
                    Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                    //复活时出现倒计时UI
                    Player._instance.daojishi.SetActive(true);
                }
                else
                {
                    // Level 0 has no relive. The run restarts through AgainTeach instead.
                    if (GameData._instance.GetInt("currentPointID", 0) == 0)//教学关不能复活
                    {
                        Debug.LogError("1111111111111");
                        //停止游戏,播弹框,重新开始
                        CheckpointRunDlg._instance.isDeathInteach = true;
                        CheckpointRunDlg._instance.AgainTeach();
                    }
                    else
                    {
                        //复活
                        if (reliveTimes < 2)
                        {
                            // This path allows two relive dialogs; on the third death the result
                            // screen appears.
                            UIControl._instance.ShowDlg(DlgId.reliveDlg);
                            reliveTimes++;
                        }
                        else
                        {
                            //结束界面
                            Player._instance.player.CheckPass();
                            UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                            Refresh();
                        }
                    }
                }               
            }
            return;
        }
        //按键操作
        SlideInputUpdate();
        //左滑
        if (slideLeft)
        {
            Left();
        }
        //右滑
        if (slideRight)
        {
            Right();
        }
        //跳跃
        if (jump)
        {
            Jump();
        }
        //下降
        if (down)
        {
            Down();
        }
        // The pad hop runs separately from the normal hop flags. Both sets can be active in the
        // same frame.
        if (isTiaobanJump)
        {
            TiaobanJump();
        }
        if (isTiaobanDown)
        {
            TiaobanDown();
        }
    }

    /// <summary>
    /// Resets dianchiNum when it has reached 15 and starts the Feidie state by setting
    /// Player._instance.isUse. It also plays the full-screen animation and records
    /// Player._instance.currentV3. Every guard returns without any change, so the Update retry can
    /// succeed later.
    /// </summary>
    public void UseFeidie()//飞碟释放
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }
        // Refuses while the ball is in any jump, drop or pad state, already using Feidie, or on
        // the end ramp or end section.
        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0
            || isTiaobanJump || isTiaobanDown || Player._instance.isUse || isEndPos || isInEndpos)
        {
            return;
        }
        // The dialog refresh runs before the count check, and again after the reset, so the UI
        // shows both the full and the emptied count.
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            RunDlg._instance.CheckDianchiNum();
        }
        else
        {
            CheckpointRunDlg._instance.CheckDianchiNum();
        }
        if (dianchiNum < 15)
        {
            return;
        }
        SDKTool._instan.TrackStatistics("event_11");
        dianchiNum = 0;
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            RunDlg._instance.CheckDianchiNum();
        }
        else
        {
            CheckpointRunDlg._instance.CheckDianchiNum();
        }
        AudioManager._instance.PlayAudioEffect("feidie");
        Player._instance.isUse = true;
        UIControl._instance.feidieBgAnima.gameObject.SetActive(true);
        UIControl._instance.feidieBgAnima.Play("feidieBgAnima");
        // AnimListener runs the callback after the named clip, which hides the background again.
        // starsAnima is left on.
        StartCoroutine(UserData._instance.AnimListener(UIControl._instance.feidieBgAnima, "feidieBgAnima", () =>
        {
            UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
        }));
        UIControl._instance.starsAnima.gameObject.SetActive(true);
        Player._instance.currentV3 = Player._instance.transform.localPosition;
        Feidie.gameObject.SetActive(true);
        Player._instance.FeidieJiasu_Xian.SetActive(true);
        // The normal trail is hidden while Feidie is active.
        tailObj.SetActive(false);
    }
    /// <summary>
    /// Spends one egg to drop a yellowBall obstacle behind the player. The obstacle is always
    /// yellowBall, whatever the ball's colour. The same airborne and busy guards as UseFeidie
    /// apply, except isInEndpos.
    /// </summary>
    public void LayEggs()//下蛋
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }
        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0
            || isTiaobanJump || isTiaobanDown || Player._instance.isUse || isEndPos)
        {
            return;
        }
        // With no eggs, this only shows the empty mask and returns.
        if (EggNum < 1)
        {
            RunDlg._instance.maskImage.SetActive(true);
            return;
        }
        EggNum--;
        if (EggNum < 1)
        {
            RunDlg._instance.maskImage.SetActive(true);
        }
        // EggNum was just lowered, so 3 shows sprite 2, and 1 shows sprite 0 and turns the mask
        // on.
        RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];
        AudioManager._instance.PlayAudioEffect("xiadan");
        Obstem obs = ObstacleControl._instance.CreateObs(transform, ObstacleType.yellowBall);
        obs._prop = _propType.My;
        // After unparenting, localPosition is the world position. The offsets below are therefore
        // world units: 0.8 down and 2 behind the ball.
        obs.transform.parent = null;
        obs.transform.localPosition = new Vector3(obs.transform.localPosition.x, obs.transform.localPosition.y - 0.8f, obs.transform.localPosition.z - 2f);
        // Obstacles added to UserData._instance.obsList by this class are tagged _propType.My.
        UserData._instance.obsList.Add(obs);
    }
    /// <summary>
    /// After 2 s, shows Missattack if the target's AICamera is inactive in the hierarchy, otherwise
    /// hides it. Only the Niba branch of UseProp starts this.
    /// </summary>
    IEnumerator JudgeNiba(AIPlayer AI)
    {
        yield return new WaitForSeconds(2f);
        if (!AI.AICamera.activeInHierarchy)
        {
            //检测误伤文字
            RunDlg._instance.Missattack.SetActive(true);
        }
        else
        {
            RunDlg._instance.Missattack.SetActive(false);
        }
    }
    /// <summary>
    /// Uses the held item against the two UIControl AIPlayers ranked by local z, where a larger z
    /// is further ahead. The ground items (Niba, Qipao, Dangong) return without consuming the item
    /// while the ball is airborne, sliding or busy. On that return PropObj stays visible; otherwise
    /// it is hidden at the end.
    /// </summary>
    public void UseProp()//使用道具
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (Player._instance.des)
        {
            return;
        }
        AIPlayer AI1 = UIControl._instance.AIPlayers[0];
        AIPlayer AI2 = UIControl._instance.AIPlayers[1];
        // Only z decides the order. Ties fail every strict comparison below and fall into each
        // switch's final branch.
        float myTop = Player._instance.transform.localPosition.z;
        float AI1Top = AI1.transform.localPosition.z;
        float AI2Top = AI2.transform.localPosition.z;

        switch (_prop)
        {
            case PropType.Niba:
                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0
            || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan");
                Obstem obs = ObstacleControl._instance.CreateObs(transform, ObstacleType.niba);
                obs._prop = _propType.My;
                obs.transform.parent = null;
                // Targets whichever AIPlayer is directly behind the player: AI1 when the order is
                // me, AI1, AI2 or AI2, me, AI1. The second branch is the mirror for AI2. When the
                // player is last, no one is behind, and the patch is dropped behind the player.
                if ((myTop > AI1Top && AI1Top > AI2Top) || (AI2Top > myTop && myTop > AI1Top))
                {
                    // The patch goes into the target's lane, chosen by the sign of its slide x,
                    // and 5 ahead of it. Example: target z 90, x 0.3 gives the patch at x 4, z 95.
                    if (AI1.AIplayer._slideControlObj.transform.localPosition.x < 0)
                    {
                        obs.transform.localPosition = new Vector3(-4f, obs.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5f);
                    }
                    else if (AI1.AIplayer._slideControlObj.transform.localPosition.x == 0)
                    {
                        obs.transform.localPosition = new Vector3(0f, obs.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5f);
                    }
                    else
                    {
                        obs.transform.localPosition = new Vector3(4f, obs.transform.localPosition.y - 0.8f, AI1.transform.localPosition.z + 5f);
                    }
                    StartCoroutine(JudgeNiba(AI1));
                }
                else if ((myTop > AI2Top && AI2Top > AI1Top) || (AI1Top > myTop && myTop > AI2Top))
                {
                    if (AI2.AIplayer._slideControlObj.transform.localPosition.x < 0)
                    {
                        obs.transform.localPosition = new Vector3(-4f, obs.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5f);
                    }
                    else if (AI2.AIplayer._slideControlObj.transform.localPosition.x == 0)
                    {
                        obs.transform.localPosition = new Vector3(0f, obs.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5f);
                    }
                    else
                    {
                        obs.transform.localPosition = new Vector3(4f, obs.transform.localPosition.y - 0.8f, AI2.transform.localPosition.z + 5f);
                    }
                    StartCoroutine(JudgeNiba(AI2));
                }
                else
                {
                    // Fallback: shows NopersonAfter and places the patch 2 behind the player, like
                    // LayEggs.
                    RunDlg._instance.NopersonAfter.SetActive(true);
                    obs.transform.localPosition = new Vector3(obs.transform.localPosition.x, obs.transform.localPosition.y - 0.8f, obs.transform.localPosition.z - 2f);
                }
                UserData._instance.obsList.Add(obs);
                _prop = PropType.NO;
                break;
            case PropType.Moshui:
                AudioManager._instance.PlayAudioEffect("xiadan");
                // When the player leads, nothing is flagged and NopersonBefore is shown, but the
                // item is still used. Otherwise the AIPlayer directly ahead is flagged, or the
                // leader when the player is last. This branch has no airborne guard.
                if (myTop > AI1Top && AI1Top > AI2Top)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if (myTop > AI2Top && AI2Top > AI1Top)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if ((AI1Top > myTop && myTop > AI2Top))
                {
                    AI1.isGetMoshui = true;
                }
                else if ((AI1Top > AI2Top && AI2Top > myTop))
                {
                    AI1.isGetMoshui = true;
                }
                else if ((AI2Top > myTop && myTop > AI1Top))
                {
                    AI2.isGetMoshui = true;
                }
                else
                {
                    // Covers AI2 first with the player last, plus any tie.
                    AI2.isGetMoshui = true;
                }
                RunDlg._instance.useMoshui.gameObject.SetActive(true);
                RunDlg._instance.useMoshui.Play("useMoshuiProp");
                StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.useMoshui, "useMoshuiProp", () =>
                {
                    RunDlg._instance.useMoshui.gameObject.SetActive(false);
                }));
                _prop = PropType.NO;
                break;
            case PropType.Qipao:
                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0
            || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan");
                Obstem qipaoObs = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao);
                qipaoObs._prop = _propType.My;
                qipaoObs.transform.parent = null;
                // When the player leads, the bubble is placed 220 ahead of the player on the world
                // centre line. Otherwise it goes 20 ahead of the same AIPlayer the Moshui branch
                // would pick.
                if (myTop > AI1Top && AI1Top > AI2Top)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    qipaoObs.transform.position = new Vector3(0f, 0f, transform.position.z + 220f);
                }
                else if (myTop > AI2Top && AI2Top > AI1Top)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    qipaoObs.transform.position = new Vector3(0f, 0f, transform.position.z + 220f);
                }
                else if ((AI1Top > myTop && myTop > AI2Top))
                {
                    qipaoObs.transform.position = new Vector3(0f, 0f, AI1.transform.position.z + 20f);
                }
                else if ((AI1Top > AI2Top && AI2Top > myTop))
                {
                    qipaoObs.transform.position = new Vector3(0f, 0f, AI1.transform.position.z + 20f);
                }
                else if ((AI2Top > myTop && myTop > AI1Top))
                {
                    qipaoObs.transform.position = new Vector3(0f, 0f, AI2.transform.position.z + 20f);
                }
                else
                {
                    qipaoObs.transform.position = new Vector3(0f, 0f, AI2.transform.position.z + 20f);
                }
                UserData._instance.obsList.Add(qipaoObs);
                RunDlg._instance.useQipao.gameObject.SetActive(true);
                RunDlg._instance.useQipao.Play("useQipaoProp");
                StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.useQipao, "useQipaoProp", () =>
                {
                    RunDlg._instance.useQipao.gameObject.SetActive(false);
                }));
                _prop = PropType.NO;
                break;
            case PropType.Huzhao:
                //时间置零
                Player._instance._timer = 0;
                AudioManager._instance.PlayAudioEffect("xiadan");
                _prop = PropType.NO;
                break;
            case PropType.Dangong:
                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0
            || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }
                AudioManager._instance.PlayAudioEffect("xiadan");
                Obstem obs1 = ObstacleControl._instance.CreateObs(transform, ObstacleType.dangong);
                obs1._prop = _propType.My;
                obs1.transform.parent = null;                               
                // Unparented like the other drops, then placed 0.8 down and 4 behind the ball in
                // world units.
                obs1.transform.localPosition = new Vector3(obs1.transform.localPosition.x, obs1.transform.localPosition.y - 0.8f, obs1.transform.localPosition.z - 4f);
                UserData._instance.obsList.Add(obs1);
                _prop = PropType.NO;
                break;
            default:
                break;
        }
        // Reached after every case that did not return early, including NO through the default
        // case.
        RunDlg._instance.PropObj.SetActive(false);
    }

    /// <summary>
    /// Ends the laser audio flag when the ball leaves a jiguangdeng collider. On leaving an
    /// obstacle, a shield still open is spent here by setting _timer to 6, which ends the window.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = false;
        }
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (Player._instance._timer <= 5f)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6f;
                return;
            }
        }
    }
    /// <summary>
    /// Repeats the animation, slingshot and boost-strip reactions for every physics step while the
    /// ball stays inside those colliders. OnTriggerEnter handles the first contact.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        // HideCollider is called before the clip plays, and restore runs in the AnimListener
        // callback once the clip ends.
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "playAnima")//触发播放动画
        {
            Debug.LogError("播放未击中动画1...");
            AudioManager._instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "dangong")
        {
            Debug.LogError("播放击中动画2...");
            AudioManager._instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");

            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));
            // An open shield absorbs the slingshot and closes at once. Otherwise
            // Player._instance.isDangong is raised and all speed flags are cleared.
            if (Player._instance._timer <= 5f)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6f;
                return;
            }
            Debug.LogError("触发弹弓后退...");
            Player._instance.isDangong = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
        }
        // Staying on a strip keeps _timer2 at 0 on every physics step, so the boost holds for as
        // long as the overlap lasts.
        if (other.gameObject.layer == Layer.jiasudai)
        {
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0;
        }
    }
    /// <summary>
    /// Runs one independent check per layer and tag. A collider can match more than one, and a
    /// shield-absorb return skips every later check. Nothing happens once the game is off or the
    /// player is dead.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (Player._instance.des)
        {
            return;
        }
        if (other.gameObject.layer == Layer.prop && other.tag == "inTiaoban")//进入跳板
        {
            isInTiaoban = true;

            // While Player._instance.isUse is set, entering a pad section resets bigTimer to 0 if
            // it was under 4, and otherwise sets it to 5. Leaving the pad section or reaching
            // endPos also sets it to 5.
            if (Player._instance.isUse && Player._instance.bigTimer < 4f)
            {
                Player._instance.bigTimer = 0;
            }
            else if (Player._instance.isUse && Player._instance.bigTimer >= 4f)
            {
                Player._instance.bigTimer = 5;
            }
        }
        if (other.gameObject.layer == Layer.prop && other.tag == "outTiaoban")//离开跳板
        {
            if (Player._instance.isUse && isInTiaoban)
            {
                Player._instance.bigTimer = 5;
            }
            isInTiaoban = false;
        }
        if (other.gameObject.layer == Layer.prop && other.tag == "endPos")//球进入终点
        {
            isInEndpos = true;
            if (Player._instance.isUse)
            {
                Player._instance.bigTimer = 5;
            }
        }
        // Shows the bubble on the ball and raises isGetQipao, which blocks all input in
        // SlideInputUpdate.
        if (other.gameObject.layer == Layer.prop && other.tag == "qipao")
        {
            AudioManager._instance.PlayAudioEffect("qipao_baozhu");
            _qipao.SetActive(true);
            Player._instance.isGetQipao = true;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        if (other.gameObject.layer == Layer.prop && other.tag == "dianchi")//碰到电池
        {
            // The count stops at 15. The pickup still plays its sound and effect and is restored.
            if (dianchiNum >= 15)
            {
                dianchiNum = 15;
            }
            else
            {
                dianchiNum++;
            }
            AudioManager._instance.PlayAudioEffect("dianchi");
            // The returned effect object is not used here. CreateOne takes the position and effect
            // index 2.
            Effecttem effect = EffectControl._instance.CreateOne(transform, 2);

            other.gameObject.GetComponent<Obstem>().restore();
            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                RunDlg._instance.CheckDianchiNum();
            }
            else
            {
                CheckpointRunDlg._instance.CheckDianchiNum();
            }
        }

        //关闭加速
        if (other.gameObject.layer == Layer.prop && other.tag == "off")
        {
            isOff = true;
        }
        //开启加速
        if (other.gameObject.layer == Layer.prop && other.tag == "open")
        {
            isOff = false;
        }
        //赞叹语
        if (other.gameObject.layer == Layer.prop && other.tag == "praise")
        {
            // A praise trigger counts only in checkpoint mode and only when no praise image is
            // already showing. obsV records the trigger parent's world position for the next
            // slide.
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                {
                    if (!CheckpointRunDlg._instance.praise.gameObject.activeInHierarchy)
                    {
                        isInPraise = true;
                        obsV = other.transform.parent.position;
                    }
                }
            }
        }

        // Teach triggers are only handled in level 0, read from the saved currentPointID.
        if (GameData._instance.GetInt("currentPointID", 0) == 0)//教学
        {
            //在赞叹路段前触发进入教学模式
            if (other.gameObject.layer == Layer.prop && other.tag == "passTeach")
            {
                isPassInTeach = true;
            }
            //进入左滑教学
            if (other.gameObject.layer == Layer.prop && other.tag == "leftTeach")
            {
                isLeftTeach = true;
                // Time.timeScale 0 stops scaled time, but Update keeps running. The per-frame
                // movement and the unscaled hold timer still work while the panel is up.
                Time.timeScale = 0;
                CheckpointRunDlg._instance.LeftTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            //进入右滑教学
            if (other.gameObject.layer == Layer.prop && other.tag == "rightTeach")
            {
                isRightTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.RightTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            //进入加速教学
            if (other.gameObject.layer == Layer.prop && other.tag == "pushTeach")
            {
                isPushTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.PushTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            //触发长按加速教学
            if (other.gameObject.layer == Layer.prop && other.tag == "trrigerTeach")
            {
                isTrrigerTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.TrrigerTeach.SetActive(true);

                // Sets isPassInTeach and isOff on Player._instance.player, not on this component's
                // own fields.
                Player._instance.player.isPassInTeach = true;

                Player._instance.player.isOff = false;
            }
            //触发加速带教学
            if (other.gameObject.layer == Layer.prop && other.tag == "jiasudaiTeach")
            {
                isJiasudaiTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.JiasudaiTeach.SetActive(true);
                Player._instance.player.isPassInTeach = true;

                Player._instance.player.isOff = false;
            }
        }

        //碰到泥巴
        if (other.gameObject.layer == Layer.niba)
        {
            // A mud hit shows the cover on the ball, starts the slow-down, resets _timer1 and
            // clears both the hold and speed-up flags. The mud object is restored.
            Niba_qiu.SetActive(true);
            Player._instance.isSpeedDown = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance._timer1 = 0f;
            other.transform.parent.GetComponent<Obstem>().restore();
        }
        // Same flags as the stay handler, plus the boost sound on first contact.
        if (other.gameObject.layer == Layer.jiasudai)
        {
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0;
            AudioManager._instance.PlayAudioEffect("jiasu");
        }

        // Same reaction as in OnTriggerStay. The first contact plays attack1 and restores the
        // object when the clip ends.
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "playAnima")//触发播放动画
        {
            AudioManager._instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "dangong")
        {
            AudioManager._instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");
            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
            // The shield absorbs the slingshot hit and closes. The return skips every later check
            // for this collider.
            if (Player._instance._timer <= 5f)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6f;
                return;
            }
            Player._instance.isDangong = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "prop")
        {
            // Int roll 0..99: 0–20 Qipao (21 values), 21–40 Moshui, 41–60 Niba, 61–80 Huzhao (20
            // each), and 81–99 Dangong (19). A new pickup replaces any item already held.
            num = Random.Range(0, 100);
            if (num <= 20)
            {
                _prop = PropType.Qipao;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (num <= 40)
            {
                _prop = PropType.Moshui;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (num <= 60)
            {
                _prop = PropType.Niba;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (num <= 80)
            {
                _prop = PropType.Huzhao;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else
            {
                _prop = PropType.Dangong;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
        }
        //碰到终点跳板
        if (other.gameObject.layer == Layer.endJump)
        {
            isEndPos = true;
            // The end ramp triples the speed relative to startSpeed and swaps the trail for the
            // boost and line effects.
            Player._instance.moveSpeed = Player._instance.startSpeed * 3f;
            AudioManager._instance.PlayAudioEffect("jiasu");
            jiasuEffect.SetActive(true);
            tailObj.SetActive(false);
            xianEffect.SetActive(true);
        }
        //碰到隐形跳板
        if (other.gameObject.layer == Layer.autojump)
        {
            // Forces local y to 0 before starting the hop, so TiaobanDown's y <= 0 landing test
            // measures from the same base on every pad.
            transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
            Debug.Log("触发...");
            isTiaobanDown = false;
            isTiaobanJump = true;
            tiaodianTransf = other.gameObject.transform;
            // tTimer is set to 0.1 when the hop starts and to 0 when TiaobanDown lands.
            Player._instance.tTimer = 0.1f;
            Debug.LogError("自动跳.......");
            transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
            Effecttem effect = EffectControl._instance.CreateOne(other.gameObject.transform, 0);
            tiaodianTransf = other.gameObject.transform;
            other.gameObject.GetComponent<Animator>().SetTrigger("tiaoban");
        }
        //碰到钻石
        if (other.gameObject.layer == Layer.diamond)
        {
            // Diamonds only play a sound and an animator trigger. They are not restored here.
            AudioManager._instance.PlayAudioEffect("zuanshi");
            other.gameObject.GetComponent<Animator>().SetTrigger("move");
        }
        //碰到金币
        if (other.gameObject.layer == Layer.coin)
        {
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                // Checkpoint mode casts before dividing, so getSpeed 5 adds (int)5 / 2 = 2. War
                // mode divides by 2d, so the same value adds 2.5. Both then copy UserData's total
                // into AppData.
                Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed / 2;
            }
            else
            {
                UserData._instance.CoinNum += AppData.Instance.getSpeed / 2d;
            }
            AppData.Instance.CoinNum = UserData._instance.CoinNum;
            AudioManager._instance.PlayAudioEffect("coin");
            Effecttem effect = EffectControl._instance.CreateOne(transform, 1);
            other.gameObject.GetComponent<Obstem>().restore();
        }
        //碰到蛋
        if (other.gameObject.layer == Layer.yellowBall)//蛋层
        {
            // The yellow, red and green blocks are identical. An egg whose layer equals
            // Player._instance.ballType is collected up to 3; any other colour kills unless the
            // shield absorbs it.
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum++;
                RunDlg._instance.maskImage.SetActive(false);
                if (EggNum > 3)
                {
                    EggNum = 3;
                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];

                AudioManager._instance.PlayAudioEffect("coin");
                Effecttem effect = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                // When the shield absorbs a wrong-colour egg, it closes and the method returns,
                // leaving the egg unrestored.
                if (Player._instance._timer <= 5f)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                    Player._instance._timer = 6f;
                    return;
                }
                // Egg deaths always show RunDlg's toEndDistance, whatever the game mode. Respawn
                // or dialogs follow in PlayBoom.
                AudioManager._instance.PlayAudioEffect("death");
                SDKTool._instan.Vibrations(50, true);
                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);
                ballBoom.SetActive(true);
                StartCoroutine(PlayBoom());
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();
                other.gameObject.GetComponent<Obstem>().restore();
            }
        }
        if (other.gameObject.layer == Layer.redBall)//红蛋层
        {
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum++;
                RunDlg._instance.maskImage.SetActive(false);
                if (EggNum > 3)
                {
                    EggNum = 3;
                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];
                AudioManager._instance.PlayAudioEffect("coin");
                Effecttem effect = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (Player._instance._timer <= 5f)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                    Player._instance._timer = 6f;
                    return;
                }
                AudioManager._instance.PlayAudioEffect("death");
                SDKTool._instan.Vibrations(50, true);
                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);
                ballBoom.SetActive(true);
                StartCoroutine(PlayBoom());
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();
                other.gameObject.GetComponent<Obstem>().restore();
            }
        }
        if (other.gameObject.layer == Layer.greenBall)//绿蛋层
        {
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum++;
                RunDlg._instance.maskImage.SetActive(false);
                if (EggNum > 3)
                {
                    EggNum = 3;
                }
                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];
                AudioManager._instance.PlayAudioEffect("coin");
                Effecttem effect = EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                if (Player._instance._timer <= 5f)
                {
                    AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                    Player._instance._timer = 6f;
                    return;
                }
                AudioManager._instance.PlayAudioEffect("death");
                SDKTool._instan.Vibrations(50, true);
                Player._instance.des = true;
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
                tailObj.SetActive(false);
                jiasuEffect.SetActive(false);
                ballBoom.SetActive(true);
                StartCoroutine(PlayBoom());
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                cameraMove.Init();
                cameraMove.SetShake();
                other.gameObject.GetComponent<Obstem>().restore();
            }
        }

        //进入终点
        if (other.gameObject.layer == Layer.end)
        {
            // Finishing sets des, which stops the movement routines and later trigger checks.
            // isFnish is what CheckPass and Refresh read.
            isFnish = true;
            jiasuEffect.SetActive(false);
            Player._instance.isMyEnd = true;
            Player._instance.des = true;
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
            }
            Player._instance.zhaozi.SetActive(false);
            Player._instance.caidaiEffect.SetActive(true);
            Player._instance.caidaiEffect1.SetActive(true);
            AudioManager._instance.PlayAudioEffect("caidai");
            int currentPointID = GameData._instance.GetInt("currentPointID", 0);
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                if (currentPointID == 0)
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(true);
                    // Counts completed tutorial runs in GameData.
                    int passTeachTimes = GameData._instance.GetInt("passTeachTimes", 0);
                    passTeachTimes++;
                    GameData._instance.SetInt("passTeachTimes", passTeachTimes);
                }
                else
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(false);
                }
            }            
            other.gameObject.GetComponent<Animator>().SetTrigger("isBack");
            Animation anim = GetComponent<Animation>();
            anim.Play("FlattenBall");
            End.SetActive(true);
            // In checkpoint mode the result flow starts 1.5 s later in LoadEndinpoint. In war mode
            // the rank is shown after the FlattenBall clip ends.
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                StartCoroutine(LoadEndinpoint());
            }
            else
            {
                StartCoroutine(UserData._instance.AnimListener(anim, "FlattenBall", () =>
                {
                    End.SetActive(true);
                    AIPlayer AIPlayer1 = UIControl._instance.AIPlayers[0];
                    AIPlayer AIPlayer2 = UIControl._instance.AIPlayers[1];
                    // Ranks by comparing MySpeed with each AISpeed, and ties favour the player.
                    // Example: MySpeed 10, AI1 12, AI2 8 matches the AI1 ≥ me ≥ AI2 branch, which
                    // shows rankSprites[1].
                    if (Player._instance.MySpeed >= AIPlayer1.AISpeed && AIPlayer1.AISpeed >= AIPlayer2.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];
                    }
                    else if (Player._instance.MySpeed >= AIPlayer2.AISpeed && AIPlayer2.AISpeed >= AIPlayer1.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];
                    }
                    else if (AIPlayer1.AISpeed >= AIPlayer2.AISpeed && AIPlayer2.AISpeed >= Player._instance.MySpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];
                    }
                    else if (AIPlayer1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AIPlayer2.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];
                    }
                    else if (AIPlayer2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AIPlayer1.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];
                    }
                    else
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];
                    }
                    RunDlg._instance.useTime.SetActive(true);
                    // UIControl._instance.isEnd lets only one LoadEnd countdown start, even if the
                    // end trigger is entered again.
                    if (!UIControl._instance.isEnd)
                    {
                        UIControl._instance.isEnd = true;                        
                        StartCoroutine(LoadEnd());
                    }                    
                    anim.Stop("FlattenBall");
                }));
            }
        }
        //碰到障碍物
        if (other.gameObject.layer == Layer.obstacle)
        {
            // An absorbed obstacle hit only plays the sound. The shield stays open until
            // OnTriggerExit sets _timer to 6.
            if (Player._instance._timer <= 5f)
            {
                AudioManager._instance.PlayAudioEffect("huzhaoxiaoshi");
                return;
            }
            AudioManager._instance.PlayAudioEffect("death");
            SDKTool._instan.Vibrations(50, true);
            Debug.LogError("死亡...");
            // Death flow shared with the other hit types: flag, effects, camera shake. PlayBoom
            // then runs the respawn or dialog after 1.5 s.
            Player._instance.des = true;
            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                RunDlg._instance.toEndDistance.gameObject.SetActive(true);
            }
            else
            {
                CheckpointRunDlg._instance.timeGo.speed = 0f;
                CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
            }
            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);
            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);
            cameraMove.Init();
            cameraMove.SetShake();
            StartCoroutine(PlayBoom());
        }
        // These two layers only raise the flags. Update runs the fall from the next frame.
        if (other.gameObject.layer == Layer.alivedown)//下降路段
        {
            aliveDown = true;
        }
        if (other.gameObject.layer == Layer.deathdown)//空
        {
            deathDown = true;
        }
        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = true;
            other.gameObject.GetComponent<Animator>().SetTrigger("jiguang");
        }
        // Both big-jump layers pick a random material colour and raise the matching
        // Player._instance flag. The motion itself is run by Player.
        if (other.gameObject.layer == Layer.dajumpUp)
        {
            MaterialControl._instance.RandomColor();
            Player._instance.isDaJumpUp = true;
            xianEffect.SetActive(true);
        }
        if (other.gameObject.layer == Layer.dajumpDown)
        {
            MaterialControl._instance.RandomColor();
            Player._instance.isDaJumpDown = true;
            xianEffect.SetActive(true);
        }
        if (other.gameObject.layer == Layer.basketball)
        {
            Player._instance.isCollidBall = true;
            // Only a ball moving faster than startSpeed scores. A slower hit plays the short
            // animation.
            if (Player._instance.moveSpeed > Player._instance.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketball");
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    UserData._instance.CoinNum += AppData.Instance.getSpeed / 2 * 10;
                }
                else
                {
                    // Checkpoint mode flies ten coins to pointCoinPos. isScaleCoin is one local
                    // captured by all ten completion callbacks, so overlapping arrivals start only
                    // one pulse at a time.
                    bool isScaleCoin = false;
                    Transform targetPos = pointCoinPos;
                    for (int i = 0; i < 10; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin);
                        coin0.transform.position = other.transform.position;
                        // The coin and its first child move to the UI layer and parent under the
                        // canvas, so the UI camera draws them during the flight.
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;
                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50f, 50f, 50f);
                        // World to viewport through the main camera, then viewport to world
                        // through the UI camera. The coin then appears where the hit was seen on
                        // screen, and local z is flattened to 0 on the canvas.
                        Vector3 screenPos = MainCamera.WorldToViewportPoint(coin0.transform.position);
                        coin0.transform.position = UICamera.ViewportToWorldPoint(screenPos);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0f);
                        int offsetXIndex = Random.Range(0, 5);
                        int offsetYIndex = Random.Range(0, 5);
                        List<float> list = new List<float>() { -1, -.5f, 0, .5f, 1 };
                        // Three-point Catmull-Rom path: start, a random bend point, then the
                        // target. Example: indices 0 and 3 shift the bend by (-(-1), -0.5), which
                        // is +1 in x and -0.5 in y.
                        Vector3[] vector3s = new Vector3[] { coin0.transform.position, coin0.transform.position - new Vector3(list[offsetXIndex], list[offsetYIndex], 0), targetPos.position };
                        Sequence sequence = DOTween.Sequence();
                        // Scale tweens toward 1 over 5 s, while the path finishes in 1 s. The
                        // completion callback then sets the scale to 1 directly.
                        sequence.Append(coin0.transform.DOScale(1f, 5f));
                        sequence.Append(coin0.transform.DOScale(1f, 5f));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast).SetLoops(-1);
                        var script = coin0.transform.DOPath(vector3s, 1f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
                        {
                            // Pulses the target to 1.2 and back to 1 over 0.4 s in total. The
                            // callback at the end reopens the latch for the next arrival.
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;
                                Sequence scaleSequence = DOTween.Sequence();
                                scaleSequence.Append(targetPos.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                scaleSequence.Append(targetPos.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
                                scaleSequence.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }
                            // Layer, parent and scale go back to their world values before
                            // restore, so the pooled coin is reused as a normal coin. Each arrival
                            // adds its share to GetCoinNum.
                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            coin0.transform.localScale = new Vector3(1f, 1f, 1f);
                            coin0.restore();
                            AudioManager._instance.PlayAudioEffect("coin");
                            Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed / 2;
                        });
                        script.SetEase(Ease.InOutSine);
                    }
                    // Runs as soon as the coins are spawned, before any of them arrive.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                }
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketballShort");
            }
        }
        // Same scoring flow as the basketball, with five coins in checkpoint mode and five times
        // the per-coin amount in war mode.
        if (other.gameObject.layer == Layer.football)
        {
            Player._instance.isCollidBall = true;
            if (Player._instance.moveSpeed > Player._instance.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("football");
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    UserData._instance.CoinNum += 5d * (AppData.Instance.getSpeed / 2);
                }
                else
                {
                    bool isScaleCoin = false;
                    Transform targetPos = pointCoinPos;
                    for (int i = 0; i < 5; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin);
                        coin0.transform.position = other.transform.position;
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;
                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50f, 50f, 50f);
                        Vector3 screenPos = MainCamera.WorldToViewportPoint(coin0.transform.position);
                        coin0.transform.position = UICamera.ViewportToWorldPoint(screenPos);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0f);
                        int offsetXIndex = Random.Range(0, 5);
                        int offsetYIndex = Random.Range(0, 5);
                        List<float> list = new List<float>() { -1, -.5f, 0, .5f, 1 };
                        Vector3[] vector3s = new Vector3[] { coin0.transform.position, coin0.transform.position - new Vector3(list[offsetXIndex], list[offsetYIndex], 0), targetPos.position };
                        Sequence sequence = DOTween.Sequence();
                        sequence.Append(coin0.transform.DOScale(1f, 5f));
                        sequence.Append(coin0.transform.DOScale(1f, 5f));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast).SetLoops(-1);
                        var script = coin0.transform.DOPath(vector3s, 1f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
                        {
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;
                                Sequence scaleSequence = DOTween.Sequence();
                                scaleSequence.Append(targetPos.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                scaleSequence.Append(targetPos.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
                                scaleSequence.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }
                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            coin0.transform.localScale = new Vector3(1f, 1f, 1f);
                            coin0.restore();
                            AudioManager._instance.PlayAudioEffect("coin");
                            Player._instance.GetCoinNum += (int)AppData.Instance.getSpeed / 2;
                        });
                        script.SetEase(Ease.InOutSine);
                    }
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                }
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("footballShort");
            }
        }
    }

    /// <summary>
    /// Waits 1.5 s so the explosion can play, then respawns or moves on. War mode always respawns
    /// at Player._instance.nearPos. Level 0 restarts the tutorial. Other checkpoint levels allow
    /// one relive dialog, then save progress and show the result.
    /// </summary>
    IEnumerator PlayBoom()
    {
        Debug.LogError("111复活...");
        yield return new WaitForSeconds(1.5f);
        Debug.LogError("复活...");
        ballBoom.SetActive(false);
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            //球复活
            Vector3 nearPos = Player._instance.nearPos;
            // The root gets height and depth from nearPos. nearPos.x goes to the slide parent, and
            // this transform resets to local zero under it.
            Player._instance.transform.localPosition = new Vector3(0f, nearPos.y + 0.85f, nearPos.z);
            _slideControlObj.localPosition = new Vector3(nearPos.x, 0f, 0f);
            transform.localPosition = new Vector3(0f, 0f, 0f);
            _rotateControlBall.gameObject.SetActive(true);
            //复活时出现倒计时UI
            Player._instance.daojishi.SetActive(true);
        }
        else
        {
            if (GameData._instance.GetInt("currentPointID", 0) == 0)//教学关不能复活
            {
                //停止游戏,播弹框,重新开始
                CheckpointRunDlg._instance.isDeathInteach = true;
                CheckpointRunDlg._instance.AgainTeach();
            }
            else
            {
                Debug.LogError(reliveTimes);
                //复活
                if (reliveTimes < 1)
                {
                    // The ball is shown again before either dialog, so it is visible behind the
                    // dialog.
                    _rotateControlBall.gameObject.SetActive(true);
                    UIControl._instance.ShowDlg(DlgId.reliveDlg);
                    reliveTimes++;
                }
                else
                {
                    _rotateControlBall.gameObject.SetActive(true);
                    //结束界面
                    Player._instance.player.CheckPass();
                    UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                    Refresh();
                }
            }
        }
    }
    /// <summary>
    /// Checkpoint finish flow: waits 1.5 s for the finish effects, hides them, saves progress
    /// through Player._instance.player.CheckPass, shows the result dialog and then calls Refresh.
    /// </summary>
    IEnumerator LoadEndinpoint()
    {
        yield return new WaitForSeconds(1.5f);
        End.SetActive(false);
        Player._instance.caidaiEffect1.SetActive(false);
        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Refresh();
    }
    /// <summary>
    /// Reads isFnish of the instance it is called on. When that run finished, it advances
    /// currentPointID in GameData, and MaxPointID too when the player was at the frontier. The cap
    /// is level 20.
    /// </summary>
    public void CheckPass()
    {
        int curMaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        int currentPointID = GameData._instance.GetInt("currentPointID", 0);
        if (isFnish)
        {
            // Examples: max 5 and current 5 become 6 and 6. Current 20 is stored as 20 and 20. A
            // replay with max 5 and current 2 moves current to 3 and leaves max at 5.
            if (currentPointID >= curMaxPointID)
            {
                if (currentPointID < 20)
                {
                    isOpenNext = true;
                    UserData._instance.isJiesuo = true;
                    curMaxPointID += 1;
                    currentPointID += 1;
                    GameData._instance.SetInt("MaxPointID", curMaxPointID);
                    GameData._instance.SetInt("currentPointID", currentPointID);
                }
                else
                {
                    GameData._instance.SetInt("MaxPointID", 20);
                    GameData._instance.SetInt("currentPointID", 20);
                }
            }
            else
            {
                isOpenNext = true;
                UserData._instance.isJiesuo = true;
                currentPointID += 1;
                GameData._instance.SetInt("currentPointID", currentPointID);
            }
        }
    }
    /// <summary>
    /// Runs after CheckPass. It reads the saved values back and steps them down by one, then
    /// reports the statistic only when the result is 0. For example, finishing level 0 stores
    /// currentPointID 1, and 1 - 1 = 0 triggers the report.
    /// </summary>
    public void Refresh()
    {
        int curMaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        int currentPointID = GameData._instance.GetInt("currentPointID", 0);
        if (isFnish)
        {
            curMaxPointID -= 1;
            currentPointID -= 1;
        }
        if (currentPointID == 0 && isFnish)
        {
            SDKTool._instan.UMStatistics(34, "球球向前冲通过教学关次数");
        }
    }
    /// <summary>
    /// War-mode end countdown from 5 to 0, one step per second with a sound each time. End is
    /// hidden after the first second. At 0 it sets isGame false, which freezes Update and the
    /// triggers. After 0.5 s more it hides the HUD and AI cameras and plays the result animation.
    /// </summary>
    public IEnumerator LoadEnd()
    {
        RunDlg._instance.LastTime.gameObject.SetActive(true);
        RunDlg._instance.LastTime.text = "5";
        AudioManager._instance.PlayAudioEffect("daojishi");
        yield return new WaitForSeconds(1f);
        End.SetActive(false);
        RunDlg._instance.LastTime.text = "4";
        AudioManager._instance.PlayAudioEffect("daojishi");
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "3";
        AudioManager._instance.PlayAudioEffect("daojishi");
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "2";
        AudioManager._instance.PlayAudioEffect("daojishi");
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "1";
        AudioManager._instance.PlayAudioEffect("daojishi");
        yield return new WaitForSeconds(1f);
        RunDlg._instance.LastTime.text = "0";
        AudioManager._instance.PlayAudioEffect("daojishi");
        UIControl._instance.isGame = false;
        yield return new WaitForSeconds(0.5f);
        RunDlg._instance.LastTime.gameObject.SetActive(false);
        RunDlg._instance.useTime.SetActive(false);
        Player._instance.caidaiEffect.SetActive(false);
        UIControl._instance.AIPlayers[0].AICamera.SetActive(false);
        UIControl._instance.AIPlayers[1].AICamera.SetActive(false);
        RunDlg._instance.LastInfo();
        RunDlg._instance.resultUI.gameObject.SetActive(true);
        RunDlg._instance.resultUI.Play("resultUI");
        // RunDlg.Refresh runs only after the resultUI clip has finished.
        StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", () =>
        {
            RunDlg._instance.Refresh();
        }));
    }
    /// <summary>
    /// Called every frame while slideLeft is set. It moves the slide parent left with decaying
    /// speed until the speed runs out or it reaches a lane: -4 (clamped) or the ±0.5 band around 0
    /// (snapped). A three-frame pause follows before slideLeft clears. Reaching a lane with
    /// isInPraise set shows the praise image.
    /// </summary>
    void Left()
    {
        if (Player._instance.des)
        {
            return;
        }
        // The move uses the current speed before it is decreased, so the first frame moves the
        // full ShezhiSlideSpeed.
        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.left * slideSpeed);
            slideSpeed -= slideStep;
        }
        else
        {
            // During the pause, sTimer counts frames 1, 2, 3. On the third it resets and clears
            // slideLeft, so input is blocked for three frames after each stop.
            sTimer++; if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;
                slideLeft = false;
                return;
            }
        }
        // When the speed runs out before a lane, the ball stops where it is, and slideSpeed is
        // restored for the next slide.
        if (slideSpeed <= 0f)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
        }
        // Past -4, the x is clamped to the outer left lane.
        if (_slideControlObj.transform.localPosition.x <= -4f)
        {
            _slideControlObj.transform.localPosition = new Vector3(-4f, 0f, 0f);
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
            if (isInPraise)
            {
                isInPraise = false;
                // Closer gaps give lower indices: 4 or less picks sprite 0, up to 5 sprite 1, up
                // to 6 sprite 2, up to 7 sprite 3. Above 7 the image keeps its previous sprite but
                // is still shown.
                if (praiseDis <= 4f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                }
                else if (praiseDis <= 6f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                }
                else if (praiseDis <= 7f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                }
                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                Animation anim = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                anim.Play("praiseAnima");
                StartCoroutine(UserData._instance.AnimListener(anim, "praiseAnima", () =>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));
                // Clearing both values lets the next praise trigger record a fresh distance.
                praiseDis = 0f;
                obsV = new Vector3(0f, 0f, 0f);
            }
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            // Any x in the band from -0.5 to 0.5 snaps to the centre lane. The praise selection
            // here is the same as at the outer lane.
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                slideSpeed = ShezhiSlideSpeed;
                isStop = true;
                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                    }
                    else if (praiseDis <= 6f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                    }
                    else if (praiseDis <= 7f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                    }
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                    Animation anim = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anim.Play("praiseAnima");
                    StartCoroutine(UserData._instance.AnimListener(anim, "praiseAnima", () =>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));
                    praiseDis = 0f;
                    obsV = new Vector3(0f, 0f, 0f);
                }
            }
        }
    }
    /// <summary>
    /// Mirror of Left: moves along Vector3.right, clamps at 4 and snaps inside the same centre
    /// band. Praise is handled in the same way.
    /// </summary>
    void Right()
    {
        if (Player._instance.des)
        {
            return;
        }
        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.right * slideSpeed);
            slideSpeed -= slideStep;
        }
        else
        {
            sTimer++;
            if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;
                slideRight = false;
                return;
            }
        }
        if (slideSpeed <= 0f)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
        }
        // Past 4, the x is clamped to the outer right lane.
        if (_slideControlObj.transform.localPosition.x >= 4f)
        {
            _slideControlObj.transform.localPosition = new Vector3(4f, 0f, 0f);
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
            if (isInPraise)
            {
                isInPraise = false;
                Debug.LogError("距离：" + praiseDis);
                if (praiseDis <= 4f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                }
                else if (praiseDis <= 6f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                }
                else if (praiseDis <= 7f)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                }
                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                Animation anim = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                anim.Play("praiseAnima");
                StartCoroutine(UserData._instance.AnimListener(anim, "praiseAnima", () =>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));
                praiseDis = 0f;
                obsV = new Vector3(0f, 0f, 0f);
            }
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                slideSpeed = ShezhiSlideSpeed;
                isStop = true;
                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                    }
                    else if (praiseDis <= 6f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                    }
                    else if (praiseDis <= 7f)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                    }
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);
                    Animation anim = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anim.Play("praiseAnima");
                    StartCoroutine(UserData._instance.AnimListener(anim, "praiseAnima", () =>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));
                    praiseDis = 0f;
                    obsV = new Vector3(0f, 0f, 0f);
                }
            }
        }
    }
    /// <summary>
    /// Rising half of the pad hop. The speed drops by tiaobanStep before each move. Example with
    /// 0.375 and 0.168: moves of 0.207 and 0.039, then the speed goes negative, is set to 0 and the
    /// hop switches to the falling half, for a rise of about 0.246.
    /// </summary>
    void TiaobanJump()
    {
        if (Player._instance.des)
        {
            return;
        }
        // The subtraction happens before the move, so the peak frame moves 0 rather than pulling
        // the ball down.
        tiaobanSpeed -= tiaobanStep;
        if (tiaobanSpeed <= 0f)
        {
            tiaobanSpeed = 0f;
            isTiaobanJump = false;
            isTiaobanDown = true;
        }
        transform.Translate(Vector3.up * tiaobanSpeed);
    }
    /// <summary>
    /// Falling half: the speed grows by tiaobanStep before each move (0.168, 0.336 …). Once local y
    /// is at or below 0, the ball snaps to startV3, and the speed and tTimer reset.
    /// </summary>
    void TiaobanDown()
    {
        if (Player._instance.des)
        {
            return;
        }
        tiaobanSpeed += tiaobanStep;
        transform.Translate(Vector3.down * tiaobanSpeed);
        // Snapping to startV3 also undoes any overshoot below 0 from the last step.
        if (transform.localPosition.y <= 0f)
        {
            transform.localPosition = startV3;
            Player._instance.tTimer = 0f;
            tiaobanSpeed = shezhiTiaobanSpeed;
            isTiaobanJump = false;
            isTiaobanDown = false;
        }
    }
    /// <summary>
    /// Rising half of the normal hop. With 0.75 and 0.05 the moves are 0.70, 0.65 … 0.05, about
    /// 5.25 in total, after which the speed reaches 0 and down is raised.
    /// </summary>
    void Jump()
    {
        if (Player._instance.des)
        {
            return;
        }
        // The step comes off before the move, so the first frame already moves less than
        // ShezhiJumpSpeed.
        jumpSpeed -= jumpStep;
        if (jumpSpeed <= 0f)
        {
            jumpSpeed = 0f;
            jump = false;
            down = true;
        }
        transform.Translate(Vector3.up * jumpSpeed);
    }
    /// <summary>
    /// Falling half: the speed grows by jumpStep each frame, so the fall mirrors the rise. The ball
    /// lands when local y is at or below 0.1.
    /// </summary>
    void Down()
    {
        if (Player._instance.des)
        {
            return;
        }
        jumpSpeed += jumpStep;
        transform.Translate(Vector3.down * jumpSpeed);
        // The landing test uses 0.1 rather than 0 as a tolerance. On landing the ball snaps to
        // startV3 and the jump speed is restored for the next hop.
        if (transform.localPosition.y <= 0.1f)
        {
            transform.localPosition = startV3;
            jumpSpeed = ShezhiJumpSpeed;
            jump = false;
            down = false;
        }
    }
}
