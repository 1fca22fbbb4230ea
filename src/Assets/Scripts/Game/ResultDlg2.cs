/*
 * Drives an end-of-run reward screen. Each time the object is enabled, OnEnable may first show a
 * video or interstitial ad, then Init resets every panel and button and picks a reward from the
 * current game mode. The reward is kept in EndCoinNum. onBtnLisenter, wired to the buttons by
 * name, then pays that amount once or three times through UIControl.CollectCoin. After the coin
 * animation it routes to the main or level-choice dialog, and it clears Road, GroundPool and
 * ThemeWallPool along the way. Two parallel sets of buttons, plain and underscore-prefixed, are
 * always shown, hidden and enabled together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable bundle of scene references and counters for a level's in-run display, so the
/// Inspector shows it as one nested block.
/// </summary>
[System.Serializable]
public class RunIngCheckpointInfo
{
    [Header("字母关卡显示信息")]
    public GameObject wordInfo;
    [Header("开始教学信息")]
    public GameObject teachInfo;
    [Header("收集相同的信息")]
    public GameObject sameBallInfo;
    [Header("无尽模式显示信息")]
    public GameObject endlessInfo;
    [Header("收集相同球的数量")]
    public Text collectHaveNum;
    [Header("收集相同球的目标")]
    public Text collectAllNum;
    [Header("胜利结束界面")]
    public GameObject successObj;
    [Header("显示在头顶的字母的预制")]
    public GameObject wordItem;
    [Header("字母挂载的父节点")]
    public Transform wordsParent;
    [Header("生成的字母列表")]
    public List<GameObject> wordsList;
    [Header("已经填充的列表的ID")]
    public List<int> fillList;
    [Header("26个字母的图片")]
    public List<Sprite> wordsImg;
    [Header("本关需要跳跃的次数")]
    public int jumpAllNum;
    [Header("本关要跳跃的次数显示")]
    public Text jumpAllNumT;
    [Header("本关已经跳跃的次数显示")]
    public Text jumpNumT;
    /// <summary>
    /// Starts at 1 instead of 0 as its field initializer; any serialized value set in the Inspector
    /// replaces it.
    /// </summary>
    [Header("本关跳跃的次数")]
    public int jumpNum = 1;
    [Header("跳跃模式需要显示的过关条件")]
    public GameObject JumpInfo;
}
public class ResultDlg2 : MonoBehaviour
{
    [Header("金币收集位置")]
    public Transform startCoinPos;
    [Header("显示玩家信息和金币")]
    public GameObject info;
    public GameObject coin;
    /// <summary>
    /// Every button here has a twin in the second group below (ThreeGetBtn, GetBtn, BackMainBtn),
    /// and every code path toggles both members of a pair together, so a change to one must be
    /// mirrored in the other.
    /// </summary>
    [Header("当金币=0时不显示三倍按钮")]
    public Button _ThreeGetBtn;
    [Header("当金币=0时不显示领取按钮")]
    public Button _GetBtn;
    [Header("当金币=0时显示返回按钮")]
    public Button _BackMainBtn;
    [Header("点击领取隐藏金币闪光显示特效")]
    public GameObject coin_lighting;
    public GameObject openEffect;
    [Header("球球向前冲教学关卡过关显示")]
    public GameObject passTeachInfo;
    [Header("关卡模式下过关显示")]
    public GameObject yesInfo;
    [Header("关卡模式下未过关显示")]
    public GameObject noInfo;
    [Header("无尽模式下显示的结算对象")]
    public GameObject endlessInfo;
    [Header("无尽模式以外显示的结算对象")]
    public GameObject otherModeInfo;
    [Header("此次分数")]
    public Text currentScore;
    [Header("最高纪录")]
    public Text bestScore;
    [Header("新纪录")]
    public GameObject Xinjilu;
    [Header("奖励显示")]
    public Text reward;
    [Header("无尽奖励显示")]
    public Text end_reward;
    [Header("当金币=0时不显示三倍按钮")]
    public Button ThreeGetBtn;
    [Header("当金币=0时不现实领取按钮")]
    public Button GetBtn;
    [Header("当金币=0时显示返回按钮")]
    public Button BackMainBtn;
    [Header("结算奖励金币数量")]
    public double EndCoinNum;
    [Header("当前结算时选择的关卡")]
    public int currentPointID;
    public GameObject vip;
    void Start()
    {
    }
    /// <summary>
    /// Shows the plain claim buttons two seconds after Init has shown the triple-claim buttons, so
    /// the triple option is visible alone for that time.
    /// </summary>
    IEnumerator LoadGetBtn()
    {
        yield return new WaitForSeconds(2);
        GetBtn.gameObject.SetActive(true);
        _GetBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// Runs on every activation of the screen, not just the first, so all state has to be rebuilt
    /// in Init rather than in Start.
    /// </summary>
    private void OnEnable()
    {
        SDKTool._instan.HideAd(AdType.Banner.ToString(), "0");
        // When isClickRelive is set, Init runs only inside the video ad callback. The panels keep
        // whatever state they had until that callback fires, and the flag is cleared there so the
        // next activation goes straight to Init.
        if (UserData._instance.isClickRelive)
        {
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
            {
                AppData.Instance.getADTimes_5 += 1;
                MergeDlg._instance.RefreshDailyMaskNum();
                MergeDlg._instance.RefreshAchieveNum();
                AppData.Instance._GetADTimes += 1;
                UserData._instance.isClickRelive = false;
                Init();
            });
        }
        else
        {
            Init();
        }

        // isAD is set before the interstitial is requested, so later activations skip it for as
        // long as that flag stays true.
        if (UIControl._instance.playTime >= 100 && !UIControl._instance.isAD)
        {
            UIControl._instance.isAD = true;
            SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () =>
            {
            });
        }
    }

    /// <summary>
    /// Resets every panel and button to a default, then lets the gameMode switch override them and
    /// compute EndCoinNum. It ends by writing the reward text. A mode with no case, such as
    /// WarMode, keeps EndCoinNum at 0 with Get and ThreeGet visible and BackMain hidden.
    /// </summary>
    void Init()
    {
        if (UserData._instance.isRemoveAD)
        {
            vip.SetActive(true);
        }
        else
        {
            vip.SetActive(false);
        }
        // When the player object reports isFnish, the stored id is read minus one. For example, a
        // stored 4 gives 3, so the screen refers to the level just played rather than the stored
        // value.
        if (Player._instance.player.isFnish)
        {
            currentPointID = GameData._instance.GetInt("currentPointID", 0) - 1;
        }
        else
        {
            currentPointID = GameData._instance.GetInt("currentPointID", 0);
        }
        // Baseline state: the coin glow is on, the open effect is off and all four claim buttons
        // are enabled again, because the click handlers disable them.
        coin_lighting.SetActive(true);
        openEffect.SetActive(false);
        coin.SetActive(true);
        info.SetActive(true);
        EndCoinNum = 0;
        GetBtn.enabled = true;
        _GetBtn.enabled = true;
        ThreeGetBtn.enabled = true;
        _ThreeGetBtn.enabled = true;
        endlessInfo.SetActive(false);
        otherModeInfo.SetActive(false);
        passTeachInfo.SetActive(false);

        BackMainBtn.gameObject.SetActive(false);
        _BackMainBtn.gameObject.SetActive(false);
        GetBtn.gameObject.SetActive(true);
        _GetBtn.gameObject.SetActive(true);
        _ThreeGetBtn.gameObject.SetActive(true);
        ThreeGetBtn.gameObject.SetActive(true);
        Xinjilu.SetActive(false);
        AudioManager._instance.PlayBGAudio("Main");
        // The road is torn down as soon as results show, before any mode-specific work.
        Road.Instance.desAll();
        switch (UIControl._instance.gameMode)
        {
            case GameMode.Checkpoint:
                SDKTool._instan.UMStatistics(154, "球球向前冲结算界面展示次数");
                // Level 0 shows only the teaching panel; yesInfo and noInfo are left as they were.
                // Success and failure both pay Player.GetCoinNum.
                if (currentPointID == 0)
                {
                    passTeachInfo.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                    EndCoinNum = Player._instance.GetCoinNum;
                }
                else
                {
                    otherModeInfo.SetActive(true);
                    if (Player._instance.player.isOpenNext)
                    {
                        yesInfo.SetActive(true);
                        AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                        noInfo.SetActive(false);
                        EndCoinNum = Player._instance.GetCoinNum;
                    }
                    else
                    {
                        yesInfo.SetActive(false);
                        noInfo.SetActive(true);
                        EndCoinNum = Player._instance.GetCoinNum;
                    }
                }
                // The same button rule is repeated in each mode. With no coins only BackMain is
                // shown. Otherwise the triple buttons show at once and the plain Get buttons
                // appear through LoadGetBtn two seconds later.
                if (EndCoinNum <= 0)
                {
                    ThreeGetBtn.gameObject.SetActive(false);
                    _ThreeGetBtn.gameObject.SetActive(false);
                    BackMainBtn.gameObject.SetActive(true);
                    _BackMainBtn.gameObject.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                }
                else
                {
                    ThreeGetBtn.gameObject.SetActive(true);
                    _ThreeGetBtn.gameObject.SetActive(true);
                    BackMainBtn.gameObject.SetActive(false);
                    _BackMainBtn.gameObject.SetActive(false);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                    StartCoroutine(LoadGetBtn());
                }
                break;
            case GameMode.JumpGame:
                SDKTool._instan.UMStatistics(158, "高空弹球结算界面展示次数");
                otherModeInfo.SetActive(true);
                if (UserData._instance.isPass)
                {
                    yesInfo.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                    noInfo.SetActive(false);
                    // Pass reward is the level's Diamonds scaled by half the truncated speed, plus
                    // the coins picked up in the run. For example, Diamonds 40 and getSpeed 3.2
                    // give 40 * 3 / 2 = 60, plus 25 collected, for 85. A failed run pays only the
                    // collected coins.
                    EndCoinNum = ConfigList._instance.JumpConfig._JumpInfo[UserData._instance.jumpCheckpointId].Diamonds * ((int)AppData.Instance.getSpeed)/2+UserData._instance.getCoinNumOnce;
                }
                else
                {
                    yesInfo.SetActive(false);
                    noInfo.SetActive(true);
                    EndCoinNum = UserData._instance.getCoinNumOnce;
                }
                if (EndCoinNum <= 0)
                {
                    ThreeGetBtn.gameObject.SetActive(false);
                    _ThreeGetBtn.gameObject.SetActive(false);
                    BackMainBtn.gameObject.SetActive(true);
                    _BackMainBtn.gameObject.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                }
                else
                {
                    ThreeGetBtn.gameObject.SetActive(true);
                    _ThreeGetBtn.gameObject.SetActive(true);
                    BackMainBtn.gameObject.SetActive(false);
                    _BackMainBtn.gameObject.SetActive(false);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                    StartCoroutine(LoadGetBtn());
                }
                break;
            case GameMode.SameBallGame:
                SDKTool._instan.UMStatistics(162, "撞击保龄球结算界面展示次数");
                otherModeInfo.SetActive(true);
                if (UserData._instance.isPass)
                {
                    yesInfo.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                    noInfo.SetActive(false);
                    // Same formula as the JumpGame case, but indexed by sameBallCheckPointId into
                    // the collect-road config.
                    EndCoinNum = ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo[UserData._instance.sameBallCheckPointId].Diamonds * ((int)AppData.Instance.getSpeed)/2+UserData._instance.getCoinNumOnce;
                    Debug.LogError(EndCoinNum);
                }
                else
                {
                    yesInfo.SetActive(false);
                    noInfo.SetActive(true);
                    EndCoinNum = UserData._instance.getCoinNumOnce;
                }
                if (EndCoinNum <= 0)
                {
                    ThreeGetBtn.gameObject.SetActive(false);
                    _ThreeGetBtn.gameObject.SetActive(false);
                    BackMainBtn.gameObject.SetActive(true);
                    _BackMainBtn.gameObject.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                }
                else
                {
                    ThreeGetBtn.gameObject.SetActive(true);
                    _ThreeGetBtn.gameObject.SetActive(true);
                    BackMainBtn.gameObject.SetActive(false);
                    _BackMainBtn.gameObject.SetActive(false);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                    StartCoroutine(LoadGetBtn());
                }
                break;
            case GameMode.WordGame:
                SDKTool._instan.UMStatistics(166, "滑球记单词结算界面展示次数");
                otherModeInfo.SetActive(true);
                if (UserData._instance.isPass)
                {
                    yesInfo.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                    noInfo.SetActive(false);
                    // Same formula again, indexed by wordGameCheckPointId into the letters-road
                    // config.
                    EndCoinNum = ConfigList._instance.LettersRoadNameConfig._LettersRoadNameInfo[UserData._instance.wordGameCheckPointId].Diamonds * ((int)AppData.Instance.getSpeed)/2+UserData._instance.getCoinNumOnce;
                }
                else
                {
                    yesInfo.SetActive(false);
                    noInfo.SetActive(true);
                    EndCoinNum = UserData._instance.getCoinNumOnce;
                }
                if (EndCoinNum <= 0)
                {
                    ThreeGetBtn.gameObject.SetActive(false);
                    _ThreeGetBtn.gameObject.SetActive(false);
                    BackMainBtn.gameObject.SetActive(true);
                    _BackMainBtn.gameObject.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                }
                else
                {
                    ThreeGetBtn.gameObject.SetActive(true);
                    _ThreeGetBtn.gameObject.SetActive(true);
                    BackMainBtn.gameObject.SetActive(false);
                    _BackMainBtn.gameObject.SetActive(false);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                    StartCoroutine(LoadGetBtn());
                }
                break;
            case GameMode.EndlessGame:
                SDKTool._instan.UMStatistics(150, "疯狂左右滑球结算界面展示次数");
                endlessInfo.SetActive(true);
                // The stored best is replaced only when strictly exceeded. maxScore is then
                // updated locally so bestScore shows the new record in the same pass.
                int maxScore = GameData._instance.GetInt("EndlessMaxScore", 0);
                if (PlayerControl._instance.score > maxScore)
                {
                    Debug.Log("打破纪录..." + PlayerControl._instance.score);
                    GameData._instance.SetInt("EndlessMaxScore", PlayerControl._instance.score);
                    Xinjilu.SetActive(true);
                    Net._Instance.UploadTime(PlayerControl._instance.score);
                    maxScore = PlayerControl._instance.score;
                }
                currentScore.text = PlayerControl._instance.score.ToString() + "M";
                // Both distance totals accumulate every run's score, whether or not it set a
                // record, while _BestDis is overwritten with the best.
                AppData.Instance.maxDis_5000 += PlayerControl._instance.score;
                AppData.Instance._MaxDis += PlayerControl._instance.score;
                AppData.Instance._BestDis = maxScore;
                bestScore.text = maxScore + "M";
                EndCoinNum = UserData._instance.getCoinNumOnce;
                // Tests getCoinNumOnce instead of EndCoinNum; the two are equal because EndCoinNum
                // was assigned from it just above.
                if (UserData._instance.getCoinNumOnce <= 0)
                {
                    ThreeGetBtn.gameObject.SetActive(false);
                    _ThreeGetBtn.gameObject.SetActive(false);
                    BackMainBtn.gameObject.SetActive(true);
                    _BackMainBtn.gameObject.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                }
                else
                {
                    ThreeGetBtn.gameObject.SetActive(true);
                    _ThreeGetBtn.gameObject.SetActive(true);
                    BackMainBtn.gameObject.SetActive(false);
                    _BackMainBtn.gameObject.SetActive(false);
                    GetBtn.gameObject.SetActive(false);
                    _GetBtn.gameObject.SetActive(false);
                    StartCoroutine(LoadGetBtn());
                }
                break;
        }
        // Both reward labels show the same amount formatted by SetNumGUI; the triple claim's total
        // is never written here.
        reward.text = "金币：+" + UserData._instance.SetNumGUI(EndCoinNum);
        end_reward.text = "金币：+" + UserData._instance.SetNumGUI(EndCoinNum);
    }
    void Update()
    {
    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name. Names other than GetBtn, ThreeGetBtn and
    /// BackMain only play the click sound.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "GetBtn":
                // All four claim buttons are disabled before the payout starts, so a second click
                // cannot start another payout while coins are flying.
                coin_lighting.SetActive(false);
                openEffect.SetActive(true);
                GetBtn.enabled = false;
                _GetBtn.enabled = false;
                ThreeGetBtn.enabled = false;
                _ThreeGetBtn.enabled = false;
                // Pays EndCoinNum once, animated from startCoinPos to coinEnd; the 10 and 0
                // arguments are passed through unchanged.
                UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10,EndCoinNum, 0);
                // Navigation waits until the WaitCoinOver coroutine calls back, so the dialog
                // change happens after the coin animation finishes.
                StartCoroutine(UserData._instance.WaitCoinOver(()=> 
                {
                    // Endless and WarMode go to the main dialog. Checkpoint shows the main dialog,
                    // clears the road and then opens level choice. Every other mode goes straight
                    // to level choice.
                    if (UIControl._instance.gameMode== GameMode.EndlessGame|| UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                    }
                    else if (UIControl._instance.gameMode == GameMode.Checkpoint)
                    {
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                        if (Road.Instance != null)
                        {
                            Road.Instance.desAll();
                        }
                        UIControl._instance.ResetToggles();
                        // gameMode is set to Checkpoint again after ResetToggles, so the level
                        // choice opens in Checkpoint mode whatever state that call leaves behind.
                        UIControl._instance.gameMode = GameMode.Checkpoint;
                        UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);

                    }
                    else
                    {
                        UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                    }

                }));               
                    break;
            case "ThreeGetBtn":
                // Records one per-mode statistic before the general triple-click statistic below;
                // a mode with no case records only the general one.
                switch (UIControl._instance.gameMode)
                {
                    case GameMode.EndlessGame:
                        SDKTool._instan.UMStatistics(151, "疯狂左右滑球结算广告翻倍次数");
                        break;
                    case GameMode.JumpGame:
                        SDKTool._instan.UMStatistics(159, "高空弹球结算广告翻倍次数");
                        break;
                    case GameMode.SameBallGame:
                        SDKTool._instan.UMStatistics(163, "撞击保龄球结算广告翻倍次数");
                        break;
                    case GameMode.Checkpoint:
                        SDKTool._instan.UMStatistics(155, "球球向前冲结算广告翻倍次数");
                        break;
                    case GameMode.WordGame: SDKTool._instan.UMStatistics(167, "滑球记单词结算广告翻倍次数");
                        break;
                }
                SDKTool._instan.UMStatistics(65, "金币三倍获取广告点击次数");
                // Only the triple buttons are disabled here; the plain Get buttons stay usable
                // until the payout actually begins.
                ThreeGetBtn.enabled = false;
                _ThreeGetBtn.enabled = false;
                // With isRemoveAD the payout happens at once. Otherwise the same steps run inside
                // the video ad callback, and nothing is paid unless that callback fires.
                if (UserData._instance.isRemoveAD)
                {
                    Road.Instance.desAll();
                    GroundPool._instance.desAll();
                    ThemeWallPool._instance.desAll();
                    coin_lighting.SetActive(false);
                    openEffect.SetActive(true);
                    UserData._instance.isThreeGet = true;
                    GetBtn.enabled = false;
                    _GetBtn.enabled = false;
                    // Pays three times the base, for example 85 becomes 255, and sets isThreeGet
                    // before the animation starts.
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, EndCoinNum * 3, 0);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WarMode)
                        {
                            UIControl._instance.ShowDlg(DlgId.mainDlg);
                        }
                        else if (UIControl._instance.gameMode == GameMode.Checkpoint)
                        {
                            UIControl._instance.ShowDlg(DlgId.mainDlg);
                            if (Road.Instance != null)
                            {
                                Road.Instance.desAll();
                            }
                            UIControl._instance.ResetToggles();
                            UIControl._instance.gameMode = GameMode.Checkpoint;
                            UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);

                        }
                        else
                        {
                            UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                        }
                    }));
                   
                }
                else
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5 += 1;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes += 1;
                        coin_lighting.SetActive(false);
                        openEffect.SetActive(true);
                        UserData._instance.isThreeGet = true;
                        GetBtn.enabled = false;
                        _GetBtn.enabled = false;
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, EndCoinNum * 3, 0);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WarMode)
                            {
                                UIControl._instance.ShowDlg(DlgId.mainDlg);
                            }
                            else if (UIControl._instance.gameMode == GameMode.Checkpoint)
                            {
                                UIControl._instance.ShowDlg(DlgId.mainDlg);
                                if (Road.Instance != null)
                                {
                                    Road.Instance.desAll();
                                }
                                UIControl._instance.ResetToggles();
                                UIControl._instance.gameMode = GameMode.Checkpoint;
                                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);

                            }
                            else
                            {
                                UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                            }
                        }));
                        // In the ad path the pools are cleared after the coin coroutine has
                        // started, whereas the ad-free path clears them first.
                        Road.Instance.desAll();
                        GroundPool._instance.desAll();
                        ThemeWallPool._instance.desAll();
                    });
                }               
                break;

            case "BackMain":
                // The dialog is hidden before navigating, unlike the claim paths, which leave that
                // to the dialogs they open.
                gameObject.SetActive(false);
                if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WarMode)
                {
                    UIControl._instance.ShowDlg(DlgId.mainDlg);
                }
                else if (UIControl._instance.gameMode == GameMode.Checkpoint)
                {
                    UIControl._instance.ShowDlg(DlgId.mainDlg);
                    if (Road.Instance != null)
                    {
                        Road.Instance.desAll();
                    }
                    UIControl._instance.ResetToggles();
                    UIControl._instance.gameMode = GameMode.Checkpoint;
                    UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);

                }
                else
                {
                    UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                }
                // Road, ground and wall pools are cleared after navigation in every mode, on top
                // of the Checkpoint branch's own road clear.
                Road.Instance.desAll();
                GroundPool._instance.desAll();
                ThemeWallPool._instance.desAll();
                break;
        }

    }
}
