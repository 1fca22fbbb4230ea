/*
 * Drives the race HUD and the post-race score panel for a three-racer match between the player and
 * the two entries of UIControl.AIPlayers. OnEnable resets every widget and copies the stored tier,
 * star count and score into UserData's working fields. Update then runs each frame: it advances
 * the race clock, places screen markers over the 3D racers, fills progress bars, distance labels
 * and taunt bubbles, and, once Refresh has set isChangeScore, moves the race's points one per
 * frame into the tier display. onBtnLisenter handles the pause, audio toggle, tutorial and return
 * buttons by button name. Most state lives in shared singletons such as Player, UIControl,
 * UserData and GameData, and this class reads and writes it directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

//开始进入战斗界面，此时双方飞球要处于开局无碰撞无速度并且倒计时为3秒，倒计时结束之后，才能开始摇杆控制，对战时解锁，升降级，飞球移动战斗阶段
//AI飞球由AI类相关脚本控制
public class RunDlg : MonoBehaviour
{
    /// <summary>
    /// Singleton handle assigned in Awake; other components reach this dialog through it, and the
    /// most recently awakened RunDlg is the one stored.
    /// </summary>
    public static RunDlg _instance;

    /// <summary>
    /// Shown by OnEnable only when UIControl.isStart is already true at the moment the dialog is
    /// enabled; hidden otherwise.
    /// </summary>
    [Header("长按加速提示")]
    public GameObject Tips;

    /// <summary>
    /// OnEnable and OnDisable both deactivate this panel's GameObject, so each race starts with it
    /// hidden.
    /// </summary>
    [Header("终点倒计时结束弹出结算界面")]
    public Animation resultUI;
    [Header("终点结算UI显示当前玩家排名")]
    public Image myRankImage;
    [Header("终点结算UI显示当前玩家段位图标")]
    public Image myLevelImage;
    [Header("终点结算UI显示当前玩家段位")]
    public Text myLevelText;
    /// <summary>
    /// Its value is currentScore divided by maxScore, recomputed every time the score transfer in
    /// Update or LastInfo redraws the panel.
    /// </summary>
    [Header("终点结算UI显示当前玩家积分进度条")]
    public Slider myScoreSlider;
    [Header("终点结算UI显示当前积分比例")]
    public Text myScoreText;
    [Header("终点结算UI显示当前玩家排名的积分奖惩")]
    public Text myRewardText;
    /// <summary>
    /// Refresh sets its text and colour from the finishing outcome and hides it when neither the
    /// bonus nor the penalty applies; OnEnable re-activates it for the next race.
    /// </summary>
    [Header("终点结算UI显示当前玩家是否完赛积分奖励")]
    public Text isFnishText;
    /// <summary>
    /// The first currentStarNum entries are activated and all later ones deactivated; a star count
    /// larger than the list simply activates every entry.
    /// </summary>
    [Header("终点结算UI显示当前玩家星星数量")]
    public List<GameObject> starList;
    /// <summary>
    /// Set by Refresh to start the per-frame transfer of Player.myScore into UserData.currentScore;
    /// Update clears it when myScore reaches zero, or at once when a loss is cancelled at tier 0.
    /// </summary>
    [Header("是否正在加减积分")]
    public bool isChangeScore;

    /// <summary>
    /// One timer shared by NopersonBefore, NopersonAfter and Missattack; Update adds deltaTime once
    /// for each of them that is active and hides a tip when the total reaches 2 seconds, then
    /// resets it to 0.
    /// </summary>
    [Header("使用泥巴、墨水道具时提示语计时器")]
    public float tipTimer;
    [Header("使用墨水往前扔时前方无对象提示")]
    public GameObject NopersonBefore;
    [Header("使用泥巴往后扔时后方无对象提示")]
    public GameObject NopersonAfter;

    [Header("使用泥巴往后扔时技能未命中提示")]
    public GameObject Missattack;
    /// <summary>
    /// Scratch index into UserData.wordList, reused in turn by the player, AI1 and AI2 taunt
    /// selection in Update.
    /// </summary>
    [Header("挑衅话语下标")]
    private int index;

    [Header("玩家挑衅AI显示")]
    public GameObject Myword;
    [Header("玩家挑衅的话语")]
    public Text myText;
    /// <summary>
    /// Stops a new random line being drawn every frame: it turns true once a line is chosen for the
    /// current showing and false when the 1.5 second display ends.
    /// </summary>
    [Header("玩家挑衅话语是否更换")]
    public bool isChangeMy;
    /// <summary>
    /// Seconds the current player taunt has been on screen; reset to 0 when it reaches 1.5 and on
    /// every enable.
    /// </summary>
    [Header("玩家挑衅AI显示计时器")]
    public float myTimer;
    /// <summary>
    /// Latched true by the lead check in Update and cleared only when myTimer reaches 1.5, so a
    /// taunt runs its full time even if the gap changes meanwhile.
    /// </summary>
    [Header("玩家挑衅是否已经显示")]
    public bool isMyword;

    [Header("AI1挑衅显示")]
    public Animation AI1word;
    [Header("AI1头像显示")]
    public Image AI1_touxiang;
    [Header("AI1挑衅的话语")]
    public Text AI1text;
    /// <summary>
    /// Same role as isChangeMy, for the AI1 bubble.
    /// </summary>
    [Header("AI1挑衅话语是否更换")]
    public bool isChangeAI1;
    /// <summary>
    /// Same role as myTimer, for the AI1 bubble; reset in OnEnable.
    /// </summary>
    [Header("AI1挑衅显示计时器")]
    public float AI1timer;
    /// <summary>
    /// Latched like isMyword, by the AI1 lead check in Update.
    /// </summary>
    [Header("AI1挑衅是否已经显示")]
    public bool isAI1word;

    [Header("AI2挑衅显示")]
    public Animation AI2word;
    [Header("AI2头像显示")]
    public Image AI2_touxiang;
    [Header("AI2挑衅的话语")]
    public Text AI2text;
    /// <summary>
    /// Same role as isChangeMy, for the AI2 bubble.
    /// </summary>
    [Header("AI2挑衅话语是否更换")]
    public bool isChangeAI2;
    [Header("AI2挑衅显示计时器")]
    public float AI2timer;
    /// <summary>
    /// Latched like isMyword, by the AI2 lead check in Update.
    /// </summary>
    [Header("AI2挑衅是否已经显示")]
    public bool isAI2word;

    /// <summary>
    /// World positions are turned into viewport coordinates with this camera and then back into
    /// positions through UIcamera, which is how HUD markers are laid over 3D objects.
    /// </summary>
    [Header("模型摄像机")]
    public Camera MainCamera;
    /// <summary>
    /// daojishiText is moved to this object's screen position every frame.
    /// </summary>
    [Header("需要跟随的目标飞碟")]
    public Transform FeidieTransform;
    [Header("UI摄像机")]
    public Camera UIcamera;
    [Header("飞碟大招倒计时")]
    public TextMeshProUGUI daojishiText;

    [Header("显示玩家自己的标识")]
    public Transform Myself;
    [Header("显示玩家自己标识的位置")]
    public Transform Mypos;

    /// <summary>
    /// Rewritten every frame with the share of the road still ahead of the player as a percentage;
    /// OnEnable hides it.
    /// </summary>
    [Header("在玩家死亡等待复活时显示的与终点距离")]
    public Text toEndDistance;
    //AI与玩家距离信息显示
    [Header("AI与玩家距离信息显示")]
    public Transform AI1;
    public Transform AI2;
    [Header("AI对应的跟随目标点")]
    public Transform AI1toFollow;//AI1对应的跟随目标点
    public Transform AI2toFollow;//AI2对应的跟随目标点
    [Header("整段道路的长度")]
    public float Distance;
    [Header("显示玩家头像")]
    public Image PlayerTouxiang;
    [Header("显示AI1头像")]
    public Image AI1Touxiang;
    [Header("显示AI1昵称")]
    public Text AI1Name;
    [Header("显示AI2头像")]
    public Image AI2Touxiang;
    [Header("显示AI2昵称")]
    public Text AI2Name;
    [Header("飞碟进度条显示")]
    public Image FeidieSlider;
    [Header("飞碟图标位置移动")]
    public Transform feidiePos;
    /// <summary>
    /// True while feidiePos is easing toward toPos; CheckDianchiNum sets it and Update clears it
    /// once the icon is within 0.1 units.
    /// </summary>
    private bool isMoveFeidie;
    /// <summary>
    /// Target local position for feidiePos, computed by CheckDianchiNum from the fill amount; only
    /// its y differs from the icon's current position.
    /// </summary>
    private Vector3 toPos;
    [Header("当前拥有的下蛋次数显示")]
    public Image EggsNum;
    /// <summary>
    /// EggsNum is set to the first sprite in this list on every enable.
    /// </summary>
    [Header("显示数字列表")]
    public List<Sprite> NumSprites;
    [Header("压暗下单图标")]
    public GameObject maskImage;

    /// <summary>
    /// Each sliderValue is written every frame as that racer's local z divided by Distance, with no
    /// clamping, so a racer behind z 0 gives a negative value.
    /// </summary>
    [Header("三个球的进度")]
    public SliderValue AI1value;
    public SliderValue AI2value;
    public SliderValue MyValue;

    [Header("道具显示，没有道具则不显示，有才显示")]
    public GameObject PropObj;
    [Header("获得的道具显示")]
    public Image propImage;
    [Header("道具贴图")]
    public List<Sprite> propSprites;

    [Header("玩家使用墨水动画")]
    public Animation useMoshui;
    [Header("玩家使用气泡动画")]
    public Animation useQipao;

    [Header("AI1的名字")]
    public Text AI1name;
    [Header("与AI1的距离")]
    public Text toAI1distance;
    [Header("AI2的名字")]
    public Text AI2name;
    [Header("与AI2的距离")]
    public Text toAI2distance;

    [Header("有一个球到达终点开始倒计时")]
    public Text LastTime;

    [Header("游戏时间计时器显示")]
    public Text gameTime;
    /// <summary>
    /// Elapsed race seconds: reset to 0 in OnEnable and advanced in Update by step times deltaTime.
    /// </summary>
    [Header("游戏时间计时器")]
    public float timer;

    [Header("到达终点显示耗时")]
    public GameObject useTime;
    [Header("到达终点时排名显示")]
    public Image rankImage;
    [Header("排名贴图数组")]
    public List<Sprite> rankSprites;
    /// <summary>
    /// Receives the same mm:ss string as gameTime on every frame the clock runs, so it still holds
    /// the final time once the clock stops.
    /// </summary>
    [Header("玩家到达终耗时显示")]
    public Text useTimes;

    [Header("暂停按钮，在开始游戏倒计时之后显示")]
    public GameObject PauseBtn;
    [Header("暂停UI")]
    public GameObject PauseUI;
    [Header("倒计时")]
    public Animation daojishi;
    /// <summary>
    /// Each On/Off pair below keeps exactly one member active; InitAudio sets them from the saved
    /// values and onBtnLisenter swaps them on click.
    /// </summary>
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
    /// Saved toggle values read in InitAudio; 0, which is also the default when nothing is stored,
    /// shows the Off button of the pair.
    /// </summary>
    private int _Music;
    private int _Sound;
    private int _Shock;

    [Header("教学UI")]
    public GameObject teachUI;

    public GameObject coinObj;
    public GameObject Info;
    public Text coinText;

    /// <summary>
    /// Number of times Start has run for this saved profile, loaded from the GameTimes key and
    /// written back after being incremented.
    /// </summary>
    [Header("游戏次数")]
    public int gameTimes;
    /// <summary>
    /// Recomputed every frame: true when AI1's racer lies inside MainCamera's viewport rectangle on
    /// both x and y.
    /// </summary>
    public bool isLook1 = true;
    /// <summary>
    /// The same test for AI2's racer.
    /// </summary>
    public bool isLook2 = true;
    

    /// <summary>
    /// Multiplier applied to deltaTime for the race clock; Start sets it to 1.
    /// </summary>
    private float step;

    /// <summary>
    /// Two-digit minute and second strings built in Update for the mm:ss clock.
    /// </summary>
    private string str1 = string.Empty;
    private string str2 = string.Empty;
    /// <summary>
    /// Whole minutes of timer, recomputed every frame the clock runs.
    /// </summary>
    private int minutes;
    /// <summary>
    /// Awake runs before this object's OnEnable and Start, so the singleton is set before either of
    /// them.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per object lifetime, unlike OnEnable which runs at every activation, so
        // the first-play check and the GameTimes counter are handled once per load of this dialog.
        step = 1f;
        // Pause, coin, info and tutorial panels start hidden; the tutorial may be reopened just
        // below.
        PauseUI.SetActive(false);
        coinObj.SetActive(false);
        Info.SetActive(false);
        teachUI.SetActive(false);

        // A stored count of 0 marks the first recorded play: time is frozen and the tutorial
        // opened, and the CloseBtn case in onBtnLisenter later restores timeScale to 1.
        gameTimes = GameData._instance.GetInt("GameTimes", 0);
        if(gameTimes == 0)
        {
            Time.timeScale = 0f;
            teachUI.SetActive(true);
        }
        // Incremented and saved even on the first play, so the tutorial appears only while the
        // stored count is still 0.
        gameTimes++;
        GameData._instance.SetInt("GameTimes", gameTimes);
    }

    //UI面板每次启用时，必须要执行
    private void OnEnable()
    {
        // Fog alpha is forced to 1 while this dialog is active and back to 0 in OnDisable; r, g
        // and b are left unchanged.
        RenderSettings.fogColor = new Color(RenderSettings.fogColor.r,
         RenderSettings.fogColor.g, RenderSettings.fogColor.b, 1.0f);

        //确定AI0中需要启用的飞球ID
        for(int i = 0; i < UIControl._instance.AIPlayers[0]._players.Count; i++)
        {
            // For the first AI, only the entry in _players whose index equals AIreallyBallID is
            // activated and every other entry is deactivated; an ID outside the list leaves all of
            // them inactive.
            if(i == UIControl._instance.AIPlayers[0].AIreallyBallID)
            {
                UIControl._instance.AIPlayers[0]._players[i].SetActive(true);
            }
            else
            {
                UIControl._instance.AIPlayers[0]._players[i].SetActive(false);
            }
        }
        
        // The same selection for the second AI, using its own AIreallyBallID.
        for(int i = 0; i < UIControl._instance.AIPlayers[1]._players.Count; i++)
        {
            if(i == UIControl._instance.AIPlayers[1].AIreallyBallID)
            {
                UIControl._instance.AIPlayers[1]._players[i].SetActive(true);
            }
            else
            {
                UIControl._instance.AIPlayers[1]._players[i].SetActive(false);
            }
        }

        // Cleared first because CheckDianchiNum, called next, sets it again with a fresh target,
        // which starts the icon's glide in Update.
        isMoveFeidie = false;
        //初始化自己的飞碟电池数量
        CheckDianchiNum();

        AudioManager._instance.RangeBg();
        
        
        Tips.SetActive(false);
        // With gameMode set to WarMode just above, the test below takes the ShowAIPlayer branch.
        UIControl._instance.gameMode = GameMode.WarMode;
        if(UIControl._instance.gameMode == GameMode.FreeMode)
        {
            UIControl._instance.HideAIPlayer();
        }
        else
        {
            UIControl._instance.ShowAIPlayer();
        }

        // No score transfer runs until Refresh sets this flag again after the race.
        isChangeScore = false;

        // Both race score counters start at zero; Refresh fills myScore with the race result and
        // Update drains it.
        Player._instance.myScore = 0;
        Player._instance.lastScore = 0;
        
        // The current fields are the working copy that the score transfer in Update changes;
        // StartNum is read as the star count.
        UserData._instance.currentScore = UserData._instance.MyLevelInfo.Score;
        UserData._instance.currentLevel = UserData._instance.MyLevelInfo.LevelIndex;
        UserData._instance.currentStarNum = UserData._instance.MyLevelInfo.StartNum;
        UserData._instance.currentLevelName = UserData._instance.MyLevelInfo.Name;

        // The current*1 copies receive the same starting values and are not changed anywhere in
        // this class.
        UserData._instance.currentScore1 = UserData._instance.MyLevelInfo.Score;
        UserData._instance.currentLevel1 = UserData._instance.MyLevelInfo.LevelIndex;
        UserData._instance.currentStarNum1 = UserData._instance.MyLevelInfo.StartNum;
        UserData._instance.currentLevelName1 = UserData._instance.MyLevelInfo.Name;

        // maxScore and maxStarNum come from the _LevelInfoList entry at currentLevel + 1, the same
        // offset this class uses for tier names, so the list must hold at least currentLevel + 2
        // entries; maxLevel is the LevelIndex of the last entry.
        UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
        UserData._instance.maxLevel = UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex;
        UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
        
        resultUI.gameObject.SetActive(false);
        isFnishText.gameObject.SetActive(true);

        // Taunt flags and timers are reset so no bubble carries over from a previous race.
        isChangeMy = false;
        isChangeAI1 = false;
        isChangeAI2 = false;
        myTimer = 0f;
        AI1timer = 0f;
        AI2timer = 0f;

        // Tips are hidden here as well as in OnDisable, so each race opens with none showing.
        NopersonBefore.SetActive(false);
        NopersonAfter.SetActive(false);
        Missattack.SetActive(false);

        Myword.SetActive(false);
        AI1word.gameObject.SetActive(false);
        AI2word.gameObject.SetActive(false);

        Myself.gameObject.SetActive(true);
        toEndDistance.gameObject.SetActive(false);

        // Avatars and names are looked up by each AI's AITouxiangID and AIPlayerID, and the
        // player's by TouxiangID; each ID must be a valid index into its list.
        AI1_touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[0].AITouxiangID];
        AI2_touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[1].AITouxiangID];
        PlayerTouxiang.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
        AI1Name.text = UserData._instance._rankingNameInfoList[UIControl._instance.AIPlayers[0].AIPlayerID].Name;
        AI1Touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[0].AITouxiangID];
        AI2Name.text = UserData._instance._rankingNameInfoList[UIControl._instance.AIPlayers[1].AIPlayerID].Name;
        AI2Touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[1].AITouxiangID];
        useQipao.gameObject.SetActive(false);
        useMoshui.gameObject.SetActive(false);

        // Example: if the last road end sits at world z 600, Distance becomes 600 and a racer at
        // local z 150 shows 25 percent progress.
        Distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        timer = 0;
        gameTime.text = "00:00";

        Player._instance.isMyEnd = false;
        // The count image is reset to NumSprites[0] and maskImage turned on at every start.
        EggsNum.sprite = NumSprites[0];
        maskImage.SetActive(true);
        PauseBtn.SetActive(false);
        // Syncs the audio toggle buttons with the saved settings each time the dialog opens.
        InitAudio();

        coinObj.SetActive(false);
        Info.SetActive(false);

        // Bars start at 0 and are overwritten by Update from the first frame.
        AI1value.sliderValue = 0;
        AI2value.sliderValue = 0;
        MyValue.sliderValue = 0;

        toAI1distance.text = 0 + "米";//初始没有距离差
        toAI2distance.text = 0 + "米";

        PropObj.SetActive(false);
        LastTime.gameObject.SetActive(false);
        useTime.SetActive(false);

        // daojishiText starts hidden; Update still moves it each frame even while it is inactive.
        daojishiText.gameObject.SetActive(false);
        // When the dialog opens while UIControl.isStart is already true, the Tips prompt and the
        // Player's own daojishi object are shown.
        if(UIControl._instance.isStart)
        {
            Tips.SetActive(true);
            Player._instance.daojishi.SetActive(true);
        }
        else
        {
            Tips.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Mirrors OnEnable by setting fog alpha back to 0, then switches background audio to the
        // Main track and brings back the coin and info panels.
        RenderSettings.fogColor = new Color(RenderSettings.fogColor.r,
         RenderSettings.fogColor.g, RenderSettings.fogColor.b, 0f);

        AudioManager._instance.PlayBGAudio("Main");
        resultUI.gameObject.SetActive(false);
        PauseBtn.SetActive(false);
        coinObj.SetActive(true);
        Info.SetActive(true);
        NopersonBefore.SetActive(false);
        NopersonAfter.SetActive(false);
        Missattack.SetActive(false);
        // Stops any coroutine running on this component so none continues while the dialog is
        // inactive.
        this.StopAllCoroutines();
    }

    /// <summary>
    /// Converts the player's dianchiNum into the FeidieSlider fill as a fraction of 15 and sets a
    /// matching target height for feidiePos, which Update then eases toward. Example: 6 gives a
    /// fill of 0.4 and a target y of -105 + 230 × 0.4 = -13; 0 gives -105 and 15 gives 125.
    /// OnEnable calls it once to set the starting state.
    /// </summary>
    public void CheckDianchiNum()
    {
        float value = Player._instance.player.dianchiNum;
        FeidieSlider.fillAmount = value / 15f;
        isMoveFeidie = true;
        // Only y is derived from the fill; x and z are copied from the icon's current local
        // position.
        toPos = new Vector3(feidiePos.localPosition.x, -105f + 230f * FeidieSlider.fillAmount, feidiePos.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the icon covers 10 percent of the remaining gap, so moving from -105 toward
        // -13 the first step lands at -95.8; once within 0.1 it snaps to the target and stops.
        if(isMoveFeidie == true)
        {
            feidiePos.localPosition = new Vector3(feidiePos.localPosition.x, 
            Mathf.Lerp(feidiePos.localPosition.y, toPos.y, 0.1f), feidiePos.localPosition.z);
            if(Vector3.Distance(feidiePos.localPosition, toPos) <= 0.1f)
            {
                feidiePos.localPosition = toPos;
                isMoveFeidie = false;
            }
        }

        // Each tip hides itself 2 seconds after it appears, counted with the shared tipTimer.
        if(NopersonBefore.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if(tipTimer >= 2f)
            {
                tipTimer = 0f;
                NopersonBefore.SetActive(false);
            }
        }
        if(NopersonAfter.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if(tipTimer >= 2f)
            {
                tipTimer = 0f;
                NopersonAfter.SetActive(false);
            }
        }
        if(Missattack.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if(tipTimer >= 2f)
            {
                tipTimer = 0f;
                Missattack.SetActive(false);
            }
        }

        // Example: Distance 500 and player local z 120 give (500 - 120) / 500 × 100 = 76, shown as
        // 76%; the int cast truncates toward zero.
        toEndDistance.text = "到达终点只差" + (int)(((Distance - Player._instance.transform.localPosition.z) / Distance) * 100) + "%";
        // The clock advances only while the race has not ended and UIControl.isStart is false.
        if(UIControl._instance.isEnd == false)//不是已经到达终点时才需要更新计时器
        {
            if(UIControl._instance.isStart == false)
            {
                // Example: timer 65.7 gives minutes 1 and seconds (int)65.7 % 60 = 5, padded to
                // 01:05; a minute count above 99 simply prints more digits.
                timer += step * Time.deltaTime;
                minutes = (int)(timer / 60);
                if((int)timer % 60 < 10)
                {
                    str2 = "0" + ((int)timer % 60).ToString();
                }
                else
                {
                    str2 = ((int)timer % 60).ToString();
                }
                if(minutes < 10)
                {
                    str1 = "0" + minutes.ToString();
                }
                else
                {
                    str1 = minutes.ToString();
                }
                gameTime.text = str1 + ":" + str2;
                useTimes.text = str1 + ":" + str2;
            }
        }

        // The coin label is rebuilt every frame from UserData.CoinNum through SetNumGUI, so
        // promotion coins show up at once.
        coinText.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);

        // Progress fractions, for example local z 150 over a Distance of 600 gives 0.25; the
        // branches below compare these values.
        MyValue.sliderValue = Player._instance.transform.localPosition.z / Distance;

        AI1value.sliderValue = UIControl._instance.AIPlayers[0].transform.localPosition.z / Distance;
        AI2value.sliderValue = UIControl._instance.AIPlayers[1].transform.localPosition.z / Distance;

        // The four branches split on whether the player is strictly ahead of each AI in progress.
        // In every branch an AI inside the camera view gets its marker placed over its follow
        // point, but only an AI the player is strictly ahead of is pinned at local y 55 when out
        // of view; an out-of-view AI the player does not lead keeps its marker where it was last
        // placed.
        if(MyValue.sliderValue > AI1value.sliderValue && MyValue.sliderValue > AI2value.sliderValue)
        {
            Vector3 AI1BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            // Viewport x or y outside 0 to 1 means the racer is outside the camera's view
            // rectangle; depth is not part of the test.
            if(AI1BallInView.x < 0f || AI1BallInView.x > 1f || AI1BallInView.y < 0f || AI1BallInView.y > 1f)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if(isLook1)
            {
                Vector3 AI1PointInView = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                // Viewport coordinates from the model camera are turned into a world position
                // through UIcamera so the marker lines up with the 3D follow point.
                AI1.position = UIcamera.ViewportToWorldPoint(AI1PointInView);
            }
            else
            {
                // The out-of-view marker tracks the AI's slide control sideways: a slide control
                // at world x -2 gives local x -150, held at local y 55.
                AI1.localPosition = new Vector3(UIControl._instance.AIPlayers[0].AIplayer._slideControlObj.transform.position.x * 75f, 55f, 0f);
            }

            Vector3 AI2BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if(AI2BallInView.x < 0f || AI2BallInView.x > 1f || AI2BallInView.y < 0f || AI2BallInView.y > 1f)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if(isLook2)
            {
                Vector3 AI2PointInView = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(AI2PointInView);
            }
            else
            {
                AI2.localPosition = new Vector3(UIControl._instance.AIPlayers[1].AIplayer._slideControlObj.transform.position.x * 75f, 55f, 0f);
            }
        }
        else if(MyValue.sliderValue > AI1value.sliderValue && MyValue.sliderValue <= AI2value.sliderValue)
        {
            // The player leads AI1 but not AI2, where a tie also counts as not leading, so only
            // AI1 has the out-of-view fallback here.
            Vector3 AI1BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            if(AI1BallInView.x < 0f || AI1BallInView.x > 1f || AI1BallInView.y < 0f || AI1BallInView.y > 1f)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if(isLook1)
            {
                Vector3 AI1PointInView = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(AI1PointInView);
            }
            else
            {
                AI1.localPosition = new Vector3(UIControl._instance.AIPlayers[0].AIplayer._slideControlObj.transform.position.x * 75f, 55f, 0f);
            }

            Vector3 AI2BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if(AI2BallInView.x < 0f || AI2BallInView.x > 1f || AI2BallInView.y < 0f || AI2BallInView.y > 1f)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if(isLook2)
            {
                Vector3 AI2PointInView = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(AI2PointInView);
            }
        }
        else if(MyValue.sliderValue <= AI1value.sliderValue && MyValue.sliderValue > AI2value.sliderValue)
        {
            // The player leads AI2 but not AI1, so only AI2 has the out-of-view fallback.
            Vector3 AI1BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            if(AI1BallInView.x < 0f || AI1BallInView.x > 1f || AI1BallInView.y < 0f || AI1BallInView.y > 1f)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if(isLook1)
            {
                Vector3 AI1PointInView = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(AI1PointInView);
            }

            Vector3 AI2BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if(AI2BallInView.x < 0f || AI2BallInView.x > 1f || AI2BallInView.y < 0f || AI2BallInView.y > 1f)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if(isLook2)
            {
                Vector3 AI2PointInView = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(AI2PointInView);
            }
            else
            {
                AI2.localPosition = new Vector3(UIControl._instance.AIPlayers[1].AIplayer._slideControlObj.transform.position.x * 75f, 55f, 0f);
            }
        }
        else
        {
            // The player leads neither AI, so neither marker is pinned when its AI is out of view.
            Vector3 AI1BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            if(AI1BallInView.x < 0f || AI1BallInView.x > 1f || AI1BallInView.y < 0f || AI1BallInView.y > 1f)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if(isLook1)
            {
                Vector3 AI1PointInView = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(AI1PointInView);
            }

            Vector3 AI2BallInView = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if(AI2BallInView.x < 0f || AI2BallInView.x > 1f || AI2BallInView.y < 0f || AI2BallInView.y > 1f)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if(isLook2)
            {
                Vector3 AI2PointInView = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(AI2PointInView);
            }
        }

        // Signed gaps in local z: positive when the AI is ahead and negative when behind,
        // truncated toward zero, so an AI at 130.7 against a player at 120.2 shows 10米 and a gap
        // of -0.9 shows 0米.
        toAI1distance.text = ((int)(UIControl._instance.AIPlayers[0].transform.localPosition.z - Player._instance.transform.localPosition.z)).ToString() + "米";
        toAI2distance.text = ((int)(UIControl._instance.AIPlayers[1].transform.localPosition.z - Player._instance.transform.localPosition.z)).ToString() + "米";

        Vector3 FeidiePointInView = MainCamera.WorldToViewportPoint(FeidieTransform.position);
        // Keeps daojishiText over the FeidieTransform object on screen every frame.
        daojishiText.transform.position = UIcamera.ViewportToWorldPoint(FeidiePointInView);

        Vector3 MyPointInView = MainCamera.WorldToViewportPoint(Mypos.position);
        // The viewport z from MainCamera carries depth that ViewportToWorldPoint turns into a
        // distance from UIcamera; the next line resets local z to 0 so the marker stays on its
        // canvas plane.
        Myself.position = UIcamera.ViewportToWorldPoint(MyPointInView);
        Myself.localPosition = new Vector3(Myself.localPosition.x, Myself.localPosition.y, 0f);

        // The taunt checks below use these local z values, the same axis as progress.
        float PlayerPosZ = Player._instance.transform.localPosition.z;
        float AI1PosZ = UIControl._instance.AIPlayers[0].transform.localPosition.z;
        float AI2PosZ = UIControl._instance.AIPlayers[1].transform.localPosition.z;

        //1.玩家比谁领先至少5m且不超过10m，玩家说话
        if(PlayerPosZ > AI1PosZ && PlayerPosZ - AI1PosZ >= 5 && PlayerPosZ - AI1PosZ <= 10)
        {
            // The flag is only ever set in this block, never cleared, so a taunt keeps running
            // after the gap leaves the 5 to 10 window. Example: with AI1 at 100, a player at 107
            // qualifies and a player at 111 does not.
            isMyword = true;
        }
        else if(PlayerPosZ > AI2PosZ && PlayerPosZ - AI2PosZ >= 5 && PlayerPosZ - AI2PosZ <= 10)
        {
            isMyword = true;
        }
        else
        {
            //不需要说话
        }

        //2.AI比谁领先至少5m且不超过10m，AI说话
        if(AI1PosZ > PlayerPosZ && AI1PosZ - PlayerPosZ >= 5 && AI1PosZ - PlayerPosZ <= 10)
        {
            // AI1 taunts when it leads the player, or failing that AI2, by 5 to 10 units
            // inclusive.
            isAI1word = true;
        }
        else if(AI1PosZ > AI2PosZ && AI1PosZ - AI2PosZ >= 5 && AI1PosZ - AI2PosZ <= 10)
        {
            isAI1word = true;
        }
        else
        {
            //不需要说话
        }

        if(AI2PosZ > PlayerPosZ && AI2PosZ - PlayerPosZ >= 5 && AI2PosZ - PlayerPosZ <= 10)
        {
            // AI2 taunts on the same rule, checking the player first and then AI1.
            isAI2word = true;
        }
        else if(AI2PosZ > AI1PosZ && AI2PosZ - AI1PosZ >= 5 && AI2PosZ - AI1PosZ <= 10)
        {
            isAI2word = true;
        }
        else
        {
            //不需要说话
        }

        if(isMyword == true)
        {
            // On the first frame of a showing a random line is taken from UserData.wordList, which
            // must hold at least one entry, since Random.Range(0, 0) returns 0 and indexing an
            // empty list throws.
            if(isChangeMy == false)
            {
                index = Random.Range(0, UserData._instance.wordList.Count);
                myText.text = UserData._instance.wordList[index];
                isChangeMy = true;
            }
            Myword.SetActive(true);
            myTimer += Time.deltaTime;
            // After 1.5 seconds the flags reset; if the lead is still in range, the next frame
            // starts a new showing with a fresh line.
            if(myTimer >= 1.5f)
            {
                myTimer = 0f;
                isMyword = false;
                isChangeMy = false;
            }
        }
        else
        {
            Myword.SetActive(false);
        }
        
        if(isAI1word == true)
        {
            // The same one-line-per-showing pattern as the player taunt, using AI1's own flag and
            // timer.
            if(isChangeAI1 == false)
            {
                index = Random.Range(0, UserData._instance.wordList.Count);
                AI1text.text = UserData._instance.wordList[index];
                isChangeAI1 = true;
            }
            // While shown, the AI1 bubble is activated and its AI1_in clip played on every frame
            // it stays up.
            AI1word.gameObject.SetActive(true);
            AI1word.Play("AI1_in");
            AI1timer += Time.deltaTime;
            if(AI1timer >= 1.5f)
            {
                AI1timer = 0f;
                isAI1word = false;
                isChangeAI1 = false;
            }
        }
        else
        {
            // While not shown, the bubble is deactivated and then asked to play AI1_out on every
            // frame.
            AI1word.gameObject.SetActive(false);
            AI1word.Play("AI1_out");
        }
        
        if(isAI2word == true)
        {
            // The same one-line-per-showing pattern, using AI2's own flag and timer.
            if(isChangeAI2 == false)
            {
                index = Random.Range(0, UserData._instance.wordList.Count);
                AI2text.text = UserData._instance.wordList[index];
                isChangeAI2 = true;
            }
            AI2word.gameObject.SetActive(true);
            AI2word.Play("AI2_in");
            AI2timer += Time.deltaTime;
            if(AI2timer >= 1.5f)
            {
                AI2timer = 0f;
                isAI2word = false;
                isChangeAI2 = false;
            }
        }
        else
        {
            AI2word.gameObject.SetActive(false);
            AI2word.Play("AI2_out");
        }

        //加减分数
        if(isChangeScore)
        {
            // One point moves per frame between Player.myScore and UserData.currentScore while
            // isChangeScore is set, with thresholds checked after every point, so stars and tiers
            // can change partway through. Example with maxScore 100, maxStarNum 3, 1 star,
            // currentScore 98 and myScore 5: 99, then 100 earns a star and resets to 0, then 1, 2
            // and 3; the panel ends at 3/100 with 2 stars.
            if(Player._instance.myScore > 0)
            {
                UserData._instance.currentScore++;
                Player._instance.myScore--;

                // This is the frame the last point moves; it ends the transfer, then applies the
                // same threshold rules as the mid-transfer path below, except that the top-tier
                // cap there also calls Net._Instance.UploadScore.
                if(Player._instance.myScore <= 0)
                {
                    isChangeScore = false;
                    // Checks run in a fixed order: a full score bar first, then a full star count,
                    // then whether the tier is already the highest.
                    if(UserData._instance.currentScore >= UserData._instance.maxScore)
                    {
                        if(UserData._instance.currentStarNum >= UserData._instance.maxStarNum)
                        {
                            if(UserData._instance.currentLevel >= UserData._instance.maxLevel)
                            {
                                // Top tier with full stars and a full bar: score, stars and tier
                                // are clamped to their maxima, so surplus points are not kept.
                                Debug.LogError("已经最高段位满星满积分...");
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                UserData._instance.currentLevel = UserData._instance.maxLevel;
                                
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                // The tier name is always read from _LevelInfoList at currentLevel
                                // + 1, while the sprite uses _LevelSprites at currentLevel.
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else
                            {
                                // Promotion awards 500 × getSpeed / 2 coins, for example 1000 when
                                // getSpeed is 4, and copies the new total to AppData.
                                Debug.LogError("升一段...");
                                UserData._instance.CoinNum += 500d * AppData.Instance.getSpeed / 2d;
                                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                                UserData._instance.currentScore = 0;
                                // The next tier's limits are read at currentLevel + 2 before
                                // currentLevel is incremented below, so after the increment they
                                // sit at the usual currentLevel + 1 offset; moving the increment
                                // above these reads would skip a tier.
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 2].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 2].StartNum;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                UserData._instance.currentStarNum = 0;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                // Incremented only after the new limits and the cleared stars are
                                // in place.
                                UserData._instance.currentLevel++;
                                
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                                // LevelUpTip._instance is written right after ShowTips, so it has
                                // to exist once ShowTips returns.
                                UIControl._instance.ShowTips(TipsId.LevelUpTip);
                                LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            }
                        }
                        else
                        {
                            // Earning a star resets the bar to 0; the point that filled the bar is
                            // used up and maxScore stays the same within the tier.
                            Debug.LogError("加一颗星...");
                            AudioManager._instance.PlayAudioEffect("getstar", false);
                            UserData._instance.currentScore = 0;
                            myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                            + UserData._instance.maxScore.ToString();
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                            UserData._instance.currentStarNum++;
                            for(int i = 0; i < starList.Count; i++)
                            {
                                if(i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                {
                                    starList[i].SetActive(false);
                                }
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        // Below the threshold the panel is only redrawn with the current values.
                        myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                        + UserData._instance.maxScore.ToString();
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for(int i = 0; i < starList.Count; i++)
                        {
                            if(i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else
                            {
                                starList[i].SetActive(false);
                            }
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
                else
                {
                    // Mid-transfer check: the same threshold rules run after every point, so
                    // crossing a threshold early lets the remaining points refill the bar.
                    if(UserData._instance.currentScore >= UserData._instance.maxScore)
                    {
                        if(UserData._instance.currentStarNum >= UserData._instance.maxStarNum)
                        {
                            if(UserData._instance.currentLevel >= UserData._instance.maxLevel)
                            {
                                // The same cap as the final-point path, followed here by
                                // Net._Instance.UploadScore.
                                Debug.LogError("已经最高段位满星满积分...");
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;

                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                UserData._instance.currentLevel = UserData._instance.maxLevel;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                                Net._Instance.UploadScore();
                            }
                            else
                            {
                                // Mid-transfer promotion, with the same coin award and
                                // currentLevel + 2 reads as the final-point path.
                                Debug.LogError("升一段...");
                                UserData._instance.CoinNum += 500d * AppData.Instance.getSpeed / 2d;
                                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                                UserData._instance.currentScore = 0;
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 2].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 2].StartNum;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;

                                UserData._instance.currentStarNum = 0;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                UserData._instance.currentLevel++;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                                UIControl._instance.ShowTips(TipsId.LevelUpTip);
                                LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            }
                        }
                        else
                        {
                            // Mid-transfer star gain; the bar restarts at 0 and the remaining
                            // points keep adding from there.
                            Debug.LogError("加一颗星...");
                            AudioManager._instance.PlayAudioEffect("getstar", false);
                            UserData._instance.currentScore = 0;
                            myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                            + UserData._instance.maxScore.ToString();
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                            UserData._instance.currentStarNum++;
                            for(int i = 0; i < starList.Count; i++)
                            {
                                if(i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                {
                                    starList[i].SetActive(false);
                                }
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                        + UserData._instance.maxScore.ToString();
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for(int i = 0; i < starList.Count; i++)
                        {
                            if(i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else
                            {
                                starList[i].SetActive(false);
                            }
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
                
            }
            
            // Negative balances remove points instead. At tier 0 the loss is cancelled completely:
            // myScore is zeroed, the panel redrawn and Update returns before any point is taken,
            // so score and stars at tier 0 are never reduced here.
            if(Player._instance.myScore < 0)
            {
                if(UserData._instance.currentLevel <= 0)
                {
                    Player._instance.myScore = 0;
                    isChangeScore = false;
                    myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                    + UserData._instance.maxScore.ToString();
                    myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                    for(int i = 0; i < starList.Count; i++)
                    {
                        if(i < UserData._instance.currentStarNum)
                        {
                            starList[i].SetActive(true);
                        }
                        else
                        {
                            starList[i].SetActive(false);
                        }
                    }
                    myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                    UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                    myLevelText.text = UserData._instance.currentLevelName;

                    // Leaves Update; this block is the last one, so no other work is skipped.
                    return;
                }
                // One point per frame comes off. Example with maxScore 100, 2 stars, currentScore
                // 3 and myScore -5: 2, 1, 0, then losing a star refills the bar to 100 with 1
                // star, then 99 and 98; the panel ends at 98/100.
                UserData._instance.currentScore--;
                Player._instance.myScore++;
                if(Player._instance.myScore >= 0)
                {
                    isChangeScore = false;

                    // Stars are used before the tier drops: an empty bar with stars left costs one
                    // star and refills the bar, and an empty bar with no stars drops a tier.
                    if(UserData._instance.currentScore <= 0)
                    {
                        if(UserData._instance.currentStarNum <= 0)
                        {
                            if(UserData._instance.currentLevel <= 0)
                            {
                                Debug.LogError("最低段位无星无积分...");
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                UserData._instance.currentStarNum = 0;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                UserData._instance.currentLevel = 0;
                            
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else
                            {
                                Debug.LogError("掉一段...");
                                // Demotion lowers the tier, rereads maxScore and maxStarNum from
                                // the lower tier's entry at currentLevel + 1, and gives that tier
                                // its full star count.
                                UserData._instance.currentLevel--;
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                // On this final point myScore is already 0, so the bar becomes
                                // maxScore minus the absolute value of currentScore; for example
                                // currentScore -1 with maxScore 80 gives 79/80.
                                UserData._instance.currentScore = UserData._instance.maxScore - 
                                Mathf.Abs(UserData._instance.currentScore + Player._instance.myScore);
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                        }
                        else
                        {
                            // Losing a star refills the bar to the full maxScore of the same tier.
                            Debug.LogError("掉一颗星...");
                            UserData._instance.currentScore = UserData._instance.maxScore;
                            myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                            + UserData._instance.maxScore.ToString();
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            // The star count is logged before and after the decrement.
                            Debug.LogError(UserData._instance.currentStarNum);
                            UserData._instance.currentStarNum--;
                            Debug.LogError(UserData._instance.currentStarNum);
                            for(int i = 0; i < starList.Count; i++)
                            {
                                if(i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                {
                                    starList[i].SetActive(false);
                                }
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                        + UserData._instance.maxScore.ToString();
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for(int i = 0; i < starList.Count; i++)
                        {
                            if(i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else
                            {
                                starList[i].SetActive(false);
                            }
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
                else
                {
                    // Mid-transfer loss: the same order of bar, stars, then tier, checked after
                    // every point.
                    if(UserData._instance.currentScore <= 0)
                    {
                        if(UserData._instance.currentStarNum <= 0)
                        {
                            if(UserData._instance.currentLevel <= 0)
                            {
                                Debug.LogError("最低段位无星无积分...");
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                UserData._instance.currentStarNum = 0;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                UserData._instance.currentLevel = 0;
                            
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else
                            {
                                Debug.LogError("掉一段...");
                                // Mid-transfer demotion to the lower tier, with a full star count.
                                UserData._instance.currentLevel--;
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for(int i = 0; i < starList.Count; i++)
                                {
                                    if(i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else
                                    {
                                        starList[i].SetActive(false);
                                    }
                                }
                                // Here the bar is refilled straight to the lower tier's maxScore
                                // and the remaining negative points keep draining it.
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                                + UserData._instance.maxScore.ToString();
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                        }
                        else
                        {
                            Debug.LogError(UserData._instance.currentScore);
                            Debug.LogError("掉一颗星...");
                            // Mid-transfer star loss: the bar refills to maxScore and the
                            // remaining negative points drain it from there.
                            UserData._instance.currentScore = UserData._instance.maxScore;
                            Debug.LogError(UserData._instance.currentScore);
                            myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                            + UserData._instance.maxScore.ToString();
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            
                            UserData._instance.currentStarNum--;
                            for(int i = 0; i < starList.Count; i++)
                            {
                                if(i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                {
                                    starList[i].SetActive(false);
                                }
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        // No threshold crossed, so the panel is only redrawn.
                        myScoreText.text = UserData._instance.currentScore.ToString() + "/"
                        + UserData._instance.maxScore.ToString();
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for(int i = 0; i < starList.Count; i++)
                        {
                            if(i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else
                            {
                                starList[i].SetActive(false);
                            }
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
            }
        }
    }

    private void InitAudio()
    {
        // Reads the Music, Sound and Shock keys with a default of 0 and shows one button of each
        // pair: 0 shows the Off button, and any other value shows the On button.
        _Music = GameData._instance.GetInt("Music", 0);
        _Sound = GameData._instance.GetInt("Sound", 0);
        _Shock = GameData._instance.GetInt("Shock", 0);
        if(_Music == 0)
        {
            BgmBtnOn.SetActive(false);
            BgmBtnOff.SetActive(true);
        }
        else
        {
            BgmBtnOn.SetActive(true);
            BgmBtnOff.SetActive(false);
        }
        if(_Sound == 0)
        {
            SoundBtnOn.SetActive(false);
            SoundBtnOff.SetActive(true);
        }
        else
        {
            SoundBtnOn.SetActive(true);
            SoundBtnOff.SetActive(false);
        }
        if(_Shock == 0)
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

    /// <summary>
    /// Shared click handler for the dialog's buttons: it plays the Btn effect first, then
    /// dispatches on the clicked GameObject's name, so renaming a button in the scene disconnects
    /// it from its case; an unmatched name only plays the sound.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch(btn.name)
        {
            case "ToResultBtn":
                // Opens the match result dialog through UIControl.
                UIControl._instance.ShowDlg(DlgId.matchResultDlg);
                break;

            case "BgmBtnOff":
                // Clicking the visible Off button swaps it for On and stores 1; the On case below
                // stores 0. Only the saved value and the visible buttons change in this handler.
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

            case "CloseBtn":
                // Closes the tutorial and restores the time scale that Start froze on the first
                // play.
                teachUI.SetActive(false);
                Time.timeScale = 1f;
                break;

            case "PauseBtn":
                // Freezes time, sets the Player's isPlay to false and des to true, and opens the
                // pause panel.
                Time.timeScale = 0f;
                Player._instance.isPlay = false;
                Player._instance.des = true;
                Debug.LogError("游戏暂停...");
                PauseUI.SetActive(true);
                break;

            case "GoOnBtn":
                // Restores time, closes the pause panel and activates the daojishi countdown
                // object; isPlay is not changed in this case.
                Time.timeScale = 1f;
                Debug.LogError("继续游戏。。。");
                PauseUI.SetActive(false);
                daojishi.gameObject.SetActive(true);
                break;
                
            case "ReturnBtn":
                // When isClickRelive is set, the return to the main dialog happens only inside the
                // callback of the video ad shown through SDKTool, which also raises the ad
                // counters, refreshes MergeDlg's daily and achievement counts and clears
                // isClickRelive; otherwise the same return runs at once.
                if(UserData._instance.isClickRelive)
                {
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        AppData.Instance.getADTimes_5++;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes++;
                        UserData._instance.isClickRelive = false;

                        Time.timeScale = 1f;
                    
                        Debug.LogError("返回、、、");
                        // Both return paths unpause, set isPlay and des, close the pause panel,
                        // set clickTimes to 1 and show the main dialog.
                        Player._instance.isPlay = true;
                        Player._instance.des = true;
                        PauseUI.SetActive(false);
                        UIControl._instance.clickTimes = 1;
                        UIControl._instance.ShowDlg(DlgId.mainDlg);
                    
                        //将所有AI类中实例化的飞球实例全部去除
                        UIControl._instance.HideAIPlayer();
                    
                        // The road is cleared before the start, checkpoints and end are created
                        // again, in that order, and only then are UIControl and UserData reset.
                        RoadControl._instance.DesObjAll();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UIControl._instance.Init();
                        UserData._instance.RandomType();
                    
                        coinObj.SetActive(true);
                        Info.SetActive(true);
                        
                        // Ends the ad callback; the button handler itself has already returned by
                        // the time the callback runs.
                        return;
                    });
                }
                else
                {
                    // Path without an ad: the same reset sequence as the callback, run straight
                    // away.
                    Time.timeScale = 1f;
                    
                    Debug.LogError("返回、、、");
                    Player._instance.isPlay = true;
                    Player._instance.des = true;
                    PauseUI.SetActive(false);
                    UIControl._instance.clickTimes = 1;
                    UIControl._instance.ShowDlg(DlgId.mainDlg);
                    
                    //将所有AI类中实例化的飞球实例全部去除
                    UIControl._instance.HideAIPlayer();
                    
                    // Clear first, then rebuild start, checkpoints and end, as in the ad path.
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.Init();
                    UserData._instance.RandomType();
                    
                    coinObj.SetActive(true);
                    Info.SetActive(true);
                }    
                break;
        }
    }
    //显示当前积分、星星和段位
    public void LastInfo()
    {
        // Redraws score text, slider, stars, tier sprite and tier name from UserData's current
        // fields; currentLevelName is the only value it writes, and currentLevel + 1 must be a
        // valid index into _LevelInfoList.
        myScoreText.text = UserData._instance.currentScore.ToString() + "/"
        + UserData._instance.maxScore.ToString();
        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
        for(int i = 0; i < starList.Count; i++)
        {
            if(i < UserData._instance.currentStarNum)
            {
                starList[i].SetActive(true);
            }
            else
            {
                starList[i].SetActive(false);
            }
        }
        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
        myLevelText.text = UserData._instance.currentLevelName;
    }
    
    public void Refresh()
    {
        //完赛情况和排名情况
        AIPlayer aIPlayer0 = UIControl._instance.AIPlayers[0];
        AIPlayer aIPlayer1 = UIControl._instance.AIPlayers[1];
        // +15 only when the player finished and neither AI did, -10 when the player did not
        // finish, and in any other case the finish label is hidden.
        if(Player._instance.player.isFnish && !aIPlayer0.AIplayer.isFnish && !aIPlayer1.AIplayer.isFnish)
        {
            isFnishText.text = "完胜奖励+15积分";
            isFnishText.color = Color.yellow;
            Player._instance.myScore += 15;
        }
        else if(!Player._instance.player.isFnish)
        {
            isFnishText.text = "未完成-10积分";
            isFnishText.color = Color.red;
            Player._instance.myScore -= 10;
        }
        else
        {
            isFnishText.gameObject.SetActive(false);
        }

        // Placing comes from MySpeed against each AISpeed, not from track position. First when
        // MySpeed is at least both AI speeds, third when AI0 ≥ AI1 ≥ player, second when the
        // player lies between the two, and the final else gives third for the rest; the first
        // checks use ≥, so ties go to the player.
        if(Player._instance.MySpeed >= aIPlayer0.AISpeed && aIPlayer0.AISpeed >= aIPlayer1.AISpeed)
        {
            myRankImage.sprite = rankSprites[0];
            myRewardText.text = "对战第一名+30积分";
            Player._instance.myScore += 30;
        }
        else if(Player._instance.MySpeed >= aIPlayer1.AISpeed && aIPlayer1.AISpeed >= aIPlayer0.AISpeed)
        {
            myRankImage.sprite = rankSprites[0];
            myRewardText.text = "对战第一名+30积分";
            Player._instance.myScore += 30;
        }
        else if(aIPlayer0.AISpeed >= aIPlayer1.AISpeed
        && aIPlayer1.AISpeed >= Player._instance.MySpeed)
        {
            myRankImage.sprite = rankSprites[2];
            myRewardText.text = "对战第三名-20积分";
            Player._instance.myScore -= 20;
        }
        else if((aIPlayer0.AISpeed >= Player._instance.MySpeed
        && Player._instance.MySpeed >= aIPlayer1.AISpeed))
        {
            // Example: player 10, AI0 12 and AI1 8 fail the first three tests and land here,
            // second place, -10.
            myRankImage.sprite = rankSprites[1];
            myRewardText.text = "对战第二名-10积分";
            Player._instance.myScore -= 10;
        }
        else if((aIPlayer1.AISpeed >= Player._instance.MySpeed
        && Player._instance.MySpeed >= aIPlayer0.AISpeed))
        {
            myRankImage.sprite = rankSprites[1];
            myRewardText.text = "对战第二名-10积分";
            Player._instance.myScore -= 10;
        }
        else
        {
            myRankImage.sprite = rankSprites[2];
            myRewardText.text = "对战第三名-20积分";
            Player._instance.myScore -= 20;
        }
        // lastScore keeps the race total, because Update drains myScore to zero during the
        // transfer.
        Player._instance.lastScore = Player._instance.myScore;

        // Set last, after myScore is final, so the transfer in the next Update starts from the
        // complete total.
        isChangeScore = true;

        // This local gameTimes is separate from the field and reads the wargameTimes key; while it
        // is 0, the LevelUpTip is raised with the current tier's sprite and name.
        int gameTimes = GameData._instance.GetInt("wargameTimes", 0);
        if(gameTimes == 0)
        {
            UIControl._instance.ShowTips(TipsId.LevelUpTip);
            LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
            LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
        }
    }
}
