/*
 * Keeps the single UI controller that swaps full-screen dialogs by DlgId index, layers tips on
 * top, and routes main-menu mode buttons into the chosen game mode. It also holds the per-run
 * flags (countdown, in game, at end) that Init and StartGame reset and advance. Update ticks the
 * unscaled play-time and wheel timers and redraws the coin, diamond and heart counters every
 * frame. CollectCoin credits and saves a reward at once, then sends icons flying to the counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// Des：界面管理与当前游戏状态
public class UIControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach this object through it; a second UIControl in the scene
    /// would overwrite it.
    /// </summary>
    public static UIControl _instance;

    [Header("界面列表，下标为DlgId")]
    public List<GameObject> dlgList;
    [Header("提示列表，下标为TipsId")]
    public List<GameObject> tipsList;
    [Header("开始显示的界面")]
    public DlgId startDlg = DlgId.MergeDlg;
    [Header("底部切换按钮")]
    public List<Toggle> Toggles;
    [Header("切换按钮对应的页面")]
    public List<GameObject> pages;

    [Header("当前游戏模式")]
    public GameMode gameMode;
    [Header("是否处于倒计时阶段")]
    public bool isStart = true;
    [Header("是否在游戏中")]
    public bool isGame;
    [Header("是否到达终点")]
    public bool isEnd;
    [Header("是否已经播放过插屏广告")]
    public bool isAD;
    [Header("游戏时长，用于插屏广告")]
    public float playTime;
    [Header("转盘免费倒计时")]
    public float _time;
    [Header("模拟箭头指向")]
    public int clickTimes;
    [Header("当前小球等级")]
    public int nowId = 1;

    [Header("试用皮肤是否都已拥有")]
    public bool isAll;
    [Header("未拥有的试用皮肤")]
    public List<int> noHaveID;
    [Header("未拥有的试用皮肤提示语下标")]
    public List<int> noHaveWords;
    [Header("试用皮肤下标")]
    public int tryIndex;

    [Header("对战AI")]
    public List<AIPlayer> AIPlayers;
    [Header("无尽等模式的玩家")]
    public PlayerControl playerControl;

    [Header("金币、钻石、爱心、大招飞向的位置")]
    public Transform coinEnd;
    public Transform diamondEnd;
    public Transform xinEnd;
    public Transform r_propEnd;
    [Header("金币、钻石、爱心、大招的飞行图标")]
    public List<GameObject> collectIcons;
    [Header("金币、钻石、爱心数量显示")]
    public Text coinNumT;
    public Text diamondNumT;
    public Text xinNumT;

    [Header("关卡计时动画")]
    public Animator timerAnim;
    [Header("飞碟背景动画")]
    public Animation feidieBgAnima;
    [Header("飞碟发射通道")]
    public Animation starsAnima;
    [Header("扣除金币动画")]
    public Animation reduceCoinAnima;
    [Header("最后5秒提示")]
    public GameObject lastTime;

    [Header("玩家头像与名字")]
    public Image MyTouxiang;
    public Text MyName;
    [Header("购买提示与兑换码界面")]
    public GameObject buyTip;
    public GameObject noticeTip;

    /// <summary>
    /// Index of the dialog now shown; ShowDlg hides this one before showing the next, so it must
    /// match the only active entry of dlgList.
    /// </summary>
    DlgId nowDlg;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // The wheel countdown resumes from the saved OnlineTime value, or 0 when none is stored.
        _time = GameData._instance.GetFloat("OnlineTime", 0f);
        MyTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        // Every dialog is hidden before startDlg is shown, so exactly one is active and nowDlg
        // agrees with it.
        foreach (GameObject dlg in dlgList)
        {
            dlg.SetActive(false);
        }
        ResetToggles();
        nowDlg = startDlg;
        dlgList[(int)startDlg].SetActive(true);
    }

    void Update()
    {
        // Unscaled time keeps both timers running while Time.timeScale is 0.
        playTime += Time.unscaledDeltaTime;
        if (_time > 0)
        {
            // Clamped so it never goes below 0: with 0.01 s left and a 0.02 s frame it becomes 0,
            // not -0.01.
            _time = Mathf.Max(0f, _time - Time.unscaledDeltaTime);
        }
        // Redrawn each frame from UserData, so any script that changes the totals shows up on the
        // next frame without notifying this one.
        coinNumT.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondNumT.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        xinNumT.text = UserData._instance._xinNum.ToString();
        MyName.text = GameData._instance.GetString("PlayerID", string.Empty);
    }

    /// <summary>
    /// 隐藏当前界面，显示新的界面
    /// </summary>
    public void ShowDlg(DlgId id)
    {
        //已经显示的界面不重新打开（对战中复活的倒计时会再要一次对战界面，重开会清掉计时和结算）
        if (id == nowDlg && dlgList[(int)id].activeSelf) return;
        // Old dialog is hidden before nowDlg moves; reversing the order would hide the new dialog
        // instead.
        dlgList[(int)nowDlg].SetActive(false);
        nowDlg = id;
        dlgList[(int)id].SetActive(true);
    }

    public DlgId GetDlgId()
    {
        return nowDlg;
    }

    /// <summary>
    /// 在当前界面上显示提示
    /// </summary>
    public void ShowTips(TipsId id)
    {
        GameObject tip = tipsList[(int)id];
        // Moving the tip to the last sibling draws it above the current dialog and any earlier
        // tips.
        tip.transform.SetAsLastSibling();
        tip.SetActive(true);
    }

    /// <summary>
    /// 底部切换按钮：显示或隐藏对应的页面
    /// </summary>
    public void ChangeToggle(Toggle toggle)
    {
        // Toggles and pages are parallel lists: the toggle's index picks its page, and a toggle
        // not in Toggles gives -1, which throws.
        pages[Toggles.IndexOf(toggle)].SetActive(toggle.isOn);
    }

    /// <summary>
    /// 所有切换按钮恢复未选中，页面隐藏
    /// </summary>
    public void ResetToggles()
    {
        // Needs pages to hold at least as many entries as Toggles.
        for (int i = 0; i < Toggles.Count; i++)
        {
            Toggles[i].isOn = false;
            pages[i].SetActive(false);
        }
    }

    /// <summary>
    /// 主界面玩法按钮
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Dispatch is by the button's GameObject name; a name matching no case does nothing beyond
        // the click sound.
        switch (btn.name)
        {
            case "CheckpointBtn":
                ChoosePoint(GameMode.Checkpoint, "Jiesuo2");
                break;
            case "JumpBtn":
                ChoosePoint(GameMode.JumpGame, "Jiesuo1");
                break;
            case "WarBtn":
                // War mode checks its own lock because it goes straight to readyDlg instead of
                // through ChoosePoint.
                if (IsLock("Jiesuo3")) return;
                //对战从空跑道开始（同ResultDlg、RankingsDlg的MatchBtn）
                Init();
                gameMode = GameMode.WarMode;
                RoadControl._instance.DesObjAll();
                ShowDlg(DlgId.readyDlg);
                break;
            case "SameBallBtn":
                ChoosePoint(GameMode.SameBallGame, "Jiesuo4");
                break;
            case "WordBtn":
                ChoosePoint(GameMode.WordGame, "Jiesuo5");
                break;
            case "EndlessBtn":
                // Endless skips level choice: it resets revives to 1, the per-run coin count and
                // invincibility, and sets death before CheckpointRevive runs after RunIngDlg2 is
                // shown.
                gameMode = GameMode.EndlessGame;
                AudioManager._instance.RangeBg();
                RoadControl._instance.DesObjAll();
                GameInfo._instance.ShowGameTypeInfn();
                UserData._instance.ReviveTime = 1;
                UserData._instance.getCoinNumOnce = 0;
                playerControl.InvincibleTime = 0;
                playerControl.Info();
                playerControl.death = true;
                playerControl.ShowJumpInfo(false);
                ShowDlg(DlgId.RunIngDlg2);
                playerControl.CheckpointRevive();
                break;
            case "RankBtn":
                ShowDlg(DlgId.rankingsDlg);
                break;
            case "MainBtn":
                // Clears any open bottom page so it does not stay over the new dialog.
                ResetToggles();
                ShowDlg(DlgId.mainDlg);
                break;
            case "MergeBtn":
                ResetToggles();
                ShowDlg(DlgId.MergeDlg);
                break;
        }
    }

    //玩法是否未解锁（主界面解锁后保存为1）
    bool IsLock(string key)
    {
        // A missing key reads as 0, so a mode stays locked until some non-zero value is stored.
        return GameData._instance.GetInt(key, 0) == 0;
    }

    //已解锁的玩法进入选择关卡
    void ChoosePoint(GameMode mode, string key)
    {
        // Returns before gameMode changes, so pressing a locked mode leaves the current mode as it
        // was.
        if (IsLock(key)) return;
        gameMode = mode;
        ShowDlg(DlgId.ChoosePointDlg);
    }

    /// <summary>
    /// 重置一局游戏的状态
    /// </summary>
    public void Init()
    {
        isStart = true;
        isGame = false;
        isEnd = false;
        // Undoes any pause left from the previous run so the next countdown plays at normal speed.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// 倒计时结束，开始游戏
    /// </summary>
    public void StartGame()
    {
        // isGame only turns true here, after the countdown, not in Init.
        isGame = true;
        //每局重新计时（Player只在Start里清零）
        Player._instance.myUseTimes = 0;
        Player._instance.StartPlayerGame();
    }

    public void ShowAIPlayer()
    {
        //关卡、对战的玩家（无尽等模式隐藏了它）
        GameInfo._instance.ShowGameTypeInfn();
        foreach (AIPlayer ai in AIPlayers)
        {
            // des is cleared before each AI is activated.
            ai.des = false;
            ai.gameObject.SetActive(true);
        }
    }

    public void HideAIPlayer()
    {
        foreach (AIPlayer ai in AIPlayers)
        {
            ai.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 飞出图标并获得奖励：0金币 1钻石 2爱心 3无敌大招
    /// </summary>
    public void CollectCoin(Transform from, Transform to, int num, double addNum, int type = 0)
    {
        // The amount is credited and saved before any icon flies, so num only sets how many icons
        // appear; type 3 truncates, e.g. addNum 2.7 adds 2, and a type outside 0–3 credits nothing
        // but still saves.
        switch (type)
        {
            case 0:
                UserData._instance.CoinNum += addNum;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                break;
            case 1:
                UserData._instance.DiamondNum += addNum;
                AppData.Instance.DiamondNum = UserData._instance.DiamondNum;
                break;
            case 2:
                UserData._instance._xinNum += addNum;
                AppData.Instance._xinNum = UserData._instance._xinNum;
                break;
            case 3:
                AppData.Instance.R_propNum += (int)addNum;
                break;
        }
        AppData.Instance.SaveData();
        for (int i = 0; i < num; i++)
        {
            // Each icon is parented to this object and each flight is 0.05 s longer than the last
            // (num 3 gives 0.5, 0.55, 0.6 s), so they arrive as a trail and destroy themselves on
            // arrival.
            GameObject icon = Instantiate(collectIcons[type], transform);
            icon.transform.position = from.position;
            icon.SetActive(true);
            icon.transform.DOMove(to.position, 0.5f + i * 0.05f).SetEase(Ease.InQuad).OnComplete(() => Destroy(icon));
        }
    }

    /// <summary>
    /// SDK返回：恢复游戏
    /// </summary>
    public void CallBackNoGame()
    {
        // Only timeScale is restored; the run flags are left unchanged.
        Time.timeScale = 1f;
    }
}
