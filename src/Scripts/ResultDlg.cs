/*
 * Drives the end-of-round result screen. Each time it is enabled it resets the coin, multiplier
 * and button state, chooses the pass or fail buttons from Player's isOpenNext flag, and derives
 * the level id from the stored currentPointID; after a short delay it requests the top three
 * ranking for that level. Every button click goes through onBtnLisenter, which dispatches on the
 * clicked GameObject's name to start another round, return to the main dialog, collect coins or
 * run the ad-gated multiplier. The multiplier spin is split between the RandomBtn ad callback,
 * which picks beishu and sets isPut, and Update, which scrolls _put and then snaps it to the row
 * for beishu. Ranking replies arrive later through GetrankInfo, which fills the podium and the
 * player's own row.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultDlg : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; if several instances awaken, the last one to run
    /// Awake is the one other code reaches.
    /// </summary>
    public static ResultDlg _instance;

    [Header("金币收集位置")]
    public Transform startCoinPos;
    [Header("非教学结算第二阶段界面")]
    public GameObject _resultUI2;
    [Header("点击领取按钮后隐藏金币闪光，播放特效")]
    public GameObject coin_lighting;
    public GameObject openEffect;

    [Header("过关显示的按钮组")]
    public List<GameObject> passButtons;
    [Header("未过关显示的按钮组")]
    public List<GameObject> noPassButtons;

    [Header("延迟5秒显示领取按钮")]
    public Button GetBtn;
    [Header("显示金币")]
    public GameObject Coin;
    [Header("玩家本局金币获得数量显示")]
    public Text GetCoinNumT;

    [Header("第一次翻倍按钮显示与后续显示切换")]
    public Text RandomBtnText;
    [Header("拉霸界面动画")]
    public Animator LabaAnima;
    [Header("拉霸界面金币显示")]
    public Text CoinNumT;
    [Header("拉霸翻倍奖励UI")]
    public GameObject LabaUI;
    [Header("视频随机按钮")]
    public Button RandomBtn;
    [Header("进入拉霸奖励界面未看视频前隐藏领取按钮")]
    public Button GetRandomBtn;
    [Header("拉霸翻倍奖励时的金币奖励数量")]
    public double BeishuCoinNum = 0;
    [Header("结算时观看视频获得的奖励倍数")]
    public int beishu;
    [Header("滚动的时间")]
    public int time11 = 90;
    [Header("是否开始摇杆")]
    public bool isPut;
    [Header("滚动的父节点")]
    public Transform _put;
    [Header("滚动计时器")]
    public int putTimer;

    [Header("教学关卡结算时不显示的对象")]
    public List<GameObject> toHideInteach;
    [Header("教学关卡结算时要显示的对象")]
    public List<GameObject> toShowInteach;
    [Header("教学关卡结算旋转的球")]
    public Transform ball;
    [Header("当没有记录时不显示最佳纪录")]
    public GameObject bestRecord;
    [Header("当前关卡")]
    public Text currentPointText;
    [Header("当前时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;
    [Header("是否突破记录")]
    public GameObject breakRecord;

    [Header("排行数据列表")]
    public List<RankData> _rankList = new List<RankData>();

    [Header("排行榜第一的数据信息")]
    public Image FirstT;
    public Text FirstName, FirstScore;
    [Header("排行榜第二的数据信息")]
    public Image SecondT;
    public Text SecondName, SecondScore;
    [Header("排行榜第三的数据信息")]
    public Image ThirdT;
    public Text ThirdName, ThirdScore;
    [Header("玩家的排行数据信息")]
    public Text MyRank;
    public Image MyT;
    public Text MyName, MyScore;

    /// <summary>
    /// Level id for this result: the stored currentPointID, minus one when the round was finished.
    /// Level 0 selects the alternate layout, skips the ranking request and takes the direct path in
    /// GetBtn and DoubleGetBtn.
    /// </summary>
    private int currentPointID;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Keeps the collect button hidden for 2 seconds of scaled game time after the screen opens, so
    /// it stays hidden longer if Time.timeScale is below 1. OnEnable hides the button before
    /// starting this coroutine.
    /// </summary>
    IEnumerator ShowGetBtn()
    {
        yield return new WaitForSeconds(2f);
        GetBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs every time the dialog is activated, so all reset work is here rather than in Start; the
    /// ranking request is deferred to Wait so the layout set below is already in place.
    /// </summary>
    private void OnEnable()
    {
        // The interstitial is requested only once playTime reaches 100 and isAD is false; isAD is
        // set before the call, so later enables skip the ad while it stays true.
        if (UIControl._instance.playTime >= 100 && UIControl._instance.isAD == false)
        {
            UIControl._instance.isAD = true;
            SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1",
            () =>
            {
            });
        }

        coin_lighting.SetActive(true);
        openEffect.SetActive(false);
        AudioManager._instance.PlayBGAudio("Main");
        _resultUI2.SetActive(false);
        // The pass and fail button groups are toggled as mutually exclusive sets; if one object
        // appears in both lists, the second loop to run decides its final state.
        if (Player._instance.player.isOpenNext)
        {
            foreach (GameObject g in passButtons)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in noPassButtons)
            {
                g.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject g in passButtons)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in noPassButtons)
            {
                g.SetActive(true);
            }
        }

        // Commits the chosen ball skin: the texture and the burst particle colour are both indexed
        // by reallyBallID, so chooseBallID must be a valid index into both ballTexture and
        // ballBoomColors.
        UserData._instance.reallyBallID = UserData._instance.chooseBallID;
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.reallyBallID];

        GetBtn.gameObject.SetActive(false);
        StartCoroutine(ShowGetBtn());

        // Puts the multiplier strip back at its top position (100, 0, 0) and clears isPut, so a
        // spin interrupted by disabling the dialog does not resume from its old offset.
        _put.localPosition = new Vector3(100, 0, 0);
        isPut = false;
        RandomBtn.enabled = true;
        GetRandomBtn.enabled = true;
        GetRandomBtn.gameObject.SetActive(true);
        LabaUI.SetActive(false);
        Coin.SetActive(true);
        GetCoinNumT.text = "本局金币获得：" + UserData._instance.SetNumGUI(Player._instance.GetCoinNum);
        RandomBtnText.text = "我要翻倍";
        CoinNumT.text = UserData._instance.SetNumGUI(Player._instance.GetCoinNum);
        // The multiplier pool starts at the plain round reward; with GetCoinNum 120 the multiplier
        // reward is 120 until a spin finishes.
        BeishuCoinNum = Player._instance.GetCoinNum; beishu = 0;
        CheckpointRunDlg._instance.timer = 0;
        CheckpointRunDlg._instance.seconds = 0;
        CheckpointRunDlg._instance.useTime = 0;

        ball.gameObject.SetActive(false);
        UIControl._instance.timerAnim.gameObject.SetActive(false);
        // Cleared here so podium data from an earlier level is not reused if the new ranking
        // request fails or returns nothing.
        _rankList = new List<RankData>();

        // When the round was finished the stored id has already moved on, so one is subtracted: a
        // stored value of 5 gives level 4, while an unfinished round with 5 stored stays on level
        // 5.
        if (Player._instance.player.isFnish)
        {
            currentPointID = GameData._instance.GetInt("currentPointID", 0) - 1;
        }
        else
        {
            currentPointID = GameData._instance.GetInt("currentPointID", 0);
        }

        // Level 0 swaps the two lists: toHideInteach is hidden and toShowInteach is shown; every
        // other level does the reverse.
        if (currentPointID == 0)
        {
            foreach (GameObject g in toHideInteach)
            {
                g.SetActive(false);
            }

            foreach (GameObject g in toShowInteach)
            {
                g.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject g in toHideInteach)
            {
                g.SetActive(true);
            }

            foreach (GameObject g in toShowInteach)
            {
                g.SetActive(false);
            }
        }

        UIControl._instance.lastTime.SetActive(false);
        UIControl._instance.isGame = false;
        

        // Started last, after currentPointID is set, because Wait reads it to decide whether to
        // request the ranking.
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Waits 0.1 seconds after enabling, then shows SetTip when GameTimes equals exactly 2 and
    /// requests ranks 0 to 2 for the current level; level 0 sends no ranking request.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameData._instance.GetInt("GameTimes", 0) == 2)
        {
            UIControl._instance.ShowTips(TipsId.SetTip);
        }

            if(currentPointID>0)
GetloadRank(0, 3, currentPointID);
    }

    /// <summary>
    /// Re-shows the rotating ball when a level-0 result closes; the button handlers hide it
    /// themselves before leaving.
    /// </summary>
    private void OnDisable()
    {
        if (currentPointID == 0)
            ball.gameObject.SetActive(true);
    }

    void Update()
    {
        // Spins the ball at 300 degrees per second around the negative y axis, scaled by deltaTime
        // so the speed does not depend on frame rate.
        ball.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
        if (isPut)
        {
            // Wraps the strip back to the top once its local y reaches -1050, so the reel loops
            // during a long spin instead of scrolling off.
            if (_put.localPosition.y <= -1050)
            {
                _put.localPosition = new Vector3(100, 0, 0);
            }
            // The step is a fixed 0.2 per frame rather than scaled by deltaTime, so scroll speed
            // follows frame rate just as the time11 duration does.
            _put.Translate(Vector3.down * 0.2f);
            putTimer++;
            // After time11 frames the strip snaps to the row for beishu, 150 units per step below
            // the top: beishu 2 gives -150 and beishu 6 gives -750. Any other value leaves the
            // strip where it stopped.
            if (putTimer >= time11)
            {
                isPut = false;
                putTimer = 0;
                switch (beishu)
                {
                    case 2:
                        _put.localPosition = new Vector3(100, -150, 0);
                        break;
                    case 3:
                        _put.localPosition = new Vector3(100, -300, 0);
                        break;
                    case 4:
                        _put.localPosition = new Vector3(100, -450, 0);
                        break;
                    case 5:
                        _put.localPosition = new Vector3(100, -600, 0);
                        break;
                    case 6:
                        _put.localPosition = new Vector3(100, -750, 0);
                        break;
                    default:
                        break;
                }
                // Both buttons were disabled in the RandomBtn callback; re-enabling them here
                // blocks a new spin or a collect until the current spin has landed.
                RandomBtn.enabled = true;
                GetRandomBtn.enabled = true;
            }
        }

    }

    /// <summary>
    /// Dispatches on button.name, so renaming a button's GameObject silently disconnects it;
    /// unknown names only play the click sound.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "ReturnBtn"://返回首页
                ball.gameObject.SetActive(false);
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;

                // Setting des on every AI player before tearing the road down applies to every
                // case that leaves the result screen.
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                // The road is rebuilt in a fixed order: destroy everything, then create the start,
                // checkpoint and end segments.
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();

                break;
            // Unlike ReturnBtn, only DesObjAll runs and no road segments are created before the
            // ready dialog opens in WarMode.
            case "MatchBtn"://匹配模式
                ball.gameObject.SetActive(false);
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;

                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                SDKTool._instan.TrackStatistics("event_9");
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UserData._instance.RandomType();
                UIControl._instance.ShowDlg(DlgId.readyDlg);

                break;
            case "RestartBtn":
                ball.gameObject.SetActive(false);
                // Writes the result's level back as the stored id so the replay is the same level.
                // For example, after a finished level 4 (stored 5), this stores 4 again.
                GameData._instance.SetInt("currentPointID", currentPointID);
                SDKTool._instan.UMStatistics(13 + currentPointID, "球球向前冲第" + currentPointID + "关开始次数");
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;

                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();

                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_8");
                UIControl._instance.gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();

                UIControl._instance.isAll = true;
                UserData._instance.isTrySkin = false;
                UIControl._instance.noHaveID = new List<int>();
                UIControl._instance.noHaveWords = new List<int>();
                UIControl._instance.tryIndex = 0;
                // Collects every skin in trySkinList that the player does not own (the "Player"+id
                // flag is false). noHaveID holds the skin ids and noHaveWords holds their
                // positions in trySkinList, so the two lists stay index-aligned.
                for (int i = 0; i < UserData._instance.trySkinList.Count; i++)
                {
                    if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i].ToString(), false) == false)
                    {
                        UIControl._instance.isAll = false;
                        UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]);
                        UIControl._instance.noHaveWords.Add(i);
                    }
                }
                // The index into the unowned lists defaults to 0 and is only randomized when a
                // trial skin is chosen.
                int _ss = 0;
                if (UIControl._instance.isAll == false)
                {
                    // Random.Range(0, 10) with int bounds returns 0 to 9, so values 0, 1 and 2
                    // give a 3-in-10 chance of a trial skin. For example, with trySkinList [7, 9,
                    // 12] and 9 owned, noHaveID is [7, 12], noHaveWords is [0, 2], and _ss 1 picks
                    // skin 12.
                    if (UnityEngine.Random.Range(0, 10) < 3)
                    {
                        UserData._instance.isTrySkin = true;
                        _ss = UnityEngine.Random.Range(0, UIControl._instance.noHaveID.Count);
                        UserData._instance.tryId = UIControl._instance.noHaveID[_ss];
                        //试用皮肤

                        Debug.LogError(UIControl._instance.noHaveID[_ss] + "--------------试用皮肤");
                    }
                    else
                    {
                        UserData._instance.isTrySkin = false;
                    }
                }

                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);

                // The words text is set whenever any skin is unowned, using noHaveWords[_ss]; in
                // the example above, _ss 1 selects trySkinWordsList[2].
                if (UIControl._instance.noHaveWords.Count > 0)
                {
                    CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[_ss]];
                    Debug.LogError(UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[_ss]]);
                }
                // The run timer fields and the shown "00:00" are reset after the run dialog is
                // shown, so the new round starts from zero.
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.seconds = 0;
                CheckpointRunDlg._instance.useTime = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";

                UIControl._instance.HideAIPlayer();
                AudioManager._instance.RangeBg();
                break;
            // Starts the level currently stored in currentPointID without writing it back first,
            // unlike RestartBtn; the trial-skin roll and timer reset that follow match RestartBtn,
            // except that RangeBg is not called.
            case "NextBtn"://继续挑战
                ball.gameObject.SetActive(false);
                Debug.LogError(GameData._instance.GetInt("currentPointID", 0));
                SDKTool._instan.UMStatistics(13 + currentPointID, "球球向前冲第" + currentPointID + "关开始次数");
                UIControl._instance.ResetToggles();
                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();

                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_8");
                UIControl._instance.gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();

                UIControl._instance.isAll = true;
                UserData._instance.isTrySkin = false;
                UIControl._instance.noHaveID = new List<int>();
                UIControl._instance.noHaveWords = new List<int>();
                UIControl._instance.tryIndex = 0;
                for (int i = 0; i < UserData._instance.trySkinList.Count; i++)
                {
                    if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i].ToString(), false) == false)
                    {
                        UIControl._instance.isAll = false;
                        UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]);
                        UIControl._instance.noHaveWords.Add(i);
                    }
                }
                int num = 0;
                if (UIControl._instance.isAll == false)
                {
                    if (UnityEngine.Random.Range(0, 10) < 3)
                    {
                        UserData._instance.isTrySkin = true;
                        num = UnityEngine.Random.Range(0, UIControl._instance.noHaveID.Count);
                        UserData._instance.tryId = UIControl._instance.noHaveID[num];
                        //试用皮肤

                        Debug.LogError(UIControl._instance.noHaveID[num] + "--------------试用皮肤");
                    }
                    else
                    {
                        UserData._instance.isTrySkin = false;
                    }
                }

                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);

                if (UIControl._instance.noHaveWords.Count > 0)
                {
                    CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[num]];
                    Debug.LogError(UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[num]]);
                }
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.seconds = 0;
                CheckpointRunDlg._instance.useTime = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();
                break;
            // Opens the box tip with a fixed 200-coin reward and only the coin visual; isChangeDlg
            // is false here, while the multiplier paths set it to true.
            case "CoinBtn":
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.isChangeDlg = false;
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币200";
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                ball.gameObject.SetActive(false);
                AudioManager._instance.RangeBg();
                break;
            // Swaps the glow for the open effect, then flies the plain round reward to
            // UIControl.coinEnd. What runs after WaitCoinOver depends on currentPointID.
            case "GetBtn"://领取按钮
                coin_lighting.SetActive(false);
                openEffect.SetActive(true);
                if (currentPointID == 0)
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum, 0);
                    // For level 0, once the coin animation ends the callback runs the same
                    // main-dialog reset and road rebuild as ReturnBtn, then hides the ball.
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        UIControl._instance.ResetToggles();
                        UIControl._instance.clickTimes = 1;
                        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                        {
                            UIControl._instance.AIPlayers[i].des = true;
                        }
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                        UIControl._instance.HideAIPlayer();
                        RoadControl._instance.DesObjAll();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UIControl._instance.Init();
                        UIControl._instance.gameMode = GameMode.Checkpoint;
                        UserData._instance.RandomType();

                        ball.gameObject.SetActive(false);
                    }));

                }
                else
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum, 0);
                    // For other levels, the second result panel opens only after the coin
                    // animation ends.
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        _resultUI2.SetActive(true);
                    }));
                }

                break;
            // Triples the round reward. When isRemoveAD is set the reward is granted directly;
            // otherwise the same work runs inside the video callback, which also increments the
            // AppData ad counters and refreshes MergeDlg's daily and achievement counts.
            case "DoubleGetBtn":
                ball.gameObject.SetActive(false);
                SDKTool._instan.TrackStatistics("event_4");
                SDKTool._instan.UMStatistics(65, "金币三倍获取广告点击次数");

                if (currentPointID == 0)
                {
                    if (UserData._instance.isRemoveAD)
                    {
                        coin_lighting.SetActive(false);
                        openEffect.SetActive(true);
                        UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                        OpenBoxTip._instance.getButtonShow.text = "不差钱";
                        OpenBoxTip._instance.isChangeDlg = true;
                        UserData._instance.isThreeGet = true;
                        // Level 0 hands the tripled amount to the box tip; for example, a
                        // GetCoinNum of 120 gives addNum 360.
                        OpenBoxTip._instance.addNum = Player._instance.GetCoinNum * 3;
                        OpenBoxTip._instance.RewardT.text = "金币X" + UserData._instance.SetNumGUI(Player._instance.GetCoinNum * 3);
                        OpenBoxTip._instance.Skin.SetActive(false);
                        OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                        OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                        OpenBoxTip._instance.Ball.SetActive(false);
                        OpenBoxTip._instance.Coin.SetActive(true);
                        OpenBoxTip._instance.Xin.SetActive(false);
                        OpenBoxTip._instance.R_prop.SetActive(false);
                    }
                    else
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
                       () =>
                       {
                           AppData.Instance.getADTimes_5++;
                           MergeDlg._instance.RefreshDailyMaskNum();

                           MergeDlg._instance.RefreshAchieveNum();
                           AppData.Instance._GetADTimes++;
                           coin_lighting.SetActive(false);
                           openEffect.SetActive(true);
                           UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                           OpenBoxTip._instance.getButtonShow.text = "不差钱";
                           OpenBoxTip._instance.isChangeDlg = true;
                           OpenBoxTip._instance.addNum = Player._instance.GetCoinNum * 3;
                           OpenBoxTip._instance.RewardT.text = "金币X" + (Player._instance.GetCoinNum * 3).ToString();
                           OpenBoxTip._instance.Skin.SetActive(false);
                           OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                           OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                           OpenBoxTip._instance.Ball.SetActive(false);
                           OpenBoxTip._instance.Coin.SetActive(true);
                           OpenBoxTip._instance.Xin.SetActive(false);
                           OpenBoxTip._instance.R_prop.SetActive(false);
                       });
                    }
                }
                else
                {
                    if (UserData._instance.isRemoveAD)
                    {
                        coin_lighting.SetActive(false);
                        openEffect.SetActive(true);
                        UserData._instance.isThreeGet = true;
                        // Other levels fly three times GetCoinNum straight to the counter and open
                        // _resultUI2 when the animation ends.
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum * 3, 0);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            _resultUI2.SetActive(true);
                        }));
                    }
                    else
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
                       () =>
                       {
                           AppData.Instance.getADTimes_5++;
                           MergeDlg._instance.RefreshDailyMaskNum();

                           MergeDlg._instance.RefreshAchieveNum();
                           AppData.Instance._GetADTimes++;
                           coin_lighting.SetActive(false);
                           openEffect.SetActive(true);
                           UserData._instance.isThreeGet = true;
                           UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, Player._instance.GetCoinNum * 3, 0);
                           StartCoroutine(UserData._instance.WaitCoinOver(() =>
                           {
                               _resultUI2.SetActive(true);
                           }));
                       });
                    }


                }

                break;

            // Opens the multiplier panel and resets the spin button label; it does not reset
            // beishu or BeishuCoinNum, so a previous spin's result stays collectable.
            case "LabaBtn":
                LabaUI.SetActive(true);
                RandomBtnText.text = "我要翻倍";
                break;
            // Pays BeishuCoinNum through the box tip, which is the plain round reward until a spin
            // has finished.
            case "GetRandomBtn":
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.isChangeDlg = true;
                OpenBoxTip._instance.addNum = BeishuCoinNum;
                OpenBoxTip._instance.RewardT.text = "金币X" + BeishuCoinNum.ToString();
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                ball.gameObject.SetActive(false);
                break;
            // Each spin is ad-gated. The callback starts the lever animation and disables both
            // buttons until Update lands the spin, then rolls the multiplier.
            case "RandomBtn":
                SDKTool._instan.TrackStatistics("event_5");
                //显示视频
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1",
                        () =>
                        {
                            AppData.Instance.getADTimes_5++;
                            MergeDlg._instance.RefreshDailyMaskNum();

                            MergeDlg._instance.RefreshAchieveNum();
                            AppData.Instance._GetADTimes++;
                            LabaAnima.SetTrigger("isLaba");
                            RandomBtnText.text = "再来一次";
                            RandomBtn.enabled = false;
                            GetRandomBtn.enabled = false;
                            GetRandomBtn.gameObject.SetActive(true);

                            Debug.LogError("点击观看视频随机翻倍奖励...");
                            // Random.Range(1, 101) with int bounds returns 1 to 100, so the
                            // chances are 25% for x2 (1–25), 40% for x3 (26–65), 20% for x4
                            // (66–85), 10% for x5 (86–95) and 5% for x6 (96–100).
                            int countBeishu = UnityEngine.Random.Range(1, 101);
                            if (countBeishu <= 25)//2倍概率
                                beishu = 2;//2倍概率
                            else if (countBeishu > 25 && countBeishu <= 65)//3倍概率
                                beishu = 3;
                            else if (countBeishu > 65 && countBeishu <= 85)//4倍概率
                                beishu = 4;
                            else if (countBeishu > 85 && countBeishu <= 95)//5倍概率
                                beishu = 5;
                            else//6倍概率
                                beishu = 6;
                            Debug.LogError(beishu);
                            // Recomputed from GetCoinNum on every spin, so spins replace each
                            // other instead of compounding: GetCoinNum 120 with beishu 4 gives
                            // 480, and a following x2 spin gives 240, not 960.
                            BeishuCoinNum = Player._instance.GetCoinNum;
                            BeishuCoinNum = BeishuCoinNum * beishu;
                            // Setting isPut hands the animation to Update, which scrolls for
                            // time11 frames and then snaps to the row for this beishu.
                            isPut = true;
                        });


                break;
        }
    }
    #region 排行
    /// <summary>
    /// 发送获取排行
    /// </summary>
    public void GetloadRank(int rankStart, int rankCount, int type)
    {
        // Builds the request with rpc 105, the start rank, the entry count and the level id as
        // type, wraps it under the key "data", serializes it with LitJson, and sends it through
        // Net. The reply is delivered to GetrankInfo.
        WorldRankings _wm = new WorldRankings();
        _wm.rpc = 105;
        _wm.rankStart = rankStart;
        _wm.rankCount = rankCount;
        _wm.type = type;

        Dictionary<string, WorldRankings> _dic1 = new Dictionary<string, WorldRankings>();
        _dic1.Add("data", _wm);

        string json = JsonMapper.ToJson(_dic1);
        StartCoroutine(Net._Instance.Send(json, new Net.WebRequestBack(GetrankInfo)));
    }
    /// <summary>
    /// 获取排行后返回来的数据
    /// </summary>
    /// <param name="str"></param>
    public void GetrankInfo(string str)
    {
        Debug.LogError("获取排行后返回来的数据.." + str);
        // A reply equal to "error" returns before parsing, leaving the texts from the previous
        // reply or from the scene.
        if (str.Equals("error"))
        {
            Debug.Log("连接网络出错,读取本地数据...");
            return;
        }
        JsonData _jdata = JsonMapper.ToObject(str);

        JsonData _myRank = _jdata["msgs"]["myRank"];
        if (_myRank != null)
        {
            string _pointKey = "pointrankIndex_" + currentPointID;
            string _pointkey2 = "point_" + currentPointID;
            // Adds one to the server's myRank value, so 0 shows as 1 and -1 becomes 0, which shows
            // "无". The adjusted value is stored under pointrankIndex_<level> before it is shown.
            int _rankIndex = int.Parse(_myRank.ToString()) + 1;
            Debug.LogError(_rankIndex);
            GameData._instance.SetInt(_pointKey, _rankIndex);
            // Ranks 1 to 99 are shown exactly; 100–199, 200–499 and 500 or above are shown as
            // buckets. For example, 150 shows "100~200" and 720 shows "500+".
            if (_rankIndex <= 0)
            {
                MyRank.text = "无";
            }
            else if (_rankIndex < 100)
            {
                MyRank.text = _rankIndex.ToString();
            }
            else if (_rankIndex < 200)
            {
                MyRank.text = "100~200";
            }
            else if (_rankIndex < 500)
            {
                MyRank.text = "200~500";
            }
            else
            {
                MyRank.text = "500+";
            }

            // A stored time of 10000 or more, including the default when no value is saved under
            // point_<level>, counts as no completion record.
            if (GameData._instance.GetFloat(_pointkey2, 10000f) >= 10000f)
            {
                MyScore.text = "未通关暂无纪录";
            }
            else
            {
                MyScore.text = GameData._instance.GetFloat(_pointkey2, 10000f) + "`S";
            }
            MyName.text = GameData._instance.GetString("PlayerID", string.Empty);
            MyT.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];

        }

        JsonData _rankLists = _jdata["msgs"]["rankLists"];
        if (_rankLists != null)
        {
            // An empty list returns early and leaves the podium texts untouched.
            if (_rankLists.Count == 0)
            {
                return;
            }

            _rankList = new List<RankData>();
            for (int i = 0; i < _rankLists.Count; i++)
            {
                // Each field is validated before use and falls back to an empty name or 0, so a
                // bad avatarID or level cannot index past the sprite or level-info lists.
                RankData _rank = new RankData();
                if (_rankLists[i]["nickName"] != null)
                {
                    _rank.nickName = _rankLists[i]["nickName"].ToString();
                }
                else
                {
                    _rank.nickName = "";
                }

                // avatarID is accepted only when it is below the avatar sprite count; with 8
                // sprites, 8 falls back to 0.
                if (_rankLists[i]["avatarID"] != null && int.Parse(_rankLists[i]["avatarID"].ToString()) <
                    UserData._instance._touxiangSprites.Count)
                {
                    _rank.avatarID = int.Parse(_rankLists[i]["avatarID"].ToString());
                }
                else
                {
                    _rank.avatarID = 0;
                }

                if (_rankLists[i]["score"] != null && float.Parse(_rankLists[i]["score"].ToString()) >= 0)
                {
                    _rank.score = float.Parse(_rankLists[i]["score"].ToString());
                }
                else
                {
                    _rank.score = 0.00f;
                }

                // Levels must be below _LevelInfoList.Count - 1, so with 10 entries the accepted
                // upper bound is 8.
                if (_rankLists[i]["level"] != null && int.Parse(_rankLists[i]["level"].ToString()) <
                    UserData._instance._LevelInfoList.Count - 1)
                {
                    _rank.level = int.Parse(_rankLists[i]["level"].ToString());
                }
                else
                {
                    _rank.level = 0;
                }

                // starsNum is accepted only below 4, so 0 to 3 are kept and anything higher
                // becomes 0.
                if (_rankLists[i]["starsNum"] != null && int.Parse(_rankLists[i]["starsNum"].ToString()) < 4)
                {
                    _rank.starsNum = int.Parse(_rankLists[i]["starsNum"].ToString());
                }
                else
                {
                    _rank.starsNum = 0;
                }

                if (_rankLists[i]["rankIndex"] != null && int.Parse(_rankLists[i]["rankIndex"].ToString()) >= 0)
                {
                    _rank.rankIndex = int.Parse(_rankLists[i]["rankIndex"].ToString());
                }
                else
                {
                    _rank.rankIndex = 0;
                }

                _rankList.Add(_rank);
            }
            // The first podium slot is always filled because the list is known to be non-empty
            // here; the second and third are filled only when the reply has that many entries, and
            // otherwise keep their earlier text.
            FirstT.sprite = UserData._instance._touxiangSprites[_rankList[0].avatarID];
            FirstName.text = _rankList[0].nickName;
            FirstScore.text = _rankList[0].score.ToString() + "M";
            if (_rankList.Count > 1)
            {
                SecondT.sprite = UserData._instance._touxiangSprites[_rankList[1].avatarID];
                SecondName.text = _rankList[1].nickName;
                SecondScore.text = _rankList[1].score.ToString() + "M";
            }
            if (_rankList.Count > 2)
            {
                ThirdT.sprite = UserData._instance._touxiangSprites[_rankList[2].avatarID];
                ThirdName.text = _rankList[2].nickName;
                ThirdScore.text = _rankList[2].score.ToString() + "M";
            }
        }

    }
    #endregion
}
