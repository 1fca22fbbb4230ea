/*
 * Runs the HUD of the checkpoint (level) race mode, working through the shared singletons Player,
 * UIControl, UserData, GameData and RoadControl. Each time it is enabled, OnEnable reads the
 * current level and the item counts, resets the teaching overlays and item picks, places the timer
 * animator, and chooses between the skin-trial panel, the pass-condition panel and the start tip.
 * Every frame, Update eases the charge icon, keeps the countdown text over the tracked object,
 * drives the teaching overlays by pausing and resuming Time.timeScale, and updates the progress
 * bar and the run clock. Button clicks all go through onBtnLisenter by button name: they toggle
 * stored audio settings, pause, rebuild the road and go back to the main dialog, or grant items in
 * rewarded-ad callbacks.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CheckpointRunDlg :  MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last; other scripts reach this dialog
    /// through it.
    /// </summary>
    public static CheckpointRunDlg _instance;
    [Header("模型摄像机")]
    public Camera MainCamera;
    [Header("需要跟随的目标飞碟")]
    public Transform FeidieTransform;
    [Header("UI摄像机")]
    public Camera UIcamera;
    [Header("飞碟大招倒计时")]
    public TextMeshProUGUI daojishiText;
    [Header("飞碟进度条显示")]
    public Image FeidieSlider;
    [Header("飞碟图标位置移动")]
    public Transform feidiePos;
    /// <summary>
    /// True while the charge icon is still easing toward toPos; CheckDianchiNum sets it and Update
    /// clears it once the icon arrives.
    /// </summary>
    private bool isMoveFeidie;
    /// <summary>
    /// Target local position for feidiePos; only its y is used by Update's easing and snap.
    /// </summary>
    private Vector3 toPos;
    [Header("试用皮肤界面")]
    public GameObject TrySkinUI;
    [Header("3秒后显示跳过使用界面按钮")]
    public Button CloseTryBtn;
    [Header("皮肤试用提示语")]
    public Text skinWordsT;
    [Header("试用皮肤时需要隐藏飞碟进度条")]
    public GameObject FeidieObj;
    [Header("显示皮肤试用时需要隐藏的物体")]
    public List<GameObject> toHide;
    [Header("关卡模式开始时显示玩家拥有的护盾数量")]
    public Text myHunzhaoNumT;
    [Header("关卡模式开始时显示玩家拥有的飞碟数量")]
    public Text myFeidieNumT;
    [Header("当没有飞碟时显示看视频获得飞碟道具按钮")]
    public Button GetFeidieBtn;
    [Header("当没有护罩时显示看视频获得护罩道具按钮")]
    public Button GetHuzhaoBtn;
    [Header("选择飞碟按钮")]
    public Button FeidieBtn;
    [Header("选择护罩按钮")]
    public Button HuzhaoBtn;
    [Header("选择飞碟道具")]
    public GameObject ChooseFeidie;
    [Header("选择护罩道具")]
    public GameObject ChooseHuzhao;
    [Header("长按加速提示")]
    public GameObject Tips;
    [Header("时间显示对象开始位置")]
    public Transform startPos;
    [Header("时间显示弹出位置")]
    public Transform outPos;
    [Header("时钟旋转动画")]
    public Animator timeGo;
    [Header("时间显示是否移动")]
    public bool isMove;
    [Header("过关条件显示---除了教学关卡")]
    public GameObject passCondition;
    [Header("过关条件")]
    public Text condition;
    [Header("过关条件时间显示")]
    public Text passTimeT;
    [Header("通过教学关卡弹出UI")]
    public GameObject passTeachUI;
    [Header("当前关卡名字")]
    public Text currentPointText;
    [Header("当前关卡")]
    public Text currentPointT;
    [Header("下一关卡")]
    public Text nextPointT;
    [Header("躲避障碍物赞叹语")]
    public Image praise;
    [Header("关卡进度条")]
    public Slider slider;
    [Header("关卡进度显示")]
    public Text pointSliderT;
    [Header("游戏时间计时器显示")]
    public Text gameTime;
    [Header("关卡倒计时显示")]
    public Text lastTime;
    [Header("游戏时间计时器")]
    public float timer = 0;
    /// <summary>
    /// Two-digit whole-seconds text built in Update; str2 below holds the two-digit hundredths.
    /// </summary>
    String str1 = string.Empty;
    String str2 = string.Empty;
    [Header("暂停按钮，在开始游戏倒计时之后显示")]
    public GameObject PauseBtn;
    [Header("暂停UI")]
    public GameObject PauseUI;
    [Header("倒计时")]
    public Animation daojishi;
    public GameObject BgmBtnOff;
    public GameObject BgmBtnOn;
    public GameObject SoundBtnOff;
    public GameObject SoundBtnOn;
    public GameObject ShockBtnOff;
    public GameObject ShockBtnOn;
    [Header("继续游戏按钮")]
    public GameObject GoOnBtn;
    [Header("返回按钮")]
    public GameObject ReturnBtn;
    /// <summary>
    /// Cached copies of the stored Music, Sound and Shock settings; 0 means off and any other value
    /// means on.
    /// </summary>
    int _Music;
    int _Sound;
    int _Shock;
    [Header("是否在教学关卡死亡")]
    public bool isDeathInteach;

    [Header("教学UI")]
    public GameObject teachUI;
    [Header("左滑避开障碍物教学UI")]
    public GameObject LeftTeach;
    [Header("右滑避开障碍物教学UI")]
    public GameObject RightTeach;
    [Header("加速教学UI")]
    public GameObject PushTeach;
    [Header("加速教学UI在开局两秒后显示")]
    int showTimer;
    [Header("加速带教学UI")]
    public GameObject JiasudaiTeach;
    [Header("长按进球教学UI")]
    public GameObject TrrigerTeach;
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shows the skip button after 3 scaled seconds, so it would not advance while Time.timeScale
    /// is 0; OnDisable's StopAllCoroutines cancels it if the dialog closes first.
    /// </summary>
    IEnumerator LoadCloseBtn()
    {
        yield return new WaitForSeconds(3);
        CloseTryBtn.gameObject.SetActive(true);
    }
    void Start()
    {
        // step multiplies the clock's deltaTime in Update; at its default 0 the clock would not
        // advance.
        step = 1;
        PauseUI.SetActive(false);
        coin.SetActive(false);
        info.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the teaching level after a death there and does nothing otherwise. The old road
    /// objects are destroyed before the start, checkpoint and end pieces are created in that order,
    /// and then the checkpoint dialog is shown again. The clock fields are zeroed after the rebuild
    /// so the run starts from 00:00.
    /// </summary>
    public void AgainTeach()
    {
        if (isDeathInteach)
        {
            PushTeach.SetActive(false);
            Player._instance.player.isOff = false;
            UIControl._instance.ShowDlg(DlgId.mainDlg);
            UIControl._instance.ResetToggles();
            UIControl._instance.gameMode = GameMode.Checkpoint;
            RoadControl._instance.DesObjAll();
            UIControl._instance.Init();
            RoadControl._instance.CreateStart();
            RoadControl._instance.CreateCheckpoint();
            RoadControl._instance.CreateEnd();
            UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
            timer = 0;
            seconds = 0;
            useTime = 0;
            gameTime.text = "00:00";
            UIControl._instance.HideAIPlayer();
        }
    }

    void OnEnable()
    {
        // A banner ad is requested on every enable, with an empty completion callback.
        SDKTool._instan.ShowAd(AdType.Banner.ToString(), "0", () => { });
        // Fog alpha is 1 while this dialog is shown; OnDisable sets it back to 0 and keeps the RGB
        // channels.
        RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b, 1);
        // currentPointID indexes UserData.TimeLimits; 0 is the teaching level and is handled apart
        // from all others below.
        currentPointID = GameData._instance.GetInt("currentPointID");
        currentMaxPointID = GameData._instance.GetInt("MaxPointID");

        FeidieObj.SetActive(true);
        TrySkinUI.SetActive(false);

        isMoveFeidie = false;
        CheckDianchiNum();
        daojishiText.gameObject.SetActive(false);

        teachUI.SetActive(false);
        LeftTeach.SetActive(false);
        RightTeach.SetActive(false);
        PushTeach.SetActive(false);
        TrrigerTeach.SetActive(false);
        JiasudaiTeach.SetActive(false);
        showTimer = 0;

        // A play counter stored under GameTimes, incremented and saved on every enable of this
        // dialog.
        gameTimes = GameData._instance.GetInt("GameTimes");
        if (gameTimes == 1)
        {
        }
        gameTimes++;
        GameData._instance.SetInt("GameTimes", gameTimes);
        // Item picks are cleared at the start of every run, so a pick never carries over from the
        // previous one.
        Player._instance.isChooseFeidie = false;
        Player._instance.isChooseHuzhao = false;
        FeidieBtn.enabled = true;
        HuzhaoBtn.enabled = true;
        ChooseFeidie.SetActive(false);
        ChooseHuzhao.SetActive(false);

        myHunzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
        myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
        // The watch-video buttons appear only when the count is zero or below, and hide again as
        // soon as one is owned.
        if (UserData._instance.FeidieNum <= 0)
        {
            GetFeidieBtn.gameObject.SetActive(true);
        }
        else
        {
            GetFeidieBtn.gameObject.SetActive(false);
        }
        if (UserData._instance.HuzhaoNum <= 0)
        {
            GetHuzhaoBtn.gameObject.SetActive(true);
        }
        else
        {
            GetHuzhaoBtn.gameObject.SetActive(false);
        }

        // A speed of 0 freezes the clock-spin animation until something sets it again.
        timeGo.speed = 0;
        isDeathInteach = false;
        isMove = false;

        // The timer widget starts at startPos at normal size; the pass-condition branches below
        // move it to outPos at double size.
        UIControl._instance.timerAnim.gameObject.transform.position = startPos.position;
        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(1, 1, 1);
        passTeachUI.SetActive(false);

        // Time left is the level's limit minus the whole seconds already run. For example, a limit
        // of 30 with seconds at 0 shows 30. seconds is not reset here, only in AgainTeach.
        lastNum = UserData._instance.TimeLimits[currentPointID] - seconds;
        lastTime.text = lastNum.ToString();
        passTimeT.text = lastNum.ToString();
        // The teaching level shows fixed labels 0 and 1 and a smaller font cap; other levels show
        // the stored level number and the next one.
        if (currentPointID == 0)
        {
            currentPointText.text = "教学关";
            currentPointText.resizeTextMaxSize = 20;
            currentPointT.text = "0";
            nextPointT.text = "1";
            UIControl._instance.timerAnim.gameObject.SetActive(false);
        }
        else
        {
            UIControl._instance.timerAnim.gameObject.SetActive(false);
            currentPointText.text = GameData._instance.GetInt("currentPointID").ToString();
            currentPointText.resizeTextMaxSize = 30;
            currentPointT.text = GameData._instance.GetInt("currentPointID").ToString();
            nextPointT.text = (GameData._instance.GetInt("currentPointID") + 1).ToString();
        }
        UIControl._instance.gameMode = GameMode.Checkpoint;
        if (UIControl._instance.gameMode == GameMode.Practice)
        {
            UIControl._instance.HideAIPlayer();
        }
        else
        {
            UIControl._instance.ShowAIPlayer();
        }
        
        praise.gameObject.SetActive(false);
        slider.value = 0;
        pointSliderT.text = "0%";
        // The z of the last road-end marker is the full track length used to compute progress in
        // Update; the list must hold at least one entry, or this indexing throws.
        Distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        PauseBtn.SetActive(false);
        InitAudio();
        coin.SetActive(false);
        info.SetActive(false);
        // Non-teaching levels may first show the one-time skin trial; otherwise they show the pass
        // condition or tip, depending on UIControl.isStart.
        if (currentPointID != 0)
        {
            // The flag is cleared here, so the trial panel shows only on this enable. The HUD
            // objects in toHide stay hidden until WatchTryBtn or CloseTryBtn restores them.
            if (UserData._instance.isTrySkin)
            {
                FeidieObj.SetActive(false);
                TrySkinUI.SetActive(true);
                CloseTryBtn.gameObject.SetActive(false);
                StartCoroutine(LoadCloseBtn());
                UserData._instance.isTrySkin = false;
                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(false);
                }
            }
            else
            {
                FeidieObj.SetActive(true);
                TrySkinUI.SetActive(false);
                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(true);
                }
                // While the start phase is on, the time-limit condition is shown with the timer
                // popped out at outPos and doubled in size. Time.timeScale is left as it is until
                // CloseCondition resumes it.
                if (UIControl._instance.isStart)
                {
                    if (currentPointID != 0)
                    {
                        UIControl._instance.timerAnim.SetTrigger("shake");
                        condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                        passCondition.SetActive(true);
                        UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                    }
                    else
                    {
                        Tips.SetActive(true);
                        Player._instance.daojishi.SetActive(true);
                        passCondition.SetActive(false);
                        UnityEngine.Time.timeScale = 1;
                    }
                }
                else
                {
                    Tips.SetActive(false);
                    passCondition.SetActive(false);
                    UnityEngine.Time.timeScale = 1;
                }
            }
        }
        else
        {
            // The teaching level never shows the charge bar or the skin trial; only the
            // start-phase panels are chosen.
            FeidieObj.SetActive(false);
            if (UIControl._instance.isStart)
            {
                if (currentPointID != 0)
                {
                    UIControl._instance.timerAnim.SetTrigger("shake");
                    condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                    passCondition.SetActive(true);
                    UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                    UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                }
                else
                {
                    Tips.SetActive(true);
                    Player._instance.daojishi.SetActive(true);
                    passCondition.SetActive(false);
                    UnityEngine.Time.timeScale = 1;
                }
            }
            else
            {
                Tips.SetActive(false);
                passCondition.SetActive(false);
                UnityEngine.Time.timeScale = 1;
            }

        }
    }
    /// <summary>
    /// Dismisses the pass-condition panel: it resumes time, fires the timer's back animation, and
    /// shows the hold tip and the player's countdown object.
    /// </summary>
    public void CloseCondition()
    {
        UnityEngine.Time.timeScale = 1;
        passCondition.SetActive(false);

        isMove = false;
        UIControl._instance.timerAnim.SetTrigger("back");
        Tips.SetActive(true);
        Player._instance.daojishi.SetActive(true);
    }
    /// <summary>
    /// Maps the player's charge count onto a 0..1 fill over 15 steps and aims the icon along a
    /// 230-unit track starting at y -105. For example, 6 gives a fill of 0.4 and a target y of -105
    /// + 230 * 0.4 = -13. Image clamps fillAmount, so counts above 15 stop at y 125.
    /// </summary>
    public void CheckDianchiNum()
    {
        float a = Player._instance.player.dianchiNum;
        
        FeidieSlider.fillAmount = a / 15;
        isMoveFeidie = true;
        toPos = new Vector3(feidiePos.localPosition.x, -105 + 230 * FeidieSlider.fillAmount, feidiePos.localPosition.z);
    }
    /// <summary>
    /// Undoes OnEnable's fog alpha and stops the pending skip-button coroutine.
    /// </summary>
    void OnDisable()
    {
        RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b, 0);
        PauseBtn.SetActive(false);
        StopAllCoroutines();
    }
    void Update()
    {
        if (isMoveFeidie)
        {
            // Each frame the icon moves 10% of the remaining gap, so the speed depends on frame
            // rate. For example, from -105 toward -13 the first frame reaches -95.8. Within 0.1
            // units it snaps and stops.
            feidiePos.localPosition = new Vector3(feidiePos.localPosition.x, Mathf.Lerp(feidiePos.localPosition.y, toPos.y, 0.1f), feidiePos.localPosition.z);
            if (Vector3.Distance(feidiePos.localPosition, toPos) <= 0.1f)
            {
                feidiePos.localPosition = toPos;
                isMoveFeidie = false;
            }
        }
        // Converting through viewport coordinates keeps the countdown text over FeidieTransform
        // even though the two cameras differ.
        var viewPos = MainCamera.WorldToViewportPoint(FeidieTransform.position);
        daojishiText.transform.position = UIcamera.ViewportToWorldPoint(viewPos);

        if (isMove)
        {
            // The arrival check runs before this frame's step, so the snap happens one frame after
            // the widget comes within 0.1 units of startPos.
            if (Vector3.Distance(UIControl._instance.timerAnim.gameObject.transform.position, startPos.position) <= 0.1f)
            {
                UIControl._instance.timerAnim.gameObject.transform.position = startPos.position;
                isMove = false;
            }
            // Mathf.Lerp clamps t to 0..1, so starting from t = 0 the slide from outPos to
            // startPos takes one scaled second. At t = 0.5 the widget is halfway and at scale 1.5.
            // t is not reset in this class.
            t += Time.deltaTime;
            UIControl._instance.timerAnim.gameObject.transform.position = new Vector3(Mathf.Lerp(outPos.position.x, startPos.position.x, t), Mathf.Lerp(outPos.position.y, startPos.position.y, t), Mathf.Lerp(outPos.position.z, startPos.position.z, t));
            UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(Mathf.Lerp(2, 1, t), Mathf.Lerp(2, 1, t), Mathf.Lerp(2, 1, t));
        }

        // On the teaching level, at exactly the 240th frame the game is paused and the
        // hold-to-speed lesson opens, unless the player has already passed the teaching section.
        // From then on the panel stays visible until isPassInTeach is set.
        if (currentPointID == 0)
        {
            showTimer++;
            if (showTimer == 240 && !Player._instance.player.isPassInTeach)
            {
                Player._instance.player.isPushTeach = true;
                UnityEngine.Time.timeScale = 0;
                PushTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            if (showTimer >= 240 && !Player._instance.player.isPassInTeach)
            {
                PushTeach.SetActive(true);
            }
            else
            {
                PushTeach.SetActive(false);
            }
        }
        



        // Each lesson panel, while active, hides the other lessons and waits for its own player
        // action. That action clears the player's lesson flag, resumes time at 1 and closes the
        // panel.
        if (LeftTeach.activeInHierarchy)
        {
            RightTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.slideLeft)
            {
                Player._instance.player.isLeftTeach = false;
                UnityEngine.Time.timeScale = 1;
                LeftTeach.SetActive(false);
            }
        }
        if (RightTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.slideRight)
            {
                Player._instance.player.isRightTeach = false;
                UnityEngine.Time.timeScale = 1;
                RightTeach.SetActive(false);
            }
        }
        if (TrrigerTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            RightTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.isClickOnce)
            {
                Player._instance.player.isTrrigerTeach = false;
                UnityEngine.Time.timeScale = 1;
                TrrigerTeach.SetActive(false);
            }
        }
        if (JiasudaiTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            RightTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.isFnishJiasudai)
            {
                Player._instance.player.isJiasudaiTeach = false;
                UnityEngine.Time.timeScale = 1;
                JiasudaiTeach.SetActive(false);
            }
        }
        // A click during the hold lesson resumes time but does not close the panel; the showTimer
        // block above decides whether it stays shown.
        if (PushTeach.activeInHierarchy && !isDeathInteach)
        {
            if (Player._instance.isClickOnce)
            {
                Player._instance.player.isPushTeach = false;
                UnityEngine.Time.timeScale = 1;
            }
        }
        // Progress is the player's local z over the track length. For example, 150 of 600 gives
        // 0.25 on the slider and "25%"; the percent is truncated, not rounded.
        float b = Player._instance.transform.localPosition.z / Distance;
        slider.value = b;

        int h = (int)(b * 100);
        pointSliderT.text = h + "%";
        // The clock ticks only while the player is not destroyed, the run has not ended, the start
        // phase is over and time runs at exactly 1. Pausing or any lesson freeze stops it.
        if (!Player._instance.des && !UIControl._instance.isEnd &&!UIControl._instance.isStart && UnityEngine.Time.timeScale == 1)
        {

            timer += step * UnityEngine.Time.deltaTime;
            seconds = (int)timer;
            // Hundredths are the last two digits of timer times 100. For example, timer 3.07 gives
            // 307 % 100 = 7, padded to "07", so the display reads "03:07" and useTime is 3 + 7 *
            // 0.01 = 3.07.
            if ((int)(timer * 100) % 100 < 10)
            {
                str2 = "0" + ((int)(timer * 100) % 100).ToString();
            }
            else
            {
                str2 = ((int)(timer * 100) % 100).ToString();
            }
            // Only seconds below 10 are padded; past 99 the seconds field simply grows to three
            // digits.
            if (seconds < 10)
            {
                str1 = "0" + seconds.ToString();
            }
            else
            {
                str1 = seconds.ToString();
            }
            gameTime.text = str1 + ":" + str2;
            useTime = (seconds + float.Parse(str2) * 0.01f);
            lastNum = UserData._instance.TimeLimits[currentPointID] - seconds;
            lastTime.text = lastNum.ToString();
            passTimeT.text = lastNum.ToString();
            // The shake trigger fires on every ticking frame once 10 or fewer seconds remain,
            // including after the limit has passed and lastNum is negative.
            if (lastNum <= 10)
            {
                UIControl._instance.timerAnim.SetTrigger("shake");
            }
        }
        // The coin display is rewritten every frame from the player's coin count, through
        // UserData's number formatter.
        coinText.text = UserData._instance.SetNumGUI(Player._instance.GetCoinNum);
    }
    /// <summary>
    /// Shows the On or Off variant of each audio and vibration toggle to match the stored setting;
    /// any nonzero value counts as on.
    /// </summary>
    void InitAudio()
    {
        _Music = GameData._instance.GetInt("Music");
        _Sound = GameData._instance.GetInt("Sound");
        _Shock = GameData._instance.GetInt("Shock");
        if (_Music == 0)
        {
            BgmBtnOn.SetActive(false);
            BgmBtnOff.SetActive(true);
        }
        else
        {
            BgmBtnOn.SetActive(true);
            BgmBtnOff.SetActive(false);
        }
        if (_Sound == 0)
        {
            SoundBtnOn.SetActive(false);
            SoundBtnOff.SetActive(true);
        }
        else
        {
            SoundBtnOn.SetActive(true);
            SoundBtnOff.SetActive(false);
        }
        if (_Shock == 0)
        {
            ShockBtnOn.SetActive(false);
            ShockBtnOff.SetActive(true);
        }
        else
        {
            ShockBtnOn.SetActive(true);
            ShockBtnOff.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        
    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so scene object names must match these
    /// cases exactly. Every click plays the button sound first, and an unmatched name does nothing
    /// else.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            // Each On/Off button shows the current state, so clicking the Off one switches to On
            // and stores 1, and the On one stores 0.
            case "BgmBtnOff":
                BgmBtnOff.SetActive(false);
                BgmBtnOn.SetActive(true);
                GameData._instance.SetInt("Music", 1);
                break;
            case "BgmBtnOn":
                BgmBtnOff.SetActive(true);
                BgmBtnOn.SetActive(false);
                GameData._instance.SetInt("Music", 0);
                break;
            case "SoundBtnOff":
                SoundBtnOff.SetActive(false);
                SoundBtnOn.SetActive(true);
                GameData._instance.SetInt("Sound", 1);
                break;
            case "SoundBtnOn":
                SoundBtnOff.SetActive(true);
                SoundBtnOn.SetActive(false);
                GameData._instance.SetInt("Sound", 0);
                break;
            case "ShockBtnOff":
                ShockBtnOff.SetActive(false);
                ShockBtnOn.SetActive(true);
                GameData._instance.SetInt("Shock", 1);
                break;
            case "ShockBtnOn":
                ShockBtnOff.SetActive(true);
                ShockBtnOn.SetActive(false);
                GameData._instance.SetInt("Shock", 0);
                break;
            // Closes the teaching panel and resumes time.
            case "CloseBtn":
                teachUI.SetActive(false);
                UnityEngine.Time.timeScale = 1;
                break;
            // Freezes time and sets Player.des, which also blocks the run clock in Update. An
            // interstitial is shown at most once while UIControl.isAD stays set, and only after
            // playTime reaches 100.
            case "PauseBtn":

                timeGo.speed = 0;
                UnityEngine.Time.timeScale = 0;
                Player._instance.isPlay = false;
                Player._instance.des = true;
                PauseBtn.SetActive(false);
                PauseUI.SetActive(true);
                if (UIControl._instance.playTime >= 100 && !UIControl._instance.isAD)
                {
                    UIControl._instance.isAD = true;
                    SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () => { });
                }
                break;
            // Resumes time and shows the countdown animation object; Player.isPlay and des are
            // left for other code to restore.
            case "GoOnBtn":
                UnityEngine.Time.timeScale = 1;
                PauseUI.SetActive(false);
                daojishi.gameObject.SetActive(true);
                break;
            // When isClickRelive is set, the whole return runs inside the rewarded-video callback,
            // so nothing happens until that callback is invoked. The flag is cleared there so the
            // next return is immediate. Either path destroys the road before recreating the start,
            // checkpoint and end pieces, then shows the coin and info panels.
            case "ReturnBtn":
                if (UserData._instance.isClickRelive)
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5 += 1;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes += 1;
                        UserData._instance.isClickRelive = false;
                        UnityEngine.Time.timeScale = 1;
                        Player._instance.isPlay = true;
                        Player._instance.des = true;
                        PauseUI.SetActive(false);
                        UIControl._instance.clickTimes = 1;
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                        UIControl._instance.HideAIPlayer();
                        RoadControl._instance.DesObjAll();
                        UIControl._instance.Init();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UserData._instance.RandomType();
                        coin.SetActive(true);
                        info.SetActive(true);
                    });
                }
                else
                {
                    UnityEngine.Time.timeScale = 1;
                    Player._instance.isPlay = true;
                    Player._instance.des = true;
                    PauseUI.SetActive(false);
                    UIControl._instance.clickTimes = 1;
                    UIControl._instance.ShowDlg(DlgId.mainDlg);
                    UIControl._instance.HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.Init();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    UserData._instance.RandomType();
                    coin.SetActive(true);
                    info.SetActive(true);
                }
                break;
            // Same return-to-menu rebuild as ReturnBtn's direct path, without an ad and without
            // hiding PauseUI.
            case "BackBtn":

                UnityEngine.Time.timeScale = 1;
                Player._instance.isPlay = true;
                Player._instance.des = true;
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UserData._instance.RandomType();
                coin.SetActive(true);
                info.SetActive(true);
                break;
            // With no items owned, return leaves the method at once. Otherwise it toggles the item
            // pick and clears the shield pick, so at most one item is chosen. For example, two
            // clicks select and then deselect it.
            case "FeidieBtn":
                if (UserData._instance.FeidieNum <= 0)
                {
                    return;
                }

                Player._instance.isChooseFeidie = !Player._instance.isChooseFeidie;
                Player._instance.isChooseHuzhao = false;
                ChooseHuzhao.SetActive(false);
                if (Player._instance.isChooseFeidie)
                {
                    ChooseFeidie.SetActive(true);
                    
                }
                else
                {
                    ChooseFeidie.SetActive(false);
                    
                }
                break;
            // Mirror of FeidieBtn: it toggles the shield pick and clears the other item's pick,
            // and does nothing when none are owned.
            case "HuzhaoBtn":
                if (UserData._instance.HuzhaoNum <= 0)
                {
                    return;
                }
                Player._instance.isChooseFeidie = false;
                Player._instance.isChooseHuzhao = !Player._instance.isChooseHuzhao;
                ChooseFeidie.SetActive(false);
                if (Player._instance.isChooseHuzhao)
                {
                    ChooseHuzhao.SetActive(true);
                }
                else
                {
                    ChooseHuzhao.SetActive(false);
                }
                break;
            // Logs analytics, then the ad callback adds one item, saves it under the Feidie key,
            // hides the get button, and selects the item while clearing the shield pick.
            case "GetFeidieBtn":
                SDKTool._instan.TrackStatistics("event_1");
                SDKTool._instan.UMStatistics(61, "球球向前冲开始游戏页面飞碟道具视频获取点击次数");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;
                    UserData._instance.FeidieNum++;
                    GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
                    myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
                    GetFeidieBtn.gameObject.SetActive(false);
                    Player._instance.isChooseFeidie = true;
                    Player._instance.isChooseHuzhao = false;
                    ChooseFeidie.SetActive(true);
                    ChooseHuzhao.SetActive(false);
                });
                break;
            // Mirror of GetFeidieBtn for shields, saved under the Huzhao key.
            case "GetHuzhaoBtn":
                SDKTool._instan.TrackStatistics("event_2");
                SDKTool._instan.UMStatistics(60, "球球向前冲开始游戏页面护盾道具视频获取点击次数");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;
                    UserData._instance.HuzhaoNum++;
                    GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
                    myHunzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
                    GetHuzhaoBtn.gameObject.SetActive(false);
                    Player._instance.isChooseFeidie = false;
                    Player._instance.isChooseHuzhao = true;
                    ChooseHuzhao.SetActive(true);
                    ChooseFeidie.SetActive(false);
                    Debug.LogError("111111111");
                });
                break;
            // After the rewarded video, the trial skin becomes the ball's actual id and texture.
            // The HUD is restored and the same start-phase panel choice as OnEnable is made.
            case "WatchTryBtn":
                SDKTool._instan.TrackStatistics("event_7");
                SDKTool._instan.UMStatistics(59, "皮肤体验点击次数");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;
                    UserData._instance.reallyBallID = UserData._instance.tryId;
                    UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
                    FeidieObj.SetActive(true);
                    TrySkinUI.SetActive(false);
                    for (int i = 0; i < toHide.Count; i++)
                    {
                        toHide[i].SetActive(true);
                    }
                    if (UIControl._instance.isStart)
                    {
                        if (currentPointID != 0)
                        {
                            UIControl._instance.timerAnim.SetTrigger("shake");
                            condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                            passCondition.SetActive(true);
                            UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                            UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                        }
                        else
                        {
                            Tips.SetActive(true);
                            Player._instance.daojishi.SetActive(true);
                            passCondition.SetActive(false);
                            UnityEngine.Time.timeScale = 1;
                        }
                    }
                    else
                    {
                        Tips.SetActive(false);
                        passCondition.SetActive(false);
                        UnityEngine.Time.timeScale = 1;
                    }
                });
                break;
            // Skipping the trial reapplies the texture of the ball's actual id, then restores the
            // HUD and picks the start-phase panel the same way as WatchTryBtn.
            case "CloseTryBtn":
                UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
                FeidieObj.SetActive(true);
                TrySkinUI.SetActive(false);
                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(true);
                }
                if (UIControl._instance.isStart)
                {
                    if (currentPointID != 0)
                    {
                        UIControl._instance.timerAnim.SetTrigger("shake");
                        condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                        passCondition.SetActive(true);
                        UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                    }
                    else
                    {
                        Tips.SetActive(true);
                        Player._instance.daojishi.SetActive(true);
                        passCondition.SetActive(false);
                        UnityEngine.Time.timeScale = 1;
                    }
                }
                else
                {
                    Tips.SetActive(false);
                    passCondition.SetActive(false);
                    UnityEngine.Time.timeScale = 1;
                }
                break;
        }
    }
    [Header("游戏次数")]
    public int gameTimes;
    [Header("整段道路的长度")]
    public float Distance;
    /// <summary>
    /// Clock rate multiplier set to 1 in Start.
    /// </summary>
    private float step;
    public int seconds;
    /// <summary>
    /// Elapsed time in seconds plus hundredths, rebuilt each ticking frame from the displayed
    /// digits.
    /// </summary>
    public float useTime;
    /// <summary>
    /// Seconds left in the level's limit; can drop below zero when the run overruns.
    /// </summary>
    int lastNum;
    private int currentPointID;
    private int currentMaxPointID;

    #region 修改金币数量显示
    [Header("金币数量显示")]
    public Text coinText;
    public GameObject coin;
    public GameObject info;
    #endregion

    /// <summary>
    /// Progress of the timer widget's slide back to startPos, in scaled seconds; values past 1 are
    /// clamped by Lerp.
    /// </summary>
    private float t = 0;
}
