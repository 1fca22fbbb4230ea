/*
 * Drives the player ball every frame: forward travel, touch steering, normal jumps, the daTiao big
 * jump with its rebound, speed gears read from IncreaseSpeedConfig, the timed _isR state, and
 * death and revive. Update runs the running modes (endless, same-ball, word) only while alive and
 * Time.timeScale is 1; the jump mode only gets steering. LateUpdate then runs the huzhao timer,
 * the _isR sequence and the tail visibility. The methods share their state through fields:
 * grounded, groundedDown, jumpSpeed2 and downNum pass a jump from rising to falling, and
 * increaseNum3 and increaseNum4 carry the current and target speed between IncreaseSpeed,
 * IncreaseSpeed2 and Deceleration. Awake must run before anything moves the camera, because
 * ReviveBack later restores the camera from the values Awake captured.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.UI.Image;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awakened PlayerControl through this
    /// static field.
    /// </summary>
    public static PlayerControl _instance;
    /// <summary>
    /// LateUpdate adds Time.deltaTime to this while endless mode is playing, and shows huzhao only
    /// while the total is 5 or less. This class only ever increases it.
    /// </summary>
    [Header("无尽模式下无敌时间")]
    public float InvincibleTime;
    [Header("无敌罩子")]
    public GameObject huzhao;
    [Header("无尽模式下大招释放时显示的摄像机")]
    public Camera R_camera;
    [Header("大招触发盒子")]
    public GameObject PropCollision;
    [Header("大招特效显示")]
    public GameObject R_Effect;
    [Header("大招释放速度线")]
    public GameObject R_suduxian;
    /// <summary>
    /// While true, LateUpdate runs the timed sequence. It is cleared when _rTimer reaches 7, and
    /// also on Death and ReviveBack.
    /// </summary>
    [Header("是否正在释放大招")]
    public bool _isR;
    /// <summary>
    /// Seconds since _isR began. The 5 s and 7 s marks in LateUpdate key off it, and it is zeroed
    /// whenever _isR ends.
    /// </summary>
    [Header("大招持续时间")]
    public float _rTimer;
    [Header("球球皮肤组")]
    public List<GameObject> _players;
    public CameraMove _cameraMove;
    #region Object
    [Header("死亡粒子特效颜色")]
    public ParticleSystem boom;//死亡粒子特效颜色
    [Header("是否开启无敌")]
    public bool invincible;
    /// <summary>
    /// Kept equal to playerSpeed by every speed ramp, so LateUpdate can restore playerSpeed from it
    /// when the _isR sequence ends.
    /// </summary>
    [Header("存储球的速度")]
    public float ballSpeed;
    [Header("球向前的整体速度")]
    public float playerSpeed = 40;
    [Header("旋转的球")]
    public GameObject RotateBall;
    [Header("球")]
    public GameObject Ball;
    [Header("球，模型不同，在0到36用不同的模型")]
    public GameObject player01;
    [Header("球3")]
    public GameObject Ball3;
    [Header("球父节点")]
    public GameObject Ball2;
    [Header("向前运动的开关")]
    public bool SwitchMove = false;
    [Header("摄像机")]
    public GameObject mCamera;//摄像机
    #endregion
    #region Variable declaration
    [Header("球转动的速度")]
    public float rotationSpeed = 20;
    /// <summary>
    /// The camera's local height at Awake. Update adds a fraction of the ball's height to it each
    /// frame, so the camera rises with jumps.
    /// </summary>
    private float mCamera_Y;
    /// <summary>
    /// Rebuilt by BallJump2 from the gear's PlayerSpeed. LateUpdate hides Tail2 while this clip
    /// plays.
    /// </summary>
    public string animName = "BallJump20";
    [Header("球转左右移动的速度")]
    public float _speed = 0.01f;
    [Header("球跳越的速度")]
    public float jumpSpeed1 = 0.4f;
    /// <summary>
    /// The current per-frame upward step of a normal jump. It starts at jumpSpeed1, shrinks by
    /// acceleration*deltaTime each frame in Jump, and is reset to jumpSpeed1 on every takeoff and
    /// landing.
    /// </summary>
    private float jumpSpeed2 = 0.4f;
    [Header("球左右移动的边界")]
    public float border = 2;
    [Header("摄像机左右移动的边界")]
    public float borderCamera = 0.25f;
    /// <summary>
    /// This is the rate at which the jump step shrinks. A larger value ends the rise sooner, which
    /// is why a smaller value gives a higher jump. IncreaseSpeed overwrites it from config in every
    /// mode.
    /// </summary>
    [Header("球跳越的高度，数值越小，越高")]
    public float acceleration = 1.1f;
    [Header("是否在地面上，只有在地面上才可以跳越")]
    public bool grounded = true;
    /// <summary>
    /// Set by Jump at the top of a rise. Together with grounded it makes Update call Down until the
    /// ball lands.
    /// </summary>
    public bool groundedDown = false;
    /// <summary>
    /// The fall step in Down. It grows each frame and is reset to 0 on landing.
    /// </summary>
    private float downNum = 0;
    [Header("死亡")]
    public bool death = false;
    [Header("死亡特效")]
    public GameObject SiWang;
    [Header("速度线")]
    public GameObject xian_liuguang;
    [Header("球跳下降的速度")]
    public float dowmSpeed = 0.8f;
    /// <summary>
    /// The target speed of the current gear. It is restored into rotationSpeed after a rebound and
    /// after the BallJump2 clip, and Deceleration falls back to it in endless mode.
    /// </summary>
    public int increaseNum4 = 30;
    /// <summary>
    /// The camera's full local start position. ReviveBack reuses its y and z but puts x back to 0.
    /// </summary>
    private Vector3 mCameraStart;
    public Animation BallAnin;
    [Header("实时跑动的分数")]
    public int score = 0;

    [Header("速度档位")]
    public int gearPosition = 0;
    [Header("档位")]
    public int gearIndex = 0;

    #region 临时使用
    [Header("改变颜色的参数")]
    public ChangeColour changeColour;
    [Header("拖尾")]
    public List<GameObject> Tail;
    [Header("用一个中间变量来解决复活的时候拖尾的BUG")]
    public GameObject Tail2;
    public GameObject TailParent;

    [Header("速度特效")]
    public List<ParticleSystem> suDuXian;
    private bool isGearSpeedUp = false;
    /// <summary>
    /// The working speed value. It ramps by 0.25 per frame toward increaseNum4, jumps up in
    /// IncreaseSpeed2 and decays in Deceleration. Death and ReviveBack zero it, so the next run
    /// ramps up from a standstill.
    /// </summary>
    public float increaseNum3;
    private int increaseNum5 = 12;
    /// <summary>
    /// The checkpoint-mode ramp value. It is zeroed in Info and whenever Update finds the player
    /// dead or the game paused.
    /// </summary>
    private float increaseNum6;
    /// <summary>
    /// The gear index 0..12 chosen by IncreaseSpeed from gearPosition. It also indexes the config
    /// for speed, jump values and the BallJump clip name.
    /// </summary>
    public int increaseId = 0;
    [Header("改变触发距离")]
    public bool ChangeTriggerDistance = true;

    [Header("速度线的速度")]
    public List<Animator> xianlist;
    public Text testaa;
    [Header("加速")]
    public int IncreaseNum = 20;
    /// <summary>
    /// True while a button boost decays. Update skips IncreaseSpeed during that time so the gear
    /// ramp cannot overwrite the boosted speed.
    /// </summary>
    private bool isSpeedUp;
    [Header("减速每针")]
    public float DecelerationNum = 0.15f;

    /// <summary>
    /// The rotation axis for this frame. Move sets it from the swipe direction, and Update rotates
    /// about it and then resets it to v4 (the x axis). A tilt therefore affects only the frame
    /// after the swipe that set it.
    /// </summary>
    private Vector3 v3 = new Vector3(1, 0, 0);
    private Vector3 v4 = new Vector3(1, 0, 0);

    /// <summary>
    /// The three bounce heights that Rebound1 steps through after a big-jump landing: up to 0.5,
    /// down to 0, up to 0.3, then down to 0 again.
    /// </summary>
    private Vector3 reboundV1 = new Vector3(0, 0.5f, 0);
    private Vector3 reboundV2 = new Vector3(0, 0, 0);
    private Vector3 reboundV3 = new Vector3(0, 0.3f, 0);
    [Header("大跳的数据")]
    public DaTiao daTiaoInfo;

    /// <summary>
    /// The largest local distance the ball moves per frame in each Rebound1 stage.
    /// </summary>
    [Header("反弹的速度")]
    private float reboundSpeed = 0.15f;
    /// <summary>
    /// These four flags form a sequence where at most one stage is active at a time. DaDown starts
    /// stage 1, DaJump clears all of them, and each stage hands over to the next on arrival.
    /// </summary>
    private bool rebound1 = false;
    private bool rebound2 = false;
    private bool rebound3 = false;
    private bool rebound4 = false;

    #endregion
    #region 关卡
    /// <summary>
    /// While true, CheckpointIncrease ramps speed up from increaseNum6. Info and the dead or paused
    /// branch of Update re-arm it.
    /// </summary>
    [Header("关卡模式中是否加速")]
    private bool CheckpointAddSpeed = false;
    [Header("关卡模式过关后是否慢慢减速")]
    public bool checkpoinDelSpeed = false;

    [Header("跳跃关卡的球")]
    public GameObject jumpBall;
    [Header("跳跃关卡的球2")]
    public GameObject jumpBall2;
    [Header("跳跃关卡的球2")]
    public GameObject jumpBall3;
    [Header("开始放一个起始点")]
    public GameObject jumpStartPoint;
    #endregion
    #region DOTween  
    [Header("是否正在改变颜色")]
    public bool changeIng = false;
    #endregion
    #region
    /// <summary>
    /// Z positions written at takeoff (vv1, in btnJum) and at landing (vv2, in Down). This class
    /// only writes them.
    /// </summary>
    private float vv1 = 0;
    private float vv2 = 0;
    #endregion
    #region 广告
    [Header("多少秒内死亡不弹插屏")]
    public bool haveAdTime = false;
    /// <summary>
    /// Frame counter for TimeGo. Each 60 frames adds one to time2.
    /// </summary>
    int time1 = 0;
    public int time2 = 0;
    #endregion
    /// <summary>
    /// Kept so StopShowDieCoroutine can cancel a pending ShowDie before its dialog appears.
    /// </summary>
    private Coroutine showDieCoroutine;
    [Header("灯光")]
    public GameObject dengGuang;
    [Header("雪花")]
    public GameObject xueHua;
    /// <summary>
    /// Grows by 1 each LateUpdate frame once _rTimer passes 5 s. It is used, capped at 200, as
    /// R_Effect's local z, and reset to 0 when the sequence ends.
    /// </summary>
    private float _addSpeed;
    private float distance2;
    private float velocity;
    private float changeValue = 0.005f;
    #endregion
    /// <summary>
    /// Captures the camera's local height and start position before Update or ReviveBack move the
    /// camera.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        mCamera_Y = mCamera.transform.localPosition.y;
        mCameraStart = mCamera.transform.localPosition;
    }
    /// <summary>
    /// Selects the skin in _players whose index is AppData.Instance.curTank - 1, treating curTank
    /// as 1-based. For example, curTank 3 enables _players[2] only; a value of 0 or one above the
    /// count enables none. It then resets the color materials to their first palette entries.
    /// </summary>
    private void OnEnable()
    {
        huzhao.SetActive(false);
        R_camera.gameObject.SetActive(false);
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
                _players[i].SetActive(true);
            else
                _players[i].SetActive(false);
        }

        dengGuang.SetActive(true);
        ShowJumpInfo(false);
        SiWang.SetActive(false);
        xian_liuguang.SetActive(false);
        // Re-arms the jump step so the first jump after enabling starts at full strength.
        jumpSpeed2 = jumpSpeed1;
        changeColour.MaterialTwo[0].color = changeColour.ColorNum1[0];
        // The second material takes its first color from ColorNum2 in endless mode and from
        // themeColorNum in every other mode, which matches the palette split in ChangeColourIng2.
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            changeColour.MaterialTwo[1].color = changeColour.ColorNum2[0];
        }
        else
        {
            changeColour.MaterialTwo[1].color = changeColour.themeColorNum[0];
        }
    }

    public void Hide()
    {
        dengGuang.SetActive(false);
    }

    /// <summary>
    /// Repeats the skin selection from OnEnable, then starts forward movement. ShowPlayer hides the
    /// plain ball mesh and player01 so only the chosen skin shows.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
                _players[i].SetActive(true);
            else
                _players[i].SetActive(false);
        }

        SwitchMove = true;
        ShowPlayer();
    }

    private void Update()
    {
        // Nothing in Update runs until UserData exists, since the texture, mode checks and speed
        // config all go through it.
        if (UserData._instance != null)
        {
            if (UserData._instance.ballTexture != null)
                UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.SameBallGame || UIControl._instance.gameMode == GameMode.WordGame)
            {
                // Time.timeScale is compared to exactly 1, so any pause, including the teaching
                // pause LateUpdate sets to 0, freezes all movement and ramps.
                if (!death && Time.timeScale == 1)
                {
                    TimeGo();
                    if (SwitchMove)
                    {
                        CheckTeaching();
                        // The gear ramp is skipped during a button boost or a big jump, so it
                        // cannot overwrite the speed those set.
                        if (!isSpeedUp && !daTiaoInfo.daTiao)
                        {
                            IncreaseSpeed();
                        }
                        Deceleration();
                        PlayerDown();
                        PlayerUp();
                        if (UIControl._instance.gameMode == GameMode.EndlessGame)
                        {
                            // Endless mode only pins the second material's color each frame. Other
                            // modes also run the timer that picks new color targets.
                            ChangeRandom();
                        }
                        else
                        {
                            ChangeColourIng();
                        }
                        Rebound1();
                        ScoreIng();
                        onCheckpoinDelSpeed();
                        // Runs every frame of normal play. It keeps SiWang hidden and the plain
                        // meshes off even if something enabled them.
                        SiWang.SetActive(false);
                        ShowPlayer();

                        // Moves forward along local z at playerSpeed units per second. For
                        // example, at 40 and 60 fps that is about 0.67 units per frame.
                        transform.Translate(new Vector3(0, 0, 1) * playerSpeed * Time.deltaTime);
                        // Rotates about the axis Move chose on the previous frame, then puts the
                        // default x axis back before Move runs again.
                        RotateBall.transform.Rotate(v3 * rotationSpeed, Space.Self);
                        v3 = v4;

                        Move();
                    }
                    // The camera follows the ball's height at 30% for normal jumps and 35% for big
                    // jumps. For example, with ball y = 2 and mCamera_Y = 3, the camera sits at
                    // 3.6 or 3.7.
                    float y = 0;
                    if (!daTiaoInfo.daTiao)
                    {
                        y = Ball.transform.localPosition.y * .3f + mCamera_Y;
                    }
                    else
                    {
                        y = Ball.transform.localPosition.y * .35f + mCamera_Y;
                    }
                    mCamera.transform.localPosition = new Vector3(mCamera.transform.localPosition.x, y, mCamera.transform.localPosition.z);

                    // The keyboard jump fires only when the ball's y is exactly 0, which is
                    // stricter than the 0.2 tolerance btnJum allows.
                    if (Input.GetKeyDown(KeyCode.W))
                    {
                        if (Ball.transform.localPosition.y == 0)
                        {
                            AudioManager._instance.PlayAudioEffect("Jump");
                            daTiaoInfo.daTiao = false;
                            jumpSpeed2 = jumpSpeed1;
                            grounded = false;

                        }
                    }
                    // Normal jumps go through Jump while rising, then Down once Jump has set both
                    // grounded and groundedDown. A big jump rises in DaJump until it sets
                    // grounded, and DaDown handles everything after that.
                    if (!daTiaoInfo.daTiao)
                    {
                        if (!grounded)
                        {
                            Jump();
                        }
                        if (groundedDown && grounded)
                        {
                            Down();
                        }
                    }
                    else if (!grounded)
                    {
                        DaJump();
                    }
                    else
                    {
                        DaDown();
                    }
                }
                else
                {
                    // Dead or paused: the checkpoint ramp is re-armed from zero, so in checkpoint
                    // modes the speed climbs back up from 0.25 after resuming.
                    increaseNum6 = 0;
                    CheckpointAddSpeed = true;
                }
            }
            else if (JumpBallInfo._instance != null && !JumpBallInfo._instance.die && JumpBallInfo._instance.jumpIng && Time.timeScale == 1)
            {
                Move();
                xueHua.transform.position = transform.position;
            }
        }

    }

    /// <summary>
    /// Runs after Update each frame. It shows huzhao, runs the _isR sequence and keeps Tail2 in
    /// step with the ball, all skipped while dead or paused.
    /// </summary>
    private void LateUpdate()
    {
        if (!death && Time.timeScale == 1)
        {


            if (UIControl._instance.gameMode == GameMode.EndlessGame && UserData._instance.isPlaying)
            {
                InvincibleTime += Time.deltaTime;
                if (InvincibleTime <= 5)
                {
                    huzhao.SetActive(true);
                }
                else
                {
                    huzhao.SetActive(false);
                }
            }
            else
            {
                huzhao.SetActive(false);
            }

            #region 大招功能
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
            {
                // At z 100 or beyond in endless mode, when _isR is off and _RteachTimes is 0, it
                // pauses the game and shows the teaching objects. The pause also stops this check
                // from running again while the game stays paused.
                if (transform.position.z >= 100 && !_isR && AppData.Instance._RteachTimes == 0)
                {
                    Debug.Log("教学");
                    Time.timeScale = 0;
                    foreach (GameObject item in RunIngDlg2._instance.R_teachObjs)
                    {
                        item.SetActive(true);
                    }
                    UserData._instance.isR_teach = true;
                }
            }
            // Keeps PropCollision centered at x 0, at R_Effect's height and 5 units behind it.
            // This runs every frame whether or not _isR is set.
            PropCollision.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z - 5);
            if (_isR)//大招
            {
                // The overlay darkens by 0.01 alpha per frame until it reaches 0.4. After 5 s it
                // fades by 0.02 per frame, so both can run within one frame.
                if (RunIngDlg2._instance.Mengban.color.a < 0.4f)
                {
                    RunIngDlg2._instance.Mengban.color += new Color(0f, 0f, 0f, 0.01f);
                }
                _rTimer += Time.deltaTime;
                if (_rTimer >= 5)
                {
                    if (RunIngDlg2._instance.Mengban.color.a > 0)
                    {
                        RunIngDlg2._instance.Mengban.color -= new Color(0f, 0f, 0f, 0.02f);
                    }
                    // _addSpeed is increased before it is used, so R_Effect's local z goes 1, 2, 3
                    // and so on until it is held at 200.
                    R_Effect.transform.localPosition = new Vector3(0, 0, (_addSpeed += 1f) >= 200 ? 200 : _addSpeed);  //相对自己的局部坐标移动)
                    // Pulls R_Effect's world x toward 0 by 1 per frame and stops at 0. For
                    // example, 2.5 becomes 1.5, then 0.5, then 0 instead of -0.5.
                    if (R_Effect.transform.position.x > 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x - 1, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x <= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        }
                    }
                    if (R_Effect.transform.position.x < 0)
                    {
                        R_Effect.transform.position = new Vector3(R_Effect.transform.position.x + 1, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        if (R_Effect.transform.position.x >= 0)
                        {
                            R_Effect.transform.position = new Vector3(0, R_Effect.transform.position.y, R_Effect.transform.position.z);
                        }
                    }
                }
                // At 7 s the sequence is torn down, the overlay is reset to transparent, and
                // playerSpeed returns to the speed saved in ballSpeed.
                if (_rTimer >= 7)
                {
                    RunIngDlg2._instance.Mengban.gameObject.SetActive(false);
                    RunIngDlg2._instance.Mengban.color = new Color(0, 0, 0, 0);
                    playerSpeed = ballSpeed;
                    R_Effect.SetActive(false);
                    PropCollision.SetActive(false);
                    R_suduxian.SetActive(false);
                    _isR = false;
                    _rTimer = 0;
                    _addSpeed = 0;
                    R_camera.gameObject.SetActive(false);
                }
            }
            #endregion
            #region 拖尾关联
            // Tail2 is hidden in the jump mode, during a big jump, and while the animName clip
            // plays. Otherwise it is shown.
            if (Tail2 != null)
            {
                if (UIControl._instance.gameMode == GameMode.JumpGame)
                {
                    Tail2.SetActive(false);
                }
                else
                {
                    if (!daTiaoInfo.daTiao)
                    {
                        if (BallAnin.IsPlaying(animName))
                        {
                            Tail2.SetActive(false);
                        }
                        else
                        {
                            Tail2.SetActive(true);
                        }
                    }
                    else
                    {
                        Tail2.SetActive(false);
                    }
                }

                // Near the ground (y 0.2 or lower) and when the "BallJump" clip is not playing,
                // the tail is placed under the ball's x at height 0.
                if (Ball.transform.localPosition.y <= 0.2f)
                {
                    if (!BallAnin.IsPlaying("BallJump"))
                        Tail2.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Steers only with exactly one touch that moved this frame; any other touch state resets the
    /// rotation axis. The offset is deltaPosition.x*_speed. For example, a 20-pixel drag at _speed
    /// 0.008 moves 0.16 and tilts the axis to (0.5, 0.5, -0.5).
    /// </summary>
    void Move()
    {
        float y = Ball.transform.localPosition.y;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                float x = (Input.GetTouch(0).deltaPosition * _speed).x;
                float TEST = x * 0.00125f;
                if (x < 0)
                {
                    v3 = new Vector3(0.5f, 0.5f, 0.5f);
                }
                if (x > 0)
                {
                    v3 = new Vector3(0.5f, 0.5f, -0.5f);
                }
                // This dead-zone check comes after the two tilt checks, so drags within ±0.03
                // override the tilt back to the plain x axis.
                if (x <= 0.03 && x >= -0.03)
                {
                    v3 = new Vector3(1, 0, 0);
                }
                // Moves only when heading inward or still inside border. The hard clamp at ±2
                // below applies whatever border is set to.
                if (x < 0 && Ball.transform.localPosition.x > -border || x > 0 && Ball.transform.localPosition.x < border)
                {
                    Ball.transform.Translate(x, 0, 0, Space.Self);

                    if (Ball.transform.localPosition.x > 2)
                    {
                        Ball.transform.localPosition = new Vector3(2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }
                    if (Ball.transform.localPosition.x < -2)
                    {
                        Ball.transform.localPosition = new Vector3(-2, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
                    }
                    // The camera follows the ball's x at 0.75 in the jump mode and at 0.5
                    // otherwise. For example, ball x 2 gives camera x 1.5 or 1.
                    if (UIControl._instance.gameMode == GameMode.JumpGame)
                    {
                        mCamera.transform.localPosition = new Vector3(Ball.transform.localPosition.x * 0.75f, mCamera.transform.localPosition.y, mCamera.transform.localPosition.z);
                    }
                    else
                    {
                        mCamera.transform.localPosition = new Vector3(Ball.transform.localPosition.x * 0.5f, mCamera.transform.localPosition.y, mCamera.transform.localPosition.z);
                    }
                }
                else
                {
                    // When blocked at an edge, the ball is snapped exactly onto border with the
                    // height read at entry, and its local z is set to 0.
                    if (Ball.transform.localPosition.x >= border)
                    {
                        Ball.transform.localPosition = new Vector3(border, y, 0);
                    }
                    if (Ball.transform.localPosition.x <= -border)
                    {
                        Ball.transform.localPosition = new Vector3(-border, y, 0);
                    }
                }
                if (TEST < 0)
                {
                    if (mCamera.transform.localPosition.x > -borderCamera)
                    {
                        cameraMove("left");
                    }
                    else
                    {
                    }
                }
                if (TEST > 0)
                {
                    if (mCamera.transform.localPosition.x < borderCamera)
                    {
                        cameraMove("right");
                    }
                    else { }

                }
            }
            else
            {
                v3 = new Vector3(1, 0, 0);
            }
        }
        else
        {
            v3 = new Vector3(1, 0, 0);
        }

        // Mirrors the ball's lateral position onto the jump-mode player. The two-argument Vector3
        // constructor leaves y and z at 0.
        if (JumpBallInfo._instance != null)
        {
            JumpBallInfo._instance.player.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0);
        }
    }
    void cameraMove(string str)
    {

    }

    /// <summary>
    /// Each frame the step shrinks first, then the ball rises by twice the step. For example, with
    /// jumpSpeed1 0.4, acceleration 1.1 and dt 1/60, the step becomes about 0.382 and y rises by
    /// about 0.763. Once the step reaches 0, after about 0.36 s here, it sets both grounded flags
    /// so Update switches to Down.
    /// </summary>
    void Jump()
    {
        rotationSpeed = 10;
        jumpSpeed2 -= acceleration * Time.deltaTime;
        float float02 = Ball.transform.localPosition.y + jumpSpeed2;
        Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, float02 + jumpSpeed2, 0);
        if (jumpSpeed2 <= 0)
        {
            jumpSpeed2 = jumpSpeed1;
            groundedDown = true;
            grounded = true;
        }
    }

    /// <summary>
    /// The fall step grows by acceleration*deltaTime each frame until y is 0.1 or lower. Then the
    /// ball is snapped to 0, the jump state is reset, and rotationSpeed returns to the current ramp
    /// speed.
    /// </summary>
    void Down()
    {
        if (Ball.transform.localPosition.y > 0.1f)
        {
            downNum += acceleration * Time.deltaTime;
            float float02 = Ball.transform.localPosition.y - downNum;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, float02, 0);
        }
        else
        {
            vv2 = this.transform.localPosition.z;
            daTiaoInfo.daTiao = false;
            rotationSpeed = increaseNum3;
            downNum = 0;
            grounded = true;
            jumpSpeed2 = jumpSpeed1;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
            groundedDown = false;
        }
    }

    /// <summary>
    /// jumpSpeed33 and downNum33 play the same roles for the big jump that jumpSpeed2 and downNum
    /// play for a normal jump. 0.13 is the starting step.
    /// </summary>
    float jumpSpeed33 = 0.13f;
    float downNum33 = 0;
    /// <summary>
    /// Clears any rebound still running so it cannot fight the new rise. If DaTiaoUpOrDown is set,
    /// it also lifts the whole player through PlayerUp. The ball climbs by twice the shrinking
    /// step, and when the step reaches 0, grounded hands control to DaDown.
    /// </summary>
    void DaJump()
    {
        rebound1 = false;
        rebound2 = false;
        rebound3 = false;
        rebound4 = false;
        if (daTiaoInfo.DaTiaoUpOrDown)
        {
            upPlayer = true;
        }
        rotationSpeed = 10;
        jumpSpeed33 -= acceleration * Time.deltaTime;
        float float02 = Ball.transform.localPosition.y + jumpSpeed33;
        Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, float02 + jumpSpeed33, 0);
        if (jumpSpeed33 <= 0)
        {
            grounded = true;
            jumpSpeed33 = 0.13f;
        }
    }

    /// <summary>
    /// Falls by twice the growing step. If DaTiaoUpOrDown is false, it also lowers the whole player
    /// through PlayerDown. Landing at y 0.1 or lower vibrates, spawns pool item 2 at the player,
    /// plays the landing sound, starts the rebound and ends the big jump.
    /// </summary>
    void DaDown()
    {
        if (!daTiaoInfo.DaTiaoUpOrDown)
        {
            downPlayer = true;
        }
        rotationSpeed = 10;
        if (Ball.transform.localPosition.y > 0.1f)
        {
            downNum33 += acceleration * Time.deltaTime;
            float float02 = Ball.transform.localPosition.y - downNum33;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, float02 - downNum33, 0);
        }
        else
        {
            SDKTool._instan.Vibrations(200);
            OtherPool._instance.Create(2, this.transform);
            AudioManager._instance.PlayAudioEffect("GroundDown");
            rebound1 = true;
            daTiaoInfo.daTiao = false;
            downNum33 = 0;
            grounded = true;
            jumpSpeed33 = 0.13f;
            Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        }
    }

    /// <summary>
    /// These move the root transform rather than Ball, so the whole run shifts toward
    /// daTiaoInfo.downNum.
    /// </summary>
    bool upPlayer = false;
    bool downPlayer = false;
    float downNum44 = 0;
    float downNum55 = 0.1f;
    /// <summary>
    /// The step starts at 0.1 and shrinks by 0.15 per second, while the player rises by twice the
    /// step. After about 0.67 s the step reaches 0 and y is set to daTiaoInfo.downNum, whatever
    /// height was reached.
    /// </summary>
    private void PlayerUp()
    {
        if (upPlayer)
        {
            downNum55 -= 0.15f * Time.deltaTime;
            float float02 = this.transform.localPosition.y + downNum55;
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, float02 + downNum55, this.transform.localPosition.z);
            if (downNum55 <= 0)
            {
                upPlayer = false;
                downNum55 = 0.1f;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, daTiaoInfo.downNum, this.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Lowers the player by twice a step that grows by 1 per second, until y is at or below
    /// daTiaoInfo.downNum. It then places y exactly on that value.
    /// </summary>
    public void PlayerDown()
    {
        if (downPlayer)
        {
            if (this.transform.localPosition.y > daTiaoInfo.downNum)
            {
                downNum44 += 1f * Time.deltaTime;
                float float02 = this.transform.localPosition.y - downNum44;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, float02 - downNum44, this.transform.localPosition.z);

            }
            else
            {
                downPlayer = false;
                downNum44 = 0;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, daTiaoInfo.downNum, this.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Each stage uses MoveTowards at reboundSpeed per frame, which lands exactly on its target, so
    /// the zero-distance test does fire. The stage blocks run in order within one call, so the next
    /// stage starts moving in the same frame. From 0 to 0.5 takes four frames: 0.15, 0.30, 0.45,
    /// then 0.5. Each stage also pulls local z to 0.
    /// </summary>
    private void Rebound1()
    {

        if (rebound1)
        {
            reboundV1 = new Vector3(Ball.transform.localPosition.x, 0.5f, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV1, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV1).magnitude <= 0)
            {

                rebound1 = false;
                rebound2 = true;
            }
        }
        if (rebound2)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV2, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = true;
                rebound4 = false;
            }
        }
        if (rebound3)
        {
            reboundV3 = new Vector3(Ball.transform.localPosition.x, 0.3f, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV3, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV3).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = true;
            }
        }
        if (rebound4)
        {
            reboundV2 = new Vector3(Ball.transform.localPosition.x, 0, 0);
            Ball.transform.localPosition = Vector3.MoveTowards(Ball.transform.localPosition, reboundV2, reboundSpeed);
            if ((Ball.transform.localPosition - reboundV2).magnitude <= 0)
            {
                rebound1 = false;
                rebound2 = false;
                rebound3 = false;
                rebound4 = false;
                Ball.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, Ball.transform.localPosition.z);
                // After the last bounce, rotation goes back to the gear speed that the jumps had
                // lowered to 10.
                rotationSpeed = increaseNum4;
            }
        }
    }
    /// <summary>
    /// The button jump is allowed up to 0.2 above the ground, so a tap just before a landing
    /// finishes starts a new jump. Clearing groundedDown stops Down from running in the same frames
    /// as Jump.
    /// </summary>
    public void btnJum()
    {
        vv1 = this.transform.localPosition.z;
        if (Ball.transform.localPosition.y <= 0.2f)
        {
            jumpSpeed2 = jumpSpeed1;
            AudioManager._instance.PlayAudioEffect("Jump");
            groundedDown = false;
            grounded = false;
        }
    }

    /// <summary>
    /// Stops the _isR state and the pause button first, then zeroes increaseNum3 so the next run
    /// ramps from zero. It sets death, which stops Update and LateUpdate from moving anything.
    /// </summary>
    public void Death()
    {
        UserData._instance.isPlaying = false;
        R_Effect.SetActive(false);
        PropCollision.SetActive(false);
        R_suduxian.SetActive(false);
        _isR = false;
        _rTimer = 0;
        R_camera.gameObject.SetActive(false);
        RunIngDlg2._instance.PauseBtn.SetActive(false);
        increaseNum3 = 0;

        SDKTool._instan.Vibrations(200);
        RotateBall.transform.localRotation = Quaternion.Euler(-76, 0, 0);
        player01.transform.localRotation = Quaternion.Euler(0, 0, 0);

        AudioManager._instance.SoptBGAudio();
        AudioManager._instance.PlayAudioEffect("death");

        death = true;
        player01.SetActive(false);
        Ball.SetActive(false);
        SiWang.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 1.34f, 0);
        xian_liuguang.SetActive(false);


        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
        }
        else
        {
            // SiWang is switched off and back on so it goes through activation again at the ball's
            // x on every death.
            SiWang.SetActive(false);
            SiWang.SetActive(true);

            _cameraMove.Init();
            _cameraMove.SetShake();
        }
        // Normally the revive or result dialog appears after ShowDie's delay. When isReturn is
        // set, the game goes straight to the main menu or the level menu, and the road is cleared.
        if (!RunIngDlg2._instance.isReturn)
        {
            showDieCoroutine = StartCoroutine(ShowDie());
        }
        else
        {
            if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WarMode)
            {
                UIControl._instance.ShowDlg(DlgId.mainDlg);
            }
            else
            {
                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
            }
            Road.Instance.desAll();
        }
    }

    /// <summary>
    /// Revives in place without resetting the position. It restores Time.timeScale to 1 so Update
    /// and LateUpdate resume.
    /// </summary>
    public void InSituRevive()
    {
        Ball.SetActive(true);
        ShowPlayer();
        SiWang.SetActive(false);
        death = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Does a full reset through ReviveBack. With change true the player stays dead after the
    /// reset, so Update and LateUpdate keep doing nothing until something clears death.
    /// </summary>
    public void Revive(bool change = false)
    {
        score = 0;
        ReviveBack();
        if (change)
        {
            death = true;
        }
        else
        {
            death = false;
        }

        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            Ball.SetActive(false);
        }
        else
            Ball.SetActive(true);
    }

    public void CheckpointRevive()
    {
        score = 0;
        ReviveBack();
    }

    /// <summary>
    /// Resets all run state, then clears and reinitializes the road before placing the player back
    /// at z -16. The old Tail2 is destroyed and a new one is made from Tail[_tailIndex], so the
    /// tail starts with no trail from the previous run.
    /// </summary>
    public void ReviveBack()
    {
        UserData._instance.isR_teach = false;
        R_Effect.SetActive(false);
        PropCollision.SetActive(false);
        R_suduxian.SetActive(false);
        _rTimer = 0;
        _isR = false;
        UserData._instance.isPass = false;
        increaseNum3 = 0;
        gearIndex = 0;
        Road.Instance.ShowMaxScore();

        invincible = false;
        checkpoinDelSpeed = false;
        daTiaoInfo.downNum = 0;
        Road.Instance.downNum = 0;
        score = 0;
        Road.Instance.desAll();
        Road.Instance.InitInfo();

        #region Pos复位
        transform.position = new Vector3(0, 0, -16);
        SiWang.SetActive(false);
        Ball.transform.localPosition = new Vector3(0, 0, 0);
        // Sets Ball's world position to the start point as well. The local reset right after this
        // then places Ball exactly on its parent.
        Ball.transform.position = new Vector3(0, 0, -16);
        if (Tail2 != null)
        {
            Destroy(Tail2);
        }
        GameObject obj = Instantiate(Tail[AppData.Instance._tailIndex]);
        obj.transform.parent = TailParent.transform;
        obj.transform.localPosition = new Vector3(Ball.transform.localPosition.x, 0, 0);
        Tail2 = obj;
        ShowPlayer();
        #endregion
        Ball.transform.localPosition = new Vector3(0, 0, 0);
        BallAnin.transform.localPosition = new Vector3(0, -0.09f, 0);
        // The jump mode switches to the jump ball, resets JumpBallInfo, and uses its own camera
        // pose and fog. Other modes restore the camera from mCameraStart at x 0.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            ShowJumpInfo(true);
            jumpBall.transform.position = new Vector3(0, 0, -16);

            JumpBallInfo._instance.player.transform.localPosition = new Vector3(0, 0, 0);
            JumpBallInfo._instance.StartPoint = jumpStartPoint.transform;

            JumpBallInfo._instance.Info();
            JumpBallInfo._instance.Info1();
            JumpBallInfo._instance.die = false;

            mCamera.transform.localPosition = new Vector3(0, 3.5f, -6.5f);
            mCamera.transform.localRotation = Quaternion.Euler(17, 0, 0);
            RenderSettings.fogDensity = 0.023f;
        }
        else
        {
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
                RenderSettings.fogDensity = 0.01f;
            else
                RenderSettings.fogDensity = 0.01f;
            mCamera.transform.localPosition = new Vector3(0, mCameraStart.y, mCameraStart.z);
            mCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
            ShowJumpInfo(false);
        }

        // Reselects the skin exactly as OnEnable does, because ShowJumpInfo and ShowPlayer toggle
        // other display objects.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
                _players[i].SetActive(true);
            else
                _players[i].SetActive(false);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 1.5 s delay does not count down while Time.timeScale
    /// is 0. With revives left, the in-place revive dialog opens; otherwise the run is marked
    /// failed and the result dialog opens.
    /// </summary>
    IEnumerator ShowDie()
    {
        yield return new WaitForSeconds(1.5f);
        if (UserData._instance.ReviveTime > 0)
        {
            if (UIControl._instance.gameMode == GameMode.JumpGame)
                UIControl._instance.dlgList[(int)DlgId.InSituReviveDlg].SetActive(true);
            else
                UIControl._instance.dlgList[(int)DlgId.InSituReviveDlg].SetActive(true);
        }
        else
        {
            UserData._instance.isPass = false;
            UIControl._instance.ShowDlg(DlgId.ResultDlg2);
            Road.Instance.desAll();
        }
    }

    /// <summary>
    /// In endless mode the score is the truncated z, so z 123.9 gives 123. While z is negative the
    /// score is left unchanged.
    /// </summary>
    void ScoreIng()
    {
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            if (this.transform.position.z >= 0)
            {

                score = ((int)this.transform.position.z);
            }
        }
    }

    #region 改变颜色
    #region 颜色改变的三个参数赋值

    Color wallColor1;//墙
    Color wallColor2;//墙2
    Color wallColor2_1;//拖尾
    Color wallColor2_2;//拖尾2

    Color waterColor1;//水的颜色
    Color waterColor2;//水的颜色2

    Color jumpObjColor1;
    Color jumpObjColor2;

    Color shuibowenColor1;//水波纹的颜色
    Color shuibowenColor2;//水波纹的颜色22
    #endregion

    int index = 0;//渐变
    /// <summary>
    /// Counts frames. Every 60 frames ChangeTime2 goes up by one, and when ChangeTime2 is a
    /// multiple of ChangeTime3, new color targets are picked. For example, ChangeTime3 12 gives 720
    /// frames, about 12 s at 60 fps.
    /// </summary>
    public void ChangeColourIng()//计时
    {
        changeColour.ChangeTime1++;
        if (changeColour.ChangeTime1 % 60 == 0)
        {
            changeColour.ChangeTime1 = 0;
            changeColour.ChangeTime2++;
            if (changeColour.ChangeTime2 % changeColour.ChangeTime3 == 0)
            {
                ChangeColourIng2();
            }
        }
        ChangeRandom();
    }

    /// <summary>
    /// Random.Range with integers excludes its maximum, so the duration is 10..15 and the palette
    /// index is 0..3. The current material colors become the start colors and the chosen palette
    /// entries become the targets, with index reset to 0 for the blend.
    /// </summary>
    public void ChangeColourIng2()//颜色渐变的时候需要的三个固定参数，持续时间10-15秒不确定，随机10-16
    {
        int num = UnityEngine.Random.Range(10, 16);
        changeColour.ChangeTime3 = num;
        changeColour.ChangeTime1 = 0;
        changeColour.ChangeTime2 = 0;
        int value = UnityEngine.Random.Range(0, 4);//0-3的随机数
        wallColor1 = changeColour.MaterialTwo[0].color;
        wallColor2 = changeColour.ColorNum1[value];
        wallColor2_1 = changeColour.MaterialTwo[1].color;
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
            wallColor2_2 = changeColour.ColorNum2[value];
        else
            wallColor2_2 = changeColour.themeColorNum[value];
        changeIng = true;
        index = 0;
    }

    int mNowMaterialID = 0;
    /// <summary>
    /// In endless mode this pins the second material to color3 every frame. In other modes it does
    /// nothing.
    /// </summary>
    public void ChangeRandom()//改变数值
    {

        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            changeColour.MaterialTwo[1].color = changeColour.color3;
        }
    }



    #endregion
    #region 分数
    public void UploadScore()
    {
    }
    #endregion
    /// <summary>
    /// RN回调
    /// </summary>
    public void UploadReciver(string str)//rn
    {
    }

    #region 加速
    /// <summary>
    /// Finds the gear by testing gearPosition against ascending config thresholds. speedId 0 uses
    /// Distance and starts at gear 0, 1 uses Distance1 and starts at gear 3, and 2 uses Distance2
    /// and starts at gear 5. For example, with Distance values 100 and 200, gearPosition 150
    /// selects gear 1. A gearPosition matching no range keeps the previous increaseId.
    /// </summary>
    public void IncreaseSpeed()
    {
        IncreaseSpeedConfig IS = ConfigList._instance.IncreaseSpeedConfig;
        if (UserData._instance.speedId == 0)//类型1
        {
            if (gearPosition >= 0 && gearPosition < IS.GetInfo(0).Distance)
            {
                increaseId = 0;
            }
            if (gearPosition >= IS.GetInfo(0).Distance && gearPosition < IS.GetInfo(1).Distance)
            {
                increaseId = 1;
            }
            if (gearPosition >= IS.GetInfo(1).Distance && gearPosition < IS.GetInfo(2).Distance)
            {
                increaseId = 2;
            }
            if (gearPosition >= IS.GetInfo(2).Distance && gearPosition < IS.GetInfo(3).Distance)
            {
                increaseId = 3;
            }
            if (gearPosition >= IS.GetInfo(3).Distance && gearPosition < IS.GetInfo(4).Distance)
            {
                increaseId = 4;
            }
            if (gearPosition >= IS.GetInfo(4).Distance && gearPosition < IS.GetInfo(5).Distance)
            {
                increaseId = 5;
            }
            if (gearPosition >= IS.GetInfo(5).Distance && gearPosition < IS.GetInfo(6).Distance)
            {
                increaseId = 6;
            }
            if (gearPosition >= IS.GetInfo(6).Distance && gearPosition < IS.GetInfo(7).Distance)
            {
                increaseId = 7;
            }
            if (gearPosition >= IS.GetInfo(7).Distance && gearPosition < IS.GetInfo(8).Distance)
            {
                increaseId = 8;
            }
            if (gearPosition >= IS.GetInfo(8).Distance && gearPosition < IS.GetInfo(9).Distance)
            {
                increaseId = 9;
            }
            if (gearPosition >= IS.GetInfo(9).Distance && gearPosition < IS.GetInfo(10).Distance)
            {
                increaseId = 10;
            }
            if (gearPosition >= IS.GetInfo(10).Distance && gearPosition < IS.GetInfo(11).Distance)
            {
                increaseId = 11;
            }
            if (gearPosition >= IS.GetInfo(11).Distance)
            {
                increaseId = 12;
            }
            isGearSpeedUp = true;
            increaseNum5 = IS.GetInfo(increaseId).PlayerSpeed;
        }
        if (UserData._instance.speedId == 1)//类型2
        {
            if (gearPosition >= 0 && gearPosition < IS.GetInfo(3).Distance1)
            {
                increaseId = 3;
            }
            if (gearPosition >= IS.GetInfo(3).Distance1 && gearPosition < IS.GetInfo(4).Distance1)
            {
                increaseId = 4;
            }
            if (gearPosition >= IS.GetInfo(4).Distance1 && gearPosition < IS.GetInfo(5).Distance1)
            {
                increaseId = 5;
            }
            if (gearPosition >= IS.GetInfo(5).Distance1 && gearPosition < IS.GetInfo(6).Distance1)
            {
                increaseId = 6;
            }
            if (gearPosition >= IS.GetInfo(6).Distance1 && gearPosition < IS.GetInfo(7).Distance1)
            {
                increaseId = 7;
            }
            if (gearPosition >= IS.GetInfo(7).Distance1 && gearPosition < IS.GetInfo(8).Distance1)
            {
                increaseId = 8;
            }
            if (gearPosition >= IS.GetInfo(8).Distance1 && gearPosition < IS.GetInfo(9).Distance1)
            {
                increaseId = 9;
            }
            if (gearPosition >= IS.GetInfo(9).Distance1 && gearPosition < IS.GetInfo(10).Distance1)
            {
                increaseId = 10;
            }
            if (gearPosition >= IS.GetInfo(10).Distance1 && gearPosition < IS.GetInfo(11).Distance1)
            {
                increaseId = 11;
            }
            if (gearPosition >= IS.GetInfo(11).Distance1)
            {
                increaseId = 12;
            }
            isGearSpeedUp = true;
            increaseNum5 = IS.GetInfo(increaseId).PlayerSpeed;
        }
        if (UserData._instance.speedId == 2)//类型3
        {
            if (gearPosition >= 0 && gearPosition < IS.GetInfo(5).Distance2)
            {
                increaseId = 5;
            }
            if (gearPosition >= IS.GetInfo(5).Distance2 && gearPosition < IS.GetInfo(6).Distance2)
            {
                increaseId = 6;
            }
            if (gearPosition >= IS.GetInfo(6).Distance2 && gearPosition < IS.GetInfo(7).Distance2)
            {
                increaseId = 7;
            }
            if (gearPosition >= IS.GetInfo(7).Distance2 && gearPosition < IS.GetInfo(8).Distance2)
            {
                increaseId = 8;
            }
            if (gearPosition >= IS.GetInfo(8).Distance2 && gearPosition < IS.GetInfo(9).Distance2)
            {
                increaseId = 9;
            }
            if (gearPosition >= IS.GetInfo(9).Distance2 && gearPosition < IS.GetInfo(10).Distance2)
            {
                increaseId = 10;
            }
            if (gearPosition >= IS.GetInfo(10).Distance2 && gearPosition < IS.GetInfo(11).Distance2)
            {
                increaseId = 11;
            }
            if (gearPosition >= IS.GetInfo(11).Distance2)
            {
                increaseId = 12;
            }
            isGearSpeedUp = true;
            increaseNum5 = IS.GetInfo(increaseId).PlayerSpeed;
        }
        // Endless mode ramps increaseNum3 by 0.25 per frame toward the gear's PlayerSpeed, so 0 to
        // 20 takes 80 frames. isGearSpeedUp is set again on every call, so after reaching the
        // target the value goes 0.25 over it and is clamped back each frame. This leaves
        // playerSpeed at the target and lets a higher gear continue the ramp from there.
        if (UIControl._instance.gameMode != GameMode.EndlessGame)
            CheckpointIncrease();
        else
        {
            increaseNum4 = IS.GetInfo(increaseId).PlayerSpeed;
            if (isGearSpeedUp)
            {
                increaseNum3 += 0.25f;

                if (increaseNum3 <= increaseNum4)
                {
                    playerSpeed = increaseNum3;
                    ballSpeed = playerSpeed;
                    rotationSpeed = increaseNum3;
                }
                else
                {
                    increaseNum3 = increaseNum4;
                    isGearSpeedUp = false;
                }
            }
        }

        // float.Parse throws on config text that is not a number. Outside the jump mode, the jump
        // values follow the current speed through Assignment instead of the gear.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {

            jumpSpeed1 = float.Parse(IS.GetInfo(increaseId).JumpSpeed);
            acceleration = float.Parse(IS.GetInfo(increaseId).Acceleration);
        }
        else
        {
            Assignment();
        }
    }
    #endregion
    #region 通过按钮加速
    /// <summary>
    /// Sets the boost target to the current speed plus IncreaseNum, capped at 50. For example, 40 +
    /// 20 becomes 50. playerSpeed itself changes only when Deceleration runs on the next frame. The
    /// speed line is switched off and on so it starts again.
    /// </summary>
    public void IncreaseSpeed2()
    {
        xian_liuguang.SetActive(false);
        xian_liuguang.SetActive(true);
        isSpeedUp = true;
        increaseNum3 = playerSpeed + IncreaseNum;
        if (increaseNum3 > 50)
        {
            increaseNum3 = 50;
        }
    }

    /// <summary>
    /// Lowers the boost by DecelerationNum each frame while it stays above the gear target. For
    /// example, 50 falling to 30 at 0.15 takes about 134 frames. It then settles on increaseNum4 in
    /// endless mode or checkpointSpeed elsewhere, and stops boosting.
    /// </summary>
    public void Deceleration()
    {
        if (isSpeedUp)
        {
            increaseNum3 -= DecelerationNum;

            if (increaseNum3 > increaseNum4)
            {
                playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (!daTiaoInfo.daTiao)
                {
                    rotationSpeed = increaseNum4;
                }

            }
            else
            {
                xian_liuguang.SetActive(false);
                xian_liuguang.SetActive(false);
                if (UIControl._instance.gameMode == GameMode.EndlessGame)
                {
                    increaseNum3 = increaseNum4;
                }
                else
                {
                    increaseNum3 = UserData._instance.checkpointSpeed;
                }
                playerSpeed = increaseNum3;
                ballSpeed = playerSpeed;
                if (!daTiaoInfo.daTiao)
                {
                    rotationSpeed = increaseNum3;
                }
                isSpeedUp = false;
            }
        }
        else
        {
        }
    }
    #endregion

    #region 教学条函数
    public void CheckTeaching()
    {
    }
    #endregion

    #region 准备好加载的场景
    /// <summary>
    /// Adds 0.25 per frame until the next step would pass checkpointSpeed. For example, 30 is
    /// reached in 120 frames. increaseNum4 gets the truncated integer so Deceleration and the
    /// rebound return to it.
    /// </summary>
    private void CheckpointIncrease()
    {
        if (CheckpointAddSpeed)
        {
            increaseNum6 += 0.25f;
            if (increaseNum6 <= UserData._instance.checkpointSpeed)
            {
                increaseNum4 = (int)increaseNum6;
                increaseNum3 = increaseNum6;
                playerSpeed = increaseNum6;
                ballSpeed = playerSpeed;
                rotationSpeed = playerSpeed;
            }
            else
            {
                CheckpointAddSpeed = false;
            }
        }
    }

    /// <summary>
    /// After a level is cleared, speed drops by 0.3 per frame with the player invincible. For
    /// example, 30 reaches 0 in 100 frames. Then the run is marked passed, death stops movement,
    /// the success object shows, and End opens the result dialog 2.5 s later.
    /// </summary>
    public void onCheckpoinDelSpeed()
    {
        if (checkpoinDelSpeed)
        {
            invincible = true;
            playerSpeed -= 0.3f;
            rotationSpeed = playerSpeed;
            if (playerSpeed <= 0)
            {
                UserData._instance.isPass = true;
                death = true;
                playerSpeed = 0;
                checkpoinDelSpeed = false;
                RunIngDlg2._instance.RunIngCheckpointInfo.successObj.SetActive(true);
                StartCoroutine(End());
            }
        }
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(2.5f);
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
    }
    #endregion
    #region 三个临时变量赋值
    /// <summary>
    /// Maps the truncated playerSpeed to a config row. Only even speeds from 20 to 44 match, giving
    /// rows 0 to 12. Any other value, such as 33.5 (truncated to 33), leaves num at 0 and reads row
    /// 0.
    /// </summary>
    private void Assignment()
    {
        IncreaseSpeedConfig IS = ConfigList._instance.IncreaseSpeedConfig;
        int num = 0;
        switch ((int)playerSpeed)
        {
            case 20:
                num = 0;
                break;
            case 22:
                num = 1;
                break;
            case 24:
                num = 2;
                break;
            case 26:
                num = 3;
                break;
            case 28:
                num = 4;
                break;
            case 30:
                num = 5;
                break;
            case 32:
                num = 6;
                break;
            case 34:
                num = 7;
                break;
            case 36:
                num = 8;
                break;
            case 38:
                num = 9;
                break;
            case 40:
                num = 10;
                break;
            case 42:
                num = 11;
                break;
            case 44:
                num = 12;
                break;
        }

        jumpSpeed1 = float.Parse(IS.GetInfo(num).JumpSpeed);
        acceleration = float.Parse(IS.GetInfo(num).Acceleration);
    }
    #endregion
    #region 跳

    public void BallJump()
    {
    }

    /// <summary>
    /// The clip name comes from the gear's PlayerSpeed; for example, 30 gives "BallJump30".
    /// Rotation slows to 10 during the clip, and the listener shows Tail2 and restores the gear
    /// rotation when the clip ends.
    /// </summary>
    public void BallJump2()
    {
        IncreaseSpeedConfig IS = ConfigList._instance.IncreaseSpeedConfig;
        string a = IS.GetInfo(increaseId).PlayerSpeed.ToString();
        animName = "BallJump" + a;
        rotationSpeed = 10;
        BallAnin.Play(animName);
        StartCoroutine(UserData._instance.AnimListener(BallAnin, animName, () =>
        {
            Tail2.SetActive(true);
            rotationSpeed = increaseNum4;
        }));
    }
    #endregion
    #region 跳跃关卡
    /// <summary>
    /// 跳跃关卡是否开始的开关
    /// </summary>
    public void ShowJumpInfo(bool show)
    {
        // Showing the jump mode swaps the normal ball for jumpBall and its start point. Hiding is
        // skipped until UserData exists, which matters when OnEnable runs before it.
        if (show)
        {
            _speed = 0.008f;
            jumpBall.SetActive(true);
            player01.SetActive(false);
            Ball.SetActive(false);
            jumpStartPoint.SetActive(true);
        }
        else
        {
            if (UserData._instance != null)
            {
                ShowPlayer();
                _speed = 0.008f;
                jumpBall.SetActive(false);
                jumpStartPoint.SetActive(false);
            }
        }
    }

    #endregion
    #region 多少秒教加载插屏

    /// <summary>
    /// Counts frames while armed. Every 60 frames adds one to time2, and after 18 of those, about
    /// 18 s at 60 fps, haveAdTime turns on and counting stops until Info re-arms it.
    /// </summary>
    private void TimeGo()
    {
        if (timeNumBool)
        {
            time1++;
            if (time1 % 60 == 0)
            {
                time1 = 0;
                time2++;
                if (time2 % 18 == 0)
                {
                    timeNumBool = false;
                    haveAdTime = true;
                    time1 = 0;
                    time2 = 0;
                }
            }
        }
    }

    bool timeNumBool = true;

    /// <summary>
    /// 调用开始
    /// </summary>
    public void Info()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
                _players[i].SetActive(true);
            else
                _players[i].SetActive(false);
        }
        increaseNum6 = 0;
        CheckpointAddSpeed = true;
        time1 = 0;
        time2 = 0;
        haveAdTime = false;
        timeNumBool = true;
        Ball.SetActive(true);
    }
    /// <summary>
    /// Cancels only the death dialog wait started by Death; with none pending it does nothing.
    /// </summary>
    public void StopShowDieCoroutine()
    {
        if (showDieCoroutine != null)
        {
            StopCoroutine(showDieCoroutine);
        }
    }
    #endregion

    #region 显示或者不隐藏的球

    /// <summary>
    /// Turns off the plain meshes of Ball and jumpBall2 but keeps their objects active, so their
    /// transforms still move and collide. jumpBall3 and player01 are deactivated, and the skins in
    /// _players are left as they are.
    /// </summary>
    public void ShowPlayer()
    {
        Ball.GetComponent<MeshRenderer>().enabled = false;
        jumpBall2.GetComponent<MeshRenderer>().enabled = false;
        jumpBall3.SetActive(false);
        player01.SetActive(false);
    }

    #endregion
}
