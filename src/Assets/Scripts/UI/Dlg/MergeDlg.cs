/*
 * Runs the merge home screen. AppData.ballLv is the shared state: each entry is one active park,
 * holding 0 when empty or else the level of its ball. Buying, free-slot checks, income and saving
 * all read ballLv. Start resets the daily counters, builds parks from the save, then refreshes,
 * and later enables and disables refresh or save only after that build. Update drops a gift every
 * giftTime seconds, and gifts wait in giftNum until a park is free. A level-up is held in isUp
 * until the merge display closes, then shows LvUpUI, whose reward button may open AdvancedDlg for
 * a bonus ball.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// Des：合成界面（游戏主页）：球坪、买球、空投礼物、收益、合成新球展示、玩家等级、任务红点
public class MergeDlg : MonoBehaviour
{
    public static MergeDlg _instance;

    #region 球坪和买球
    [Header("球预制（带DragOnPic）")]
    public GameObject ball;
    [Header("礼物箱预制（带GiftBox）")]
    public GameObject giftBox;
    [Header("空投间隔（秒）")]
    public float giftTime = 30f;
    [Header("买球按钮")]
    public Button PayBtn;
    [Header("买球价格显示")]
    public Text payPrice;
    [Header("每秒收益显示")]
    public Text getSpeedT;
    [Header("显示中的球坪")]
    public List<Park> showParks;
    [Header("球坪上的球")]
    public List<DragOnPic> drags;
    [Header("卖球区")]
    public Transform des;
    [Header("拖动0号球坪的球时变灰")]
    public Image left;
    [Header("拖动1号球坪的球时变灰")]
    public Image right;
    [Header("合成教学")]
    public GameObject TeachMerge;
    #endregion

    #region 合成新球展示
    [Header("新球展示界面")]
    public GameObject MergeUI;
    [Header("新球展示关闭按钮")]
    public Button CloseMergeBtn;
    [Header("新球名字")]
    public Text mergeName;
    [Header("新球简介")]
    public Text mergeWord;
    [Header("新球速度")]
    public Slider mergeSpeedSlider;
    [Header("新球收益")]
    public Slider mergeGetSlider;
    [Header("合成动画的球")]
    public Image image1;
    public Image image2;
    public Image image3;
    public Image image4;
    [Header("新球展示位置")]
    public Transform mergePos;
    [Header("经验飞向的位置")]
    public Transform endPos;
    [Header("合成中特效")]
    public GameObject mergingEffect;
    [Header("经验特效")]
    public GameObject expEffect;
    [Header("合成完成特效")]
    public List<GameObject> overMergeEffects;
    [Header("新玩法解锁提示")]
    public GameObject Tip;
    #endregion

    #region 玩家等级
    [Header("新球展示关闭后升级")]
    public bool isUp = false;
    [Header("等级显示")]
    public Text myLevel;
    public Text GashaponLv;
    [Header("经验进度")]
    public Image exp;
    public Image GashaponSlider;
    [Header("升级界面")]
    public GameObject LvUpUI;
    [Header("升级奖励：球坪、金币、等级、钻石")]
    public Text upPark;
    public Text upCoin;
    public Text upLv;
    public Text upDiamond;
    [Header("升级获得的金币和钻石")]
    public double getCoin;
    public int getDiamond;
    [Header("升级获得高级球界面")]
    public AdvancedDlg advancedDlg;
    #endregion

    #region 加成、红点和灯光
    [Header("双倍速度特效")]
    public GameObject SpeedEffect;
    [Header("5倍金币特效")]
    public GameObject AddEffect;
    [Header("看视频得到的双倍速度、5倍金币时长（秒）")]
    public float boostTime;
    [Header("每日任务红点数量")]
    public Text dailyMaskNum;
    [Header("成就红点数量")]
    public Text achieveNum;
    [Header("侧边栏")]
    public GameObject sliderBarUI;
    public GameObject mergeLighting;
    public GameObject gameLighting;
    #endregion

    /// <summary>
    /// OnEnable and OnDisable run before Start on first activation. This flag keeps them from
    /// refreshing or saving before the board exists.
    /// </summary>
    bool isBuild;       //是否已按存档摆好球坪
    /// <summary>
    /// Seconds since the last airdrop.
    /// </summary>
    float giftTimer;    //空投计时

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        // Runs before any refresh so that the red dots use the reset daily counts.
        CheckDailyMask();
        // The board must exist before Refresh, because Refresh reads parks and free slots.
        CreateBoard();
        isBuild = true;
        TeachMerge.SetActive(AppData.Instance._MergeTimes == 0);
        Refresh();
    }

    private void OnEnable()
    {
        if (isBuild)
        {
            Refresh();
        }
    }

    private void OnDisable()
    {
        if (isBuild)
        {
            SaveData();
        }
    }

    private void Update()
    {
        //定时空投，没有空位时先存着
        giftTimer += Time.deltaTime;
        // giftNum is incremented even with no free park. CreateGift places as many stored gifts as
        // there are free parks.
        if (giftTimer >= giftTime)
        {
            giftTimer = 0;
            UserData._instance.giftNum++;
            CreateGift();
        }
    }

    /// <summary>
    /// ShowballParks runs before RefreshGetSpeed, because RefreshGetSpeed collects drags from
    /// showParks.
    /// </summary>
    void Refresh()
    {
        RefreshLevel();
        ShowballParks();
        CreateGift();
        RefreshGetSpeed();
        CreateOrRefresh();
        RefreshDailyMaskNum();
        RefreshAchieveNum();
        Tip.SetActive(HaveNewGame());
    }

    /// <summary>
    /// 按存档摆球坪和球：ballLv每一项一个球坪，等级大于0的放一个球
    /// </summary>
    void CreateBoard()
    {
        // Parks beyond the save count are hidden. index ties each park to its ballLv slot.
        List<Park> parks = LayoutPark._instance.parks;
        List<int> ballLv = AppData.Instance.ballLv;
        for (int i = 0; i < parks.Count; i++)
        {
            parks[i].index = i;
            parks[i].gameObject.SetActive(i < ballLv.Count);
            if (i < ballLv.Count && ballLv[i] > 0)
            {
                NewBall(parks[i], ballLv[i]);
            }
        }
        LayoutPark._instance.RefreshLayout();
    }

    DragOnPic NewBall(Park park, int lv)
    {
        DragOnPic pic = Instantiate(ball, park.ballParent).GetComponent<DragOnPic>();
        pic.transform.localPosition = Vector3.zero;
        pic.id = lv;
        pic.Refresh();
        // Writes the level into the save slot, so income and IsFree see the new ball.
        AppData.Instance.ballLv[park.index] = lv;
        return pic;
    }

    //球坪空着：存档为0，上面也没有礼物或拖动中的球
    bool IsFree(Park park)
    {
        // A hidden park, or one whose save slot holds a level, is taken.
        if (!park.gameObject.activeSelf || AppData.Instance.ballLv[park.index] != 0)
        {
            return false;
        }
        // Gift boxes and dragged balls are not in ballLv, so active children also count as
        // occupying the park.
        foreach (Transform child in park.ballParent)
        {
            if (child.gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    Park FreePark()
    {
        foreach (Park park in LayoutPark._instance.parks)
        {
            if (IsFree(park))
            {
                return park;
            }
        }
        return null;
    }

    /// <summary>
    /// 买球价格，与卖球所得相同：随该等级的购买次数上涨
    /// </summary>
    double BallPrice(int id)
    {
        // coinRatesDic must hold a count for id, which is the number of times that level has been
        // bought.
        int rate = AppData.Instance.coinRatesDic[id];
        // Level 1 costs 100×1.07^rate, and higher levels cost 1600×3.1^(id-2)×1.175^rate. With
        // rate 0, levels 1, 2 and 3 cost 100, 1600 and 4960.
        return id == 1 ? 100f * Mathf.Pow(1.07f, rate) : Mathf.Pow(3.1f, id - 2) * 1600f * Mathf.Pow(1.175f, rate);
    }

    /// <summary>
    /// 能买的球：最高等级一半以内，按单位价值（一个1级球）最便宜的等级
    /// </summary>
    int BuyLevel()
    {
        // Only levels up to half the best ball level, and at least 1, are buyable. For example,
        // MaxBallLv 7 allows levels 1 to 3.
        int maxLv = Mathf.Max(1, AppData.Instance.MaxBallLv / 2);
        int lv = 1;
        for (int i = 2; i <= maxLv; i++)
        {
            // Price is divided by 2^(lv-1), the number of level-1 balls the level is worth. At
            // rate 0 that gives 100, 800 and 1240, so level 1 wins until 1.07^rate passes 8, at
            // about 31 buys. The strict less-than keeps the lower level on a tie.
            if (BallPrice(i) / Mathf.Pow(2, i - 1) < BallPrice(lv) / Mathf.Pow(2, lv - 1))
            {
                lv = i;
            }
        }
        return lv;
    }

    void AddBall(Park park, int lv)
    {
        NewBall(park, lv);
        ShowballParks();
        RefreshGetSpeed();
        CreateOrRefresh();
    }

    void Pay()
    {
        // With no free park the press does nothing, and CreateOrRefresh already disables the
        // button then.
        Park park = FreePark();
        if (park == null)
        {
            return;
        }
        int lv = BuyLevel();
        double price = BallPrice(lv);
        if (UserData._instance.CoinNum < price)
        {
            Debug.Log("金币不足...");
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        // The coin total is kept in both UserData and AppData.
        UserData._instance.CoinNum -= price;
        AppData.Instance.CoinNum = UserData._instance.CoinNum;
        // Raises that level's next price.
        AppData.Instance.coinRatesDic[lv]++;
        AddBall(park, lv);
    }

    /// <summary>
    /// 升级获得高级球界面：不看广告，得到现在能买的球
    /// </summary>
    public void CreateBuyableBall()
    {
        Park park = FreePark();
        if (park != null)
        {
            // nowId is the level CreateOrRefresh last chose. GetLvUpReward calls CreateOrRefresh
            // just before opening AdvancedDlg, so it is current here.
            AddBall(park, UIControl._instance.nowId);
        }
    }

    /// <summary>
    /// 升级获得高级球界面：看完广告，得到最高等级的球
    /// </summary>
    public void CreateBestBall()
    {
        Park park = FreePark();
        if (park != null)
        {
            AddBall(park, AppData.Instance.MaxBallLv);
        }
    }

    /// <summary>
    /// 增加一个球坪
    /// </summary>
    public void CreatePark()
    {
        // Adds at most as many parks as LayoutPark holds. The new park takes the next save slot.
        List<Park> parks = LayoutPark._instance.parks;
        List<int> ballLv = AppData.Instance.ballLv;
        if (ballLv.Count >= parks.Count)
        {
            return;
        }
        ballLv.Add(0);
        // The new park's index is the last ballLv slot, which was just added as 0.
        Park park = parks[ballLv.Count - 1];
        park.index = ballLv.Count - 1;
        park.gameObject.SetActive(true);
        LayoutPark._instance.RefreshLayout();
        ShowballParks();
        CreateOrRefresh();
        SaveData();
    }

    /// <summary>
    /// 存着的空投礼物放到空着的球坪上
    /// </summary>
    public void CreateGift()
    {
        // Stops once giftNum reaches 0. A single call can fill several parks.
        foreach (Park park in LayoutPark._instance.parks)
        {
            if (UserData._instance.giftNum <= 0)
            {
                break;
            }
            // A new gift box becomes an active child, so IsFree rejects that park for the rest of
            // the loop.
            if (IsFree(park))
            {
                GiftBox gift = Instantiate(giftBox, park.ballParent).GetComponent<GiftBox>();
                gift.transform.localPosition = Vector3.zero;
                gift._index = park.index;
                UserData._instance.giftNum--;
            }
        }
    }

    /// <summary>
    /// 显示中的球坪
    /// </summary>
    public void ShowballParks()
    {
        showParks.Clear();
        foreach (Park park in LayoutPark._instance.parks)
        {
            if (park.gameObject.activeSelf)
            {
                showParks.Add(park);
            }
        }
    }

    /// <summary>
    /// 每秒收益：每个球每次产出25*2^(等级-1)，间隔50.4/(等级+8.6)+1秒；也是各处奖励的收益速度
    /// </summary>
    public void RefreshGetSpeed()
    {
        // Only balls in ballLv count, so gift boxes add nothing.
        double speed = 0;
        foreach (int lv in AppData.Instance.ballLv)
        {
            if (lv > 0)
            {
                // Output per cycle divided by cycle time. Level 1 gives 25/(50.4/9.6+1) = 4 per
                // second, and level 2 gives 50/5.75 ≈ 8.7 per second.
                speed += Mathf.Pow(2, lv - 1) * 25 / (50.4f / (lv + 8.6f) + 1);
            }
        }
        UserData._instance.getSpeed = speed;
        AppData.Instance.getSpeed = speed;
        getSpeedT.text = UserData._instance.SetNumGUI(speed) + "/秒";

        // drags is rebuilt from the shown parks. AddBtn uses it to refresh every ball.
        drags.Clear();
        foreach (Park park in showParks)
        {
            drags.AddRange(park.ballParent.GetComponentsInChildren<DragOnPic>());
        }
        // Each call writes the save.
        SaveData();
    }

    /// <summary>
    /// 买球按钮：价格，有空位才能点
    /// </summary>
    public void CreateOrRefresh()
    {
        // Stores the chosen level in UIControl.nowId, which CreateBuyableBall reads.
        int lv = BuyLevel();
        UIControl._instance.nowId = lv;
        payPrice.text = UserData._instance.SetNumGUI(BallPrice(lv));
        // The price is still shown while the button is disabled for lack of a free park.
        PayBtn.interactable = FreePark() != null;
    }

    /// <summary>
    /// Grows the sell area, and offScaleDes shrinks it back.
    /// </summary>
    public void onScaleDes()
    {
        des.DOScale(1.2f, 0.2f);
    }

    public void offScaleDes()
    {
        des.DOScale(1f, 0.2f);
    }

    void RefreshLevel()
    {
        UserData user = UserData._instance;
        myLevel.text = user.MyLevel.ToString();
        GashaponLv.text = user.MyLevel.ToString();
        // The fill is the fraction of this level's experience earned.
        exp.fillAmount = (float)(user.currentExp / user.upExp);
        GashaponSlider.fillAmount = (float)(user.currentExp / user.upExp);
    }

    /// <summary>
    /// 升级：球坪不满12个时加一个，否则给金币；另给钻石
    /// </summary>
    void LevelUp()
    {
        UserData user = UserData._instance;
        // Raises exactly one level per call. Leftover experience beyond upExp is carried over by
        // the subtraction.
        user.MyLevel += 1;
        user.currentExp -= user.upExp;
        // The cost of the next level is 6×2.2^(level-1), truncated. At level 2 that is 13, and at
        // level 3 it is 29.
        user.upExp = (long)(6 * Mathf.Pow(2.2f, user.MyLevel - 1));
        RefreshLevel();
        // Below 12 parks a new park is the reward. CreatePark still adds nothing once every
        // LayoutPark slot is used.
        if (AppData.Instance.ballLv.Count < 12)
        {
            CreatePark();
            upPark.text = "球坪+1";
            getCoin = 0;
            upCoin.text = "金币+0";
            upCoin.gameObject.SetActive(false);
            upPark.gameObject.SetActive(true);
        }
        else
        {
            upPark.text = "球坪+0";
            // Coins are 400000×3.3^(level-10). Level 10 gives 400000, and level 11 gives 1320000.
            getCoin = 400000 * Mathf.Pow(3.3f, user.MyLevel - 10);
            upCoin.text = "金币+" + user.SetNumGUI(getCoin);
            upCoin.gameObject.SetActive(true);
            upPark.gameObject.SetActive(false);
        }
        upLv.text = user.MyLevel.ToString();
        upDiamond.gameObject.SetActive(true);
        // Diamonds are level/4+1. Level 7 gives 2, and level 8 gives 3.
        getDiamond = user.MyLevel / 4 + 1;
        upDiamond.text = "钻石+" + user.SetNumGUI(getDiamond);
        LvUpUI.SetActive(true);
        AudioManager._instance.PlayAudioEffect("upLv", false);
    }

    //关闭新球展示，有待升级的就升级
    void CloseMerge()
    {
        MergeUI.SetActive(false);
        foreach (GameObject item in overMergeEffects)
        {
            item.SetActive(false);
        }
        // A level-up held during the merge display is applied now, so LvUpUI opens after MergeUI
        // is closed.
        if (isUp)
        {
            isUp = false;
            LevelUp();
        }
        SaveData();
    }

    //领取升级奖励，再送一个球
    void GetLvUpReward()
    {
        // In the last argument of CollectCoin, 0 sends the fly-in as coins and 1 sends it as
        // diamonds.
        if (getCoin > 0)
        {
            UIControl._instance.CollectCoin(upCoin.transform, UIControl._instance.coinEnd, 10, getCoin, 0);
        }
        if (getDiamond > 0)
        {
            UIControl._instance.CollectCoin(upDiamond.transform, UIControl._instance.diamondEnd, 10, getDiamond, 1);
        }
        getCoin = 0;
        getDiamond = 0;
        LvUpUI.SetActive(false);
        SaveData();
        // The bonus ball offer opens only when a park is free. CreateOrRefresh runs first so that
        // nowId is current.
        if (FreePark() != null)
        {
            CreateOrRefresh();
            advancedDlg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 按钮监听方法
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "PayBtn":
                Pay();
                break;
            case "CloseMergeBtn":
                CloseMerge();
                break;
            case "LvUpBtn":
                GetLvUpReward();
                break;
            case "SpeedBtn":
                // The boost starts only in the video callback. boostTime seeds the timer kept in
                // UserData and saved by SaveData.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    RefreshDailyMaskNum();
                    RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UserData._instance.isDoubleSpeed = true;
                    UserData._instance._endTimer = boostTime;
                });
                break;
            case "AddBtn":
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    RefreshDailyMaskNum();
                    RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UserData._instance.isFiveCoin = true;
                    UserData._instance.F_cointimer = boostTime;
                    // Each ball is refreshed so that it picks up the five-fold coin state.
                    foreach (DragOnPic pic in drags)
                    {
                        pic.Refresh();
                    }
                });
                break;
        }
    }

    //有达到条件、还没在选择玩法界面解锁的玩法
    bool HaveNewGame()
    {
        // Entry i corresponds to the save key Jiesuo(i+1). For example, MaxBallLv 8 with Jiesuo2
        // unset returns true.
        int[] needLv = { 5, 8, 11, 12, 13 };
        for (int i = 0; i < needLv.Length; i++)
        {
            if (AppData.Instance.MaxBallLv >= needLv[i] && GameData._instance.GetInt("Jiesuo" + (i + 1), 0) == 0)
            {
                return true;
            }
        }
        return false;
    }

    //新的一天重置每日任务计数
    void CheckDailyMask()
    {
        // The local date string is compared, so the reset runs once per calendar day.
        string today = System.DateTime.Now.ToString("yyyyMMdd");
        if (GameData._instance.GetString("DailyMaskDay", string.Empty) == today)
        {
            return;
        }
        GameData._instance.SetString("DailyMaskDay", today);
        AppData data = AppData.Instance;
        data.mergeTimes_20 = 0;
        data.maxDis_5000 = 0;
        data.getGoldeggNum_100 = 0;
        data.getADTimes_5 = 0;
        data.getXinNum = 0;
        data.getDiamondNum = 0;
        data.SaveData();
    }

    /// <summary>
    /// 每日任务红点：完成的任务数（合成、距离、金蛋、看广告、爱心，目标见UserData.dailyMask）
    /// </summary>
    public void RefreshDailyMaskNum()
    {
        AppData data = AppData.Instance;
        // Daily tasks map one to one onto the first five dailyMask entries.
        int[] nums = { data.mergeTimes_20, data.maxDis_5000, data.getGoldeggNum_100, data.getADTimes_5, data.getXinNum };
        int count = DoneNum(nums, UserData._instance.dailyMask);
        dailyMaskNum.text = count.ToString();
        dailyMaskNum.gameObject.SetActive(count > 0);
    }

    /// <summary>
    /// 成就红点：完成的成就数；成就每5个一档，依次为合成、累计距离、最远距离、看广告，第5种存档里没有计数
    /// </summary>
    public void RefreshAchieveNum()
    {
        AppData data = AppData.Instance;
        // Four counts cover the first four of each five achievement entries.
        int[] nums = { data._MergeTimes, data._MaxDis, data._BestDis, data._GetADTimes };
        int count = DoneNum(nums, UserData._instance.achieveMask);
        achieveNum.text = count.ToString();
        achieveNum.gameObject.SetActive(count > 0);
    }

    int DoneNum(int[] nums, List<int> mask)
    {
        // Counts mask entries whose target is reached.
        int count = 0;
        for (int i = 0; i < mask.Count; i++)
        {
            // Entry i uses the count at i%5. For example, entries 0, 5 and 10 all test the merge
            // count. Where i%5 has no count (4 for achievements), the entry is never counted.
            if (i % 5 < nums.Length && nums[i % 5] >= mask[i])
            {
                count++;
            }
        }
        return count;
    }

    public void CloseSliderBarUI()
    {
        sliderBarUI.SetActive(false);
    }

    //把玩家等级、经验、金币、钻石、加成计时写回存档
    void SaveData()
    {
        // Copies UserData's live values into AppData before the write.
        UserData user = UserData._instance;
        AppData.Instance.CoinNum = user.CoinNum;
        AppData.Instance.DiamondNum = user.DiamondNum;
        AppData.Instance.MyLevel = user.MyLevel;
        AppData.Instance.currentExp = user.currentExp;
        AppData.Instance._endTimer = user._endTimer;
        AppData.Instance.F_cointimer = user.F_cointimer;
        AppData.Instance.SaveData();
    }
}
