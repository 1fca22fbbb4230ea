/*
 * Runs the in-game HUD for the endless, jump, same-ball and word modes. OnEnable resets every
 * panel and counter for UIControl.gameMode, and Update writes the live counters each frame. In
 * word mode, WordsInfo builds empty letter slots and AddWords fills them. Both a full word and, in
 * same-ball mode, reaching the configured count call PassCheckpoint. PassCheckpoint sets isOver so
 * that completion fires once, asks PlayerControl to slow to a stop, and unlocks the next stage.
 * onBtnLisenter dispatches on the button's name for pause, resume, return, ad rewards and the R
 * prop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//无尽、高空弹球、撞击保龄球、滑球记单词模式游戏中的界面
public class RunIngDlg2 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest enabled instance.
    /// </summary>
    public static RunIngDlg2 _instance;

    [Header("各个模式的显示信息")]
    public RunIngCheckpointInfo RunIngCheckpointInfo;
    [Header("释放大招时压暗屏幕")]
    public Image Mengban;
    [Header("暂停按钮，点击开始游戏后显示")]
    public GameObject PauseBtn;
    [Header("暂停UI")]
    public GameObject PauseUI;
    [Header("开始游戏前返回按钮")]
    public Button BackMainBtn;
    [Header("任务提示，开始游戏时播放outAnima")]
    public Animation Passtips;
    [Header("看视频获得爱心按钮，开始游戏时播放XinOutAnima")]
    public Animation XinBtn;
    [Header("获得大招动画")]
    public Animation R_propAnima;
    [Header("大招数量显示")]
    public Text R_propNum;
    [Header("没有爱心复活时的提示")]
    public GameObject noXinReliveTip;
    [Header("大招教学显示")]
    public List<GameObject> R_teachObjs;
    [Header("无尽模式任务")]
    public GameObject renwu_endless;
    [Header("单词模式任务")]
    public GameObject renwu_word;
    [Header("相同球模式任务")]
    public GameObject renwu_ball;
    [Header("复活倒计时")]
    public Animation daojishi;
    [Header("无尽模式跑动距离显示")]
    public Text distanceT;
    /// <summary>
    /// The horizontal distance between the centers of neighboring letter slots.
    /// </summary>
    [Header("字母格子的间距")]
    public float wordSpace = 90f;
    /// <summary>
    /// While true, the R prop button plays a video that grants one R prop instead of firing it.
    /// </summary>
    [Header("没有大招时点击大招按钮看视频获得")]
    public bool isGetR;
    [Header("是否返回，死亡后不弹复活直接返回")]
    public bool isReturn;
    /// <summary>
    /// Compared each frame in Update against the stage's configured Num.
    /// </summary>
    [Header("已经收集的相同球数量")]
    public int collectHaveNum;
    /// <summary>
    /// One entry per character of the stage word. Matching and slot indices use this list.
    /// </summary>
    [Header("本关单词的字母")]
    public List<string> words;
    /// <summary>
    /// Only matched letters are appended, so its length equals the number of filled slots.
    /// </summary>
    [Header("已经收集的字母")]
    public string allWord;

    //本关已经完成，正在减速
    private bool isOver;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Runs on every show, so a replay starts with isReturn and isOver cleared and every panel back
    /// in its pre-start state.
    /// </summary>
    private void OnEnable()
    {
        SDKTool._instan.ShowAd(AdType.Banner.ToString(), "0", () => { });
        GameMode mode = UIControl._instance.gameMode;
        isReturn = false;
        isOver = false;
        PauseBtn.SetActive(false);
        PauseUI.SetActive(false);
        BackMainBtn.gameObject.SetActive(true);
        XinBtn.gameObject.SetActive(true);
        Passtips.gameObject.SetActive(true);
        R_propAnima.gameObject.SetActive(false);
        noXinReliveTip.SetActive(false);
        Mengban.gameObject.SetActive(false);
        daojishi.gameObject.SetActive(false);
        foreach (GameObject item in R_teachObjs)
        {
            item.SetActive(false);
        }
        R_propNum.text = AppData.Instance.R_propNum.ToString();
        renwu_endless.SetActive(mode == GameMode.EndlessGame);
        renwu_word.SetActive(mode == GameMode.WordGame);
        renwu_ball.SetActive(mode == GameMode.SameBallGame);

        RunIngCheckpointInfo info = RunIngCheckpointInfo;
        info.teachInfo.SetActive(true);
        info.successObj.SetActive(false);
        info.endlessInfo.SetActive(mode == GameMode.EndlessGame);
        info.JumpInfo.SetActive(mode == GameMode.JumpGame);
        info.sameBallInfo.SetActive(mode == GameMode.SameBallGame);
        info.wordInfo.SetActive(mode == GameMode.WordGame);
        switch (mode)
        {
            case GameMode.EndlessGame:
                distanceT.text = "0M";
                break;
            case GameMode.JumpGame:
                info.jumpAllNum = UserData._instance.jumpNum;
                info.jumpAllNumT.text = info.jumpAllNum.ToString();
                // The jump counter starts at 1 out of UserData.jumpNum.
                info.jumpNum = 1;
                info.jumpNumT.text = info.jumpNum.ToString();
                break;
            case GameMode.SameBallGame:
                collectHaveNum = 0;
                info.collectHaveNum.text = "0";
                info.collectAllNum.text = ConfigList._instance.CollectRoadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).Num.ToString();
                break;
        }
    }

    /// <summary>
    /// StopAllCoroutines also cancels UseR's animation listener. OnEnable hides R_propAnima again
    /// on the next show.
    /// </summary>
    private void OnDisable()
    {
        PauseUI.SetActive(false);
        StopAllCoroutines();
    }

    /// <summary>
    /// Only the counter for the current mode is refreshed.
    /// </summary>
    private void Update()
    {
        switch (UIControl._instance.gameMode)
        {
            case GameMode.EndlessGame:
                distanceT.text = PlayerControl._instance.score + "M";
                break;
            case GameMode.JumpGame:
                RunIngCheckpointInfo.jumpNumT.text = RunIngCheckpointInfo.jumpNum.ToString();
                break;
            case GameMode.SameBallGame:
                RunIngCheckpointInfo.collectHaveNum.text = collectHaveNum.ToString();
                // isOver keeps PassCheckpoint from firing again on every later frame once the goal
                // is met.
                if (!isOver && collectHaveNum >= ConfigList._instance.CollectRoadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).Num)
                {
                    PassCheckpoint();
                }
                break;
        }
    }

    /// <summary>
    /// 设置本关的单词，生成空的字母格子
    /// </summary>
    public void WordsInfo()
    {
        // Rebuilds from scratch, destroying the previous stage's slots first.
        RunIngCheckpointInfo info = RunIngCheckpointInfo;
        string word = ConfigList._instance.LettersRoadNameConfig.GetInfo(UserData._instance.wordGameCheckPointId).Word;
        foreach (GameObject item in info.wordsList)
        {
            Destroy(item);
        }
        info.wordsList = new List<GameObject>();
        info.fillList = new List<int>();
        words = new List<string>();
        allWord = string.Empty;
        for (int i = 0; i < word.Length; i++)
        {
            words.Add(word[i].ToString());
            GameObject item = Instantiate(info.wordItem, info.wordsParent);
            item.transform.localScale = Vector3.one;
            // Centers the row on wordsParent. For example, 5 letters at 90 spacing sit at -180,
            // -90, 0, 90 and 180, and 4 letters sit at -135, -45, 45 and 135.
            item.transform.localPosition = new Vector3((i - (word.Length - 1) / 2f) * wordSpace, 0, 0);
            //字母飞到格子后才显示
            WordItem wordItem = item.GetComponent<WordItem>();
            wordItem.Img.enabled = false;
            wordItem.i_Obj.SetActive(false);
            info.wordsList.Add(item);
        }
    }

    /// <summary>
    /// 收集到一个字母：飞到还没填的同一字母的格子，单词拼完则过关
    /// </summary>
    public void AddWords(string letter)
    {
        // Letters collected after completion are ignored.
        if (isOver)
            return;
        int id = -1;
        for (int i = 0; i < words.Count; i++)
        {
            // A repeated letter fills the leftmost unfilled matching slot. In "APPLE", the first P
            // goes to slot 1 and the second to slot 2.
            if (words[i] == letter && !RunIngCheckpointInfo.fillList.Contains(i))
            {
                id = i;
                break;
            }
        }
        // A letter that is not in the word, or whose copies are all filled, changes nothing.
        if (id == -1)
            return;
        // Recording the slot first keeps a second copy of the same letter from choosing it again.
        RunIngCheckpointInfo.fillList.Add(id);
        allWord += letter;
        Vector3 screenPos = PlayerControl._instance.mCamera.GetComponent<Camera>().WorldToScreenPoint(PlayerControl._instance.Ball.transform.position);
        // WordAnimPool needs the target slot index before Create, so the flying letter knows where
        // to land.
        WordAnimPool._instance.id = id;
        WordAnimPool._instance.Create(letter, screenPos);
        // Because only matched letters grow allWord, this is true exactly when every slot is
        // filled.
        if (allWord.Length >= words.Count)
        {
            PassCheckpoint();
        }
    }

    //过关：球慢慢减速停下后显示胜利并打开结算（PlayerControl.onCheckpoinDelSpeed），当前是最大关卡则解锁下一关
    void PassCheckpoint()
    {
        // isOver is set before anything else so that both Update and AddWords stop calling this
        // method.
        isOver = true;
        AudioManager._instance.PlayAudioEffect("caidai");
        // PlayerControl does the slowdown and then opens the result screen.
        PlayerControl._instance.checkpoinDelSpeed = true;
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            // Unlocks only when the player is on the highest unlocked stage and it is not the last
            // config entry. With 10 entries, a max of 9 stays at 9. The else branch covers word
            // mode.
            if (UserData._instance.sameBallCheckPointId == UserData._instance.sameBallMaxID
                && UserData._instance.sameBallMaxID < ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo.Count - 1)
            {
                UserData._instance.sameBallMaxID++;
                GameData._instance.SetInt("SameBallMaxID", UserData._instance.sameBallMaxID);
                UserData._instance.isJiesuo = true;
            }
        }
        else
        {
            if (UserData._instance.wordGameCheckPointId == UserData._instance.wordGameMaxID
                && UserData._instance.wordGameMaxID < ConfigList._instance.LettersRoadNameConfig._LettersRoadNameInfo.Count - 1)
            {
                UserData._instance.wordGameMaxID++;
                GameData._instance.SetInt("WordGameMaxID", UserData._instance.wordGameMaxID);
                UserData._instance.isJiesuo = true;
            }
        }
    }

    //释放大招，与跑道上捡到大招道具相同
    void UseR()
    {
        // Sets PlayerControl's R state directly, the same as picking up the R prop on the road.
        AudioManager._instance.PlayAudioEffect("R_prop");
        R_propAnima.gameObject.SetActive(true);
        R_propAnima.Play("R_propAnima");
        StartCoroutine(UserData._instance.AnimListener(R_propAnima, "R_propAnima", () =>
        {
            R_propAnima.Stop();
            R_propAnima.gameObject.SetActive(false);
        }));
        // Counts every release, including the free teaching one.
        AppData.Instance._RteachTimes++;
        PlayerControl player = PlayerControl._instance;
        // The R speed is a fixed 50, and _rTimer restarts at 0 for the new R period.
        player.playerSpeed = 50;
        player._isR = true;
        player.PropCollision.SetActive(true);
        player.R_Effect.transform.localPosition = Vector3.zero;
        player.R_Effect.SetActive(true);
        player.R_suduxian.SetActive(true);
        player._rTimer = 0;
        player.R_camera.gameObject.SetActive(true);
        // Mengban is enabled fully transparent.
        Mengban.color = new Color(0, 0, 0, 0);
        Mengban.gameObject.SetActive(true);
    }

    //游戏中返回：结束这一局，PlayerControl.Death 看到 isReturn 后回到主界面或选关界面
    void ReturnMain()
    {
        // Restores time first, because the pause button set timeScale to 0.
        Time.timeScale = 1;
        PauseUI.SetActive(false);
        isReturn = true;
        // Jump mode also needs JumpBallInfo marked dead and no longer jumping before Death runs.
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            JumpBallInfo._instance.jumpIng = false;
            JumpBallInfo._instance.die = true;
        }
        // Death reads isReturn to skip the revive prompt.
        PlayerControl._instance.Death();
    }

    /// <summary>
    /// Dispatches on the GameObject name of the pressed button, so the scene's button names must
    /// match these cases.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "PauseBtn":
                Time.timeScale = 0;
                PauseBtn.SetActive(false);
                PauseUI.SetActive(true);
                // The interstitial shows at most once per UIControl.isAD flag, and only after
                // playTime reaches 100.
                if (UIControl._instance.playTime >= 100 && !UIControl._instance.isAD)
                {
                    UIControl._instance.isAD = true;
                    SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () => { });
                }
                break;
            case "GoOnBtn":
                Time.timeScale = 1;
                PauseUI.SetActive(false);
                PauseBtn.SetActive(true);
                break;
            case "ReturnBtn":
                // When isClickRelive is set, a video must be watched before returning. Its
                // callback counts the ad toward the daily and achievement totals, then returns.
                if (UserData._instance.isClickRelive)
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5 += 1;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes += 1;
                        UserData._instance.isClickRelive = false;
                        ReturnMain();
                    });
                }
                else
                {
                    ReturnMain();
                }
                break;
            case "BackMainBtn":
                //还没开始游戏，直接返回
                if (UIControl._instance.gameMode == GameMode.EndlessGame)
                {
                    UIControl._instance.ShowDlg(DlgId.mainDlg);
                }
                else
                {
                    UIControl._instance.ShowDlg(DlgId.ChoosePointDlg);
                }
                // Clears the road built for this stage before leaving.
                Road.Instance.desAll();
                break;
            case "XinBtn":
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UIControl._instance.CollectCoin(XinBtn.transform, UIControl._instance.xinEnd, 2, 2, 2);
                    AppData.Instance.getXinNum++;
                });
                break;
            case "R_propBtn":
                // The teaching release does not spend an R prop. Time is resumed because the
                // teaching step paused it.
                if (UserData._instance.isR_teach)
                {
                    //大招教学：免费释放一次
                    UserData._instance.isR_teach = false;
                    foreach (GameObject item in R_teachObjs)
                    {
                        item.SetActive(false);
                    }
                    Time.timeScale = 1;
                    UseR();
                    break;
                }
                // Ignored while the player is dead or an R is already running.
                if (PlayerControl._instance.death || PlayerControl._instance._isR)
                {
                    break;
                }
                if (isGetR)
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5++;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes++;
                        AppData.Instance.R_propNum++;
                        R_propNum.text = AppData.Instance.R_propNum.ToString();
                        isGetR = false;
                    });
                }
                else
                {
                    // Spends one R prop. When the count reaches 0, isGetR makes the next press a
                    // video that grants one. For example, 1 gives R now and the next press shows
                    // an ad that sets it back to 1.
                    AppData.Instance.R_propNum--;
                    R_propNum.text = AppData.Instance.R_propNum.ToString();
                    isGetR = AppData.Instance.R_propNum <= 0;
                    UseR();
                }
                break;
        }
    }
}
