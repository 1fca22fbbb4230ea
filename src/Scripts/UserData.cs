/*
 * Holds the player's session state in one scene-wide component reached through a static instance,
 * and moves it between that component and the two persistent stores. Awake reads counters from
 * GameData keys and currency and level from AppData. Start applies the bonus timers, the
 * ad-removal visibility and the chosen ball texture, while OnDisable or any application pause
 * writes currency and skin count back and saves. Update counts down the double-speed and
 * five-times bonus timers in unscaled time and keeps the MergeDlg effects in step. The remaining
 * methods are helpers: a random skin pick, a daily login check, coroutine waits and a short number
 * formatter with K to S suffixes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// Des：玩家信息跟随整个游戏
public class UserData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can read it only after this component has woken; if more
    /// than one instance wakes, the last one wins, and nothing here clears it again.
    /// </summary>
    public static UserData _instance;
    #region 对战界面相关
    [Header("拖尾名字")]
    public List<string> TailName;

    /// <summary>
    /// Sets only plain defaults and calls no Unity API, as Unity may construct a MonoBehaviour more
    /// than once and off the main thread. Values serialized on the component in the scene replace
    /// these lists and flags when Unity deserializes it, so the numbers here apply only where
    /// nothing was serialized.
    /// </summary>
    public UserData()
    {
        // Five entries go into dailyMask and five into dailyReward below, so the two daily lists
        // have the same length.
        List<int> dailyMask1 = new List<int>();
        dailyMask1.Add(20);
        dailyMask1.Add(5000);
        dailyMask1.Add(100);
        dailyMask1.Add(5);
        dailyMask1.Add(5);
        this.dailyMask = dailyMask1;
        List<int> dailyReward1 = new List<int>();
        dailyReward1.Add(5);
        dailyReward1.Add(5);
        dailyReward1.Add(5);
        dailyReward1.Add(10);
        dailyReward1.Add(5);
        this.dailyReward = dailyReward1;
        // Twenty-five entries here and twenty-five in achieveReward below; the rewards rise in
        // five groups of five entries each: 3, 5, 10, 20 and 30.
        List<int> achieveMask1 = new List<int>();
        achieveMask1.Add(30);
        achieveMask1.Add(5000);
        achieveMask1.Add(3000);
        achieveMask1.Add(1);
        achieveMask1.Add(20);
        achieveMask1.Add(100);
        achieveMask1.Add(15000);
        achieveMask1.Add(5000);
        achieveMask1.Add(10);
        achieveMask1.Add(100);
        achieveMask1.Add(200);
        achieveMask1.Add(40000);
        achieveMask1.Add(10000);
        achieveMask1.Add(30);
        achieveMask1.Add(300);
        achieveMask1.Add(500);
        achieveMask1.Add(100000);
        achieveMask1.Add(15000);
        achieveMask1.Add(50);
        achieveMask1.Add(500);
        achieveMask1.Add(100);
        achieveMask1.Add(200000);
        achieveMask1.Add(20000);
        achieveMask1.Add(80);
        achieveMask1.Add(1000);
        this.achieveMask = achieveMask1;
        List<int> achieveReward1 = new List<int>();
        achieveReward1.Add(3);
        achieveReward1.Add(3);
        achieveReward1.Add(3);
        achieveReward1.Add(3);
        achieveReward1.Add(3);
        achieveReward1.Add(5);
        achieveReward1.Add(5);
        achieveReward1.Add(5);
        achieveReward1.Add(5);
        achieveReward1.Add(5);
        achieveReward1.Add(10);
        achieveReward1.Add(10);
        achieveReward1.Add(10);
        achieveReward1.Add(10);
        achieveReward1.Add(10);
        achieveReward1.Add(20);
        achieveReward1.Add(20);
        achieveReward1.Add(20);
        achieveReward1.Add(20);
        achieveReward1.Add(20);
        achieveReward1.Add(30);
        achieveReward1.Add(30);
        achieveReward1.Add(30);
        achieveReward1.Add(30);
        achieveReward1.Add(30);
        this.achieveReward = achieveReward1;
        this.trySkinList = new List<int>();
        this.trySkinWordsList = new List<string>();
        isWatched = true;
        isTeach = 1;
        // This is the GameData key under which CheckLastLogIn looks up the stored date string, not
        // a date itself.
        lastLogIn = "LastLogIn";
        currentLevelName1 = string.Empty;
        currentLevelName = string.Empty;
    }

    [Header("每日任务顺序图标")]
    public List<Sprite> dailySprites;
    [Header("每日任务信息")]
    public List<string> dailyInfo;
    [Header("每日任务数值列表--不可修改")]
    public List<int> dailyMask;
    [Header("每日任务奖励钻石数量列表")]
    public List<int> dailyReward;

    [Header("成就任务信息")]
    public List<string> achieveInfo;
    [Header("成就任务数值列表--不可修改")]
    public List<int> achieveMask;
    [Header("成就任务奖励钻石数量列表")]
    public List<int> achieveReward;
    [Header("钻石购买价格数组")]
    public List<int> diaPriceList;

    [Header("是否过关")]
    public bool isPass = false;
    [Header("是否解锁新关卡")]
    public bool isJiesuo = false;


    [Header("去除广告后需要隐藏的对象组")]
    public List<GameObject> hideList;
    [Header("去除广告后需要显示的对象组")]
    public List<GameObject> showList;
    [Header("主界面和设置界面去除广告按钮在购买一次后隐藏")]
    public List<GameObject> removeADbtns;
    [Header("是否去除广告")]
    public bool isRemoveAD = false;

    /// <summary>
    /// In WaitCoinOver both branches chosen by this flag wait the same 1.5 seconds.
    /// </summary>
    public bool isThreeGet = false;
    [Header("玩家选择的属性")]
    public int MyPatch;

    [Header("是否显示试用皮肤UI")]
    public bool isTrySkin = false;
    [Header("试用的皮肤")]
    public int tryId;
    [Header("试用皮肤下标列表")]
    public List<int> trySkinList;
    [Header("试用皮肤对应的提示语")]
    public List<string> trySkinWordsList;

    [Header("是否可以观看视频")]
    public bool isWatched;

    [Header("玩家拥有的护盾数量")]
    public int HuzhaoNum;
    [Header("玩家拥有的飞碟数量")]
    public int FeidieNum;

    /// <summary>
    /// getSpeed, DiamondNum and CoinNum are copied from AppData in Awake and copied back in
    /// OnDisable, so changes made on this component reach storage only through that save.
    /// </summary>
    [Header("收益速度")]
    public double getSpeed;


    [Header("钻石数量")]
    public double DiamondNum;
    [Header("金币数量")]
    public double CoinNum;//总金币数量

    /// <summary>
    /// Stored under the GameData key "Skin": read in Awake, written in OnDisable.
    /// </summary>
    [Header("皮肤碎片")]
    public int SkinNum;

    [Header("在对应关卡的时间限定")]
    public List<int> TimeLimits;
    [Header("当前选择关卡")]
    public int currentPointID;//当前ID
    [Header("当前解锁的最高等级关卡")]
    public int MaxPointID;//解锁的最大等级


    [Header("保存段位信息预制，创建一次之后每次进入就刷新数据")]
    public List<LevelItem> levelItemList;//保存段位信息预制，创建一次之后每次进入就刷新数据
    [Header("是否处于新手教学阶段")]
    public int isTeach = 1;//是否处于新手教学阶段

    #endregion

    #region 天梯段位相关
    [Header("玩家段位头像框贴图")]
    public List<Sprite> _LevelTouxiangSprites;//玩家段位头像框贴图
    [Header("玩家段位贴图")]
    public List<Sprite> _LevelSprites;
    [Header("玩家当前段位信息")]
    public LevelInfo MyLevelInfo;
    #endregion

    #region 排行榜
    [Header("段位升级信息表")]
    public List<LevelInfo> _LevelInfoList;
    [Header("对战模式超越挑衅话语")]
    public List<string> wordList;//挑衅的话语
    [Header("上次登录信息")]
    public string lastLogIn;//上次登陆的时间
    #endregion

    [Header("玩家或者AI球在跑道上放的道具")]
    public List<Obstem> obsList;//存储玩家或者AI球在跑道上放的道具
    [Header("是否开了声音")]
    public bool soundBool = false;//是否开了声音

    #region 小球皮肤
    /// <summary>
    /// Start and RandomType swap this material's mainTexture by index into ballTexture, so every
    /// renderer sharing the material shows the chosen skin; ballTexture needs an entry for each id
    /// those methods can use.
    /// </summary>
    [Header("进行游戏的小球")]
    public Material ball;//进行游戏的小球
    [Header("是否选择了随机小球")]
    public bool isRandom = false;//是否选择了随机小球

    /// <summary>
    /// Loaded from GameData in Start and overwritten by RandomType, which also saves it.
    /// </summary>
    [Header("当前选择的小球皮肤ID<包括随机到的小球ID>")]
    public int reallyBallID;//当前选择的小球皮肤ID<包括随机到的小球ID>
    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID;//当前选择小球的皮肤ID
    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID;//当前点击预览的小球的皮肤ID


    [Header("小球皮肤贴图数组")]
    public List<Texture> ballTexture;//小球皮肤贴图数组
    [Header("小球皮肤对应的死亡特效颜色数组")]
    public List<Color> ballBoomColors;//小球皮肤对应的死亡特效颜色数组
    #endregion

    [Header("ID表")]
    public List<RankingNameInfo> _rankingNameInfoList;//ID表
    [Header("头像列表")]
    public List<Sprite> _touxiangSprites;//头像列表

    [Header("关卡模式下躲避障碍物赞叹语贴图")]
    public List<Sprite> praiseSprites;

    [Header("终点结算前当前积分")]
    public int currentScore1;//终点结算前当前积分
    [Header("终点结算前当前星星数量")]
    public int currentStarNum1;//终点结算前当前星星数量
    [Header("终点结算前当前段位下标")]
    public int currentLevel1;//终点结算前当前段位
    [Header("终点结算前当前段位名字")]
    public string currentLevelName1;//终点结算前当前段位
    [Header("终点结算前最大积分")]
    public int maxScore1;//终点结算前最大积分
    [Header("终点结算前最大星星数量")]
    public int maxStarNum1;//终点结算前最大星星数量
    [Header("终点结算前最高段位下标")]
    public int maxLevel1;//终点结算前最高段位


    [Header("终点结算前当前积分")]
    public int currentScore;//终点结算前当前积分
    [Header("终点结算前当前星星数量")]
    public int currentStarNum;//终点结算前当前星星数量
    [Header("终点结算前当前段位下标")]
    public int currentLevel;//终点结算前当前段位
    [Header("终点结算前当前段位名字")]
    public string currentLevelName;//终点结算前当前段位
    [Header("终点结算前最大积分")]
    public int maxScore;//终点结算前最大积分
    [Header("终点结算前最大星星数量")]
    public int maxStarNum;//终点结算前最大星星数量
    [Header("终点结算前最高段位下标")]
    public int maxLevel;//终点结算前最高段位

    [Header("复活次数")]
    public int ReviveTime;

    [Header("当前速度档次")]
    public int speedId = 0;
    [Header("当前关卡的速度,关卡模式")]
    public float checkpointSpeed = 0f;

    [Header("当前所选的主题的ID")]
    public int themeId = 0;

    [Header("是否复活过了")]
    public bool inSituRevive = false;

    [Header("跳跃是否结束")]
    public bool jumpBool = false;
    [Header("当前关卡的跳板数量")]
    public int jumpNum;

    [Header("跳跃当前是第几关")]
    public int jumpCheckpointId;
    [Header("跳跃解锁的最大关卡ID")]
    public int jumpMaxID;

    [Header("收集相同球的当前关卡的id")]
    public int sameBallCheckPointId;
    [Header("收集相同球的最大关卡ID")]
    public int sameBallMaxID;

    [Header("收集单词的当前关卡的id")]
    public int wordGameCheckPointId;
    [Header("收集单词的最大关卡ID")]
    public int wordGameMaxID;

    [Header("障碍球的颜色")]
    public List<Color> ObsPlayerColor;

    [Header("每一局获得金币的数量")]
    public double getCoinNumOnce = 0;

    [Header("进入游戏的次数")]
    public int _gameTimes;

    [Header("玩家当前等级")]
    public int MyLevel;
    [Header("玩家当前等级经验值")]
    public double currentExp = 0f;
    [Header("玩家当前等级升级需要的经验值")]
    public double upExp = 0f;

    [Header("球球皮肤数组")]
    public List<Sprite> ballInfoSprites;
    [Header("球球名字数组")]
    public List<string> ballInfoNames;
    [Header("球球皮肤简介")]
    public List<string> balllInfoWords;

    [Header("是否双倍获取速度")]
    public bool isDoubleSpeed = false;
    /// <summary>
    /// Seconds of double speed left; copied from AppData in Start, counted down in Update and
    /// clamped at 0 when it runs out.
    /// </summary>
    [Header("双倍获取速度计时器")]
    public float _endTimer;

    [Header("是否5倍获取")]
    public bool isFiveCoin = false;
    /// <summary>
    /// Seconds left of the five-times bonus, handled the same way as _endTimer.
    /// </summary>
    [Header("5倍获取计时器")]
    public float F_cointimer = 0f;

    [Header("存储空投")]
    public int giftNum = 0;

    [Header("拥有的复活爱心数量")]
    public double _xinNum = 0;

    [Header("是否在复活界面缺少爱心点击复活")]
    public bool isClickRelive = false;

    [Header("是否教学")]
    public bool isR_teach = false;

    [Header("是否处于游戏中")]
    public bool isPlaying = false;//外界调用UI界面切换处于对战过程中

    /// <summary>
    /// Reads GameData._instance, AppData.Instance and ConfigList._instance without null checks, so
    /// those objects must already exist when this Awake runs.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        _gameTimes = GameData._instance.GetInt("_gameTimes", 0);
        jumpCheckpointId = GameData._instance.GetInt("JumpCurrentID", 0);
        jumpMaxID = GameData._instance.GetInt("JumpMaxID", 0);

        sameBallCheckPointId = GameData._instance.GetInt("SameBallCurrentID", 0);
        sameBallMaxID = GameData._instance.GetInt("SameBallMaxID", 0);

        wordGameCheckPointId = GameData._instance.GetInt("WordGameCurrentID", 0);
        wordGameMaxID = GameData._instance.GetInt("WordGameMaxID", 0);

        isRemoveAD = (GameData._instance.GetBool("isRemoveAD", false));

        MyPatch = GameData._instance.GetInt("MyPatch", 0);
        HuzhaoNum = GameData._instance.GetInt("Huzhao", 0);
        FeidieNum = GameData._instance.GetInt("Feidie", 0);

        SkinNum = GameData._instance.GetInt("Skin", 0);
        getSpeed = AppData.Instance.getSpeed;
        CoinNum = AppData.Instance.CoinNum;

        _xinNum = AppData.Instance._xinNum;
        DiamondNum = AppData.Instance.DiamondNum;

        MyLevel = AppData.Instance.MyLevel;
        currentExp = AppData.Instance.currentExp;
        // Experience for the next level starts at 6 for level 1 and grows by a factor of 2.2 per
        // level; the long cast truncates, so level 2 gives 13.2, stored as 13, and level 3 gives
        // 29.04, stored as 29.
        upExp = (long)(6f * Mathf.Pow(2.2f, MyLevel - 1));

        MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        currentPointID = GameData._instance.GetInt("currentPointID", 0);

        // Asks Unity for 60 frames a second; the bonus timers in Update do not rely on this, since
        // they subtract the real frame time.
        Application.targetFrameRate = 60;

        Refresh();

        _rankingNameInfoList = ConfigList._instance.RankingNameConfig._RankingNameInfo;
        _LevelInfoList = ConfigList._instance.LevelConfig._LevelInfo;
        // Starts from the first level entry, so an empty LevelConfig list throws here.
        MyLevelInfo = ConfigList._instance.LevelConfig._LevelInfo[0];

        // Flags id 0 on every launch, which gives the loop in RandomType at least one id it will
        // stop on.
        GameData._instance.SetBool("Player0", true);
    }

    /// <summary>
    /// MergeDlg._instance is checked for null at each use, so in a scene without it only the data
    /// side of each step runs.
    /// </summary>
    private void Start()
    {
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.mergeLighting.SetActive(true);
            MergeDlg._instance.gameLighting.SetActive(false);

        }
        // Both bonus timers are taken from AppData here; a value above zero turns its bonus back
        // on and shows its effect, so a bonus still running in AppData resumes with its remaining
        // seconds.
        _endTimer = AppData.Instance._endTimer;
        F_cointimer = AppData.Instance.F_cointimer;

        if (AppData.Instance._endTimer > 0)
        {
            isDoubleSpeed = true;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(true);
            }
        }
        else
        {
            isDoubleSpeed = false;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(false);
            }
        }

        if (AppData.Instance.F_cointimer > 0)
        {
            isFiveCoin = true;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(true);
            }
        }
        else
        {
            isFiveCoin = false;
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(false);
            }
        }

        isJiesuo = false;

        // When isRemoveAD is set, removeADbtns and hideList are hidden and showList is shown,
        // otherwise the reverse; every listed object is set in both branches, so whatever state it
        // had in the scene is overwritten.
        if (isRemoveAD)
        {
            foreach (GameObject go in removeADbtns)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in hideList)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in showList)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject go in removeADbtns)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in hideList)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in showList)
            {
                go.SetActive(false);
            }
        }
        reallyBallID = GameData._instance.GetInt("reallyBallID", 0);
        chooseBallID = GameData._instance.GetInt("chooseBallID", 0);
        currentBallID = GameData._instance.GetInt("currentBallID", 0);
        // Throws if the saved reallyBallID is outside the range of ballTexture.
        ball.mainTexture = ballTexture[reallyBallID];

    }

    /// <summary>
    /// Hands speed, coins and diamonds to AppData and the skin count to GameData before asking
    /// AppData to save, so the save includes the new values.
    /// </summary>
    private void OnDisable()
    {
        AppData.Instance.getSpeed = this.getSpeed;
        AppData.Instance.CoinNum = this.CoinNum;
        AppData.Instance.DiamondNum = this.DiamondNum;
        GameData._instance.SetInt("Skin", SkinNum);
        AppData.Instance.SaveData();
    }

    //切到后台时也存档（设备可能不再回到前台）
    private void OnApplicationPause(bool pause)
    {
        // The pause flag is ignored, so the save also runs when the app returns to the foreground.
        OnDisable();
    }

    /// <summary>
    /// Timers subtract unscaledDeltaTime, so they keep running while Time.timeScale is 0. Example:
    /// _endTimer at 0.01 with a 0.016 s frame drops to -0.006, is clamped to 0 and the bonus ends;
    /// the next frame takes the else branch and hides SpeedEffect.
    /// </summary>
    private void Update()
    {
        if (isDoubleSpeed)
        {
            // SetActive is repeated every frame while a bonus runs, so the effect comes back even
            // if something else hid it.
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.SpeedEffect.SetActive(true);
            }
            _endTimer -= Time.unscaledDeltaTime;
            if (_endTimer <= 0)
            {
                _endTimer = 0f;
                isDoubleSpeed = false;
            }
        }
        else if (MergeDlg._instance != null)
        {
            MergeDlg._instance.SpeedEffect.SetActive(false);
        }

        if (isFiveCoin)
        {
            if (MergeDlg._instance != null)
            {
                MergeDlg._instance.AddEffect.SetActive(true);
            }
            F_cointimer -= Time.unscaledDeltaTime;
            if (F_cointimer <= 0)
            {
                F_cointimer = 0f;
                isFiveCoin = false;
                if (MergeDlg._instance != null)
                {
                    // When the five-times bonus ends, each DragOnPic in MergeDlg.drags gets
                    // Refresh after isFiveCoin has already been cleared.
                    foreach (DragOnPic pic in MergeDlg._instance.drags)
                    {
                        pic.Refresh();
                    }
                }
            }
        }
        else if (MergeDlg._instance != null)
        {
            MergeDlg._instance.AddEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Calls restore on each placed item, then swaps in a new empty list; the old list object is
    /// not emptied, so any other reference to it still holds the restored items.
    /// </summary>
    public void Restore()
    {
        for (int i = 0; i < obsList.Count; i++)
        {
            obsList[i].restore();
        }
        obsList = new List<Obstem>();
    }

    public void Refresh()
    {
    }

    /// <summary>
    /// 动画播放结束监听
    /// </summary>
    /// <param name="anim"></param>
    /// <param name="animName"></param>
    /// <param name="act"></param>
    /// <returns></returns>
    public IEnumerator AnimListener(Animation anim, string animName, System.Action act = null)
    {
        // Checks once per frame; if the clip is not playing when the coroutine first runs, act
        // fires at once. It must be started with StartCoroutine, since calling the method alone
        // runs none of its body.
        while (true)
        {
            if (anim.IsPlaying(animName))
            {
                yield return null;
            }
            else
            {
                act?.Invoke();
                break;
            }
        }
    }

    public void RandomType()
    {
        if (!isRandom)
            return;
        RoleConfig config = ConfigList._instance.RoleConfig;
        Debug.LogError(config._RoleInfo.Count);
        int id = 0;
        // Random.Range with ints excludes the upper bound, so ids run from 0 to Count-1. Ids whose
        // "Player" flag is false are redrawn until a flagged one comes up; Awake flags id 0, so
        // the loop always has an id to stop on.
        do
        {
            id = Random.Range(0, config._RoleInfo.Count);
        } while (!GameData._instance.GetBool("Player" + id, false));
        Debug.LogError("选择的ID：" + id);
        reallyBallID = id;
        // The pick is saved, so Start reloads it on the next scene load.
        GameData._instance.SetInt("reallyBallID", id);
        ball.mainTexture = ballTexture[id];
    }

    /// <summary>
    /// 判断是否是第一次登陆----<-1异常  0今天已经登陆过了，返回0  1~无登陆过或间隔大于等于1天，返回1>
    /// </summary>
    /// <returns></returns>
    public int CheckLastLogIn()
    {
        // This method only reads the stored date and never writes it.
        string lastLogin = GameData._instance.GetString(lastLogIn, string.Empty);
        int year, month, day;

        int result = 0;
        if (lastLogin.CompareTo(string.Empty) == 0)
        {
            //第一次登陆
            result = 1;
        }
        else
        {
            // The stored string is read as digits: four for the year, two for the month and the
            // rest for the day; a string in any other form makes int.Parse or the DateTime
            // constructor throw.
            year = int.Parse(lastLogin.Remove(4));
            month = int.Parse((lastLogin.Remove(0, 4)).Remove(2));
            day = int.Parse((lastLogin.Remove(0, 6)));

            System.DateTime oldDate = new System.DateTime(year, month, day);
            System.DateTime nowDate = System.DateTime.Now;

            // oldDate is midnight and nowDate includes the time of day, so Days counts whole days
            // since that midnight: the same calendar day gives 0 and any later day at least 1. A
            // stored date ahead of today gives a negative span, but within the first 24 hours it
            // still truncates to 0, so -1 appears only when the date is a full day or more ahead.
            if ((nowDate - oldDate).Days == 0)
            {
                result = 0;
            }
            else if ((nowDate - oldDate).Days >= 1)
            {
                result = 1;
            }
            else
            {
                //error
                result = -1;
            }
        }
        return result;
    }

    /// <summary>
    /// 等待金币获取结束
    /// </summary>
    /// <param name="ac"></param>
    /// <returns></returns>
    public IEnumerator WaitCoinOver(System.Action ac)
    {
        // WaitForSeconds runs on scaled time, so the wait stretches while Time.timeScale is below
        // 1 and does not finish while it is 0. ac is invoked without a null check.
        if (isThreeGet)
        {
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }
        ac.Invoke();
    }

    #region 金额转换
    /// <summary>
    /// 数字转换
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    /// 
    /// 
    /// K--10的3次方
    /// M--10的6次方
    /// B--10的9次方
    /// T--10的12次方  
    /// P--10的15次方
    /// E--10的18次方
    /// Z--10的21次方
    /// Y--10的24次方
    /// S--10的27次方
    public string SetNumGUI(double num)
    {
        string tempStr = string.Empty;
        // Negative values are formatted by their size alone, so the minus sign is dropped.
        if (num < 0)
        {
            num = -num;
            return SetNumGUI(num);
        }
        // Each band divides by its power of 1000 and copies the invariant-culture digits up to one
        // character after the point, so the decimal is truncated, not rounded: 1234 becomes 1.234
        // and then "1.2K", 1560000 becomes "1.5M", and 5000 has no point, so it stays "5K".
        if (num >= 1000 && num < 1000000)//999999
        {
            double tempNum = num / 1000.0;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'K';
        }
        else if (num >= 1000000 && num < 1000000000)//999999,999
        {
            double tempNum = num / 1000000.0;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)//999,999,999
        {
            double tempNum = num / 1000000000.0;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'B';
        }
        else if (num >= 1000000000000f && num < 1000000000000000f)//999,999,999,999
        {
            double tempNum = num / 1000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'T';
        }
        else if (num >= 1000000000000000f && num < 1000000000000000000f)
        {
            double tempNum = num / 1000000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'P';
        }
        else if (num >= 1000000000000000000f && num < 1000000000000000000000f)
        {
            double tempNum = num / 1000000000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'E';
        }
        else if (num >= 1000000000000000000000f && num < 1000000000000000000000000f)
        {
            double tempNum = num / 1000000000000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'Z';
        }
        else if (num >= 1000000000000000000000000f && num < 1000000000000000000000000000f)
        {
            double tempNum = num / 1000000000000000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'Y';
        }
        else if (num >= 1000000000000000000000000000f && num < 1000000000000000000000000000000f)
        {
            double tempNum = num / 1000000000000000000000000000f;
            bool isSpot = false;
            foreach (char c in tempNum.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                if (isSpot == true)
                {
                    tempStr += c;
                    break;
                }
                if (c == '.')
                    isSpot = true;

                tempStr += c;
            }

            tempStr += 'S';
        }
        else
        {
            // Values below 1000 land here and are cast to long, which drops the fraction: 999.9
            // shows as "999".
            tempStr = ((long)num).ToString();
        }
        return tempStr;

    }
    #endregion

    public void LiuHaiIOS()
    {
    }
}
