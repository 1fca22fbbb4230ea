/*
 * Drives the pre-match ranking screen. Each time it is enabled, it shows the entry fee and the
 * rank-up reward scaled by AppData's getSpeed, the player's name, avatar and rank, the next rank
 * and the score progress. It also shows a horizontal strip of rank cards. CreatItem builds the
 * cards once into _levelInfo and keeps them in UserData.levelItemList, and Refresh restyles them
 * on every enable. The strip is positioned so the card for the current rank is in view; the arrow
 * buttons set a target 400 units away and Update slides toward it, hiding an arrow at either end.
 * The start buttons either play an ad or charge coins before opening the match dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyDlg : MonoBehaviour {
	[Header("升段奖励显示")]
	public Text UpLvJiangli;
	[Header("门票消耗显示")]
    public Text UseCoin;
	[Header("玩家ID")]
	public Text myName;
    [Header("玩家头像")]
    public Image myTouxiang;
    [Header("玩家段位头像框")]
    public Image myTouxiangImage;
    [Header("玩家当前段位文本显示")]
    public Text myLevel;
  
    [Header("当玩家达到最高段位时不再显示下一段位")]
    public GameObject nextInfo;
    [Header("玩家下一段位图标显示")]
    public Image nextLevelImage;
    [Header("玩家下一段位文本显示")]
    public Text nextLevel;
    [Header("玩家当前段位积分进度条")]
	public Slider myScoreSlider;
    [Header("玩家当前进度积分比例显示")]
    public Text myScore;
	/// <summary>
	/// Cached in OnEnable from MyLevelInfo and the next _LevelInfoList entry to fill the progress
	/// text and slider.
	/// </summary>
	int score;
    int maxScore;
    int starNum;

    [Header("点击切换查看的段位信息")]
    public RectTransform _levelInfo;
    [Header("左右按钮的显示与隐藏")]
    public GameObject _leftBtn;
    public GameObject _rightBtn;
    [Header("是否点击左滑")]
    public bool isLeft;
    [Header("是否点击右滑")]
    public bool isRight;
    [Header("需要滑动到的目标点")]
    public Vector3 target;
    [Header("段位信息预制")]
    public LevelItem levelItem;

    //动画时间
    float tTimer = 0.0f;

    // Use this for initialization
    void Start () {

        

    }
    /// <summary>
    /// Builds one card per LevelConfig._LevelInfo entry minus one. Card j takes its sprite and name
    /// from UserData._LevelInfoList[j + 1], so list entry 0 gets no card. Only the card whose index
    /// equals MyLevelInfo.LevelIndex lights its first StartNum stars; Refresh restyles all cards
    /// afterwards. Each card is appended to UserData.levelItemList, which Refresh walks by index.
    /// </summary>
    void CreatItem() {
        LevelConfig levelInfo = ConfigList._instance.LevelConfig;
        for (int j = 0; j < levelInfo._LevelInfo.Count-1; j++)
        {
            LevelItem item = Instantiate(levelItem);
            item.transform.parent = _levelInfo;
            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The 400-unit spacing matches the 400-unit arrow step and the -LevelIndex*400 start
            // position set in OnEnable.
            item.GetComponent<RectTransform>().localPosition = new Vector3(j * 400, 0, 0);
            
            item._levelImage.sprite=UserData._instance._LevelSprites[UserData._instance._LevelInfoList[j + 1].LevelIndex];

            item._levelName.text = UserData._instance._LevelInfoList[j + 1].Name;
            

            if (j == UserData._instance.MyLevelInfo.LevelIndex)
            {
                for (int k = 0; k < item._levelStarList.Count; k++)
                {
                    if (k < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[k].SetActive(true);
                    }
                    else
                    {
                        item._levelStarList[k].SetActive(false);
                    }
                }
            }
            else
            {
                foreach (GameObject obj in item._levelStarList)
                {
                    obj.SetActive(false);
                }

            }
            UserData._instance.levelItemList.Add(item);
        }
    }

    /// <summary>
    /// Restyles each stored card by comparing its index with MyLevelInfo.LevelIndex: earlier cards
    /// show all stars, the current card shows StartNum stars, and later cards are tinted dark blue
    /// with no stars. Example: with LevelIndex 2 and StartNum 1, cards 0 and 1 are full, card 2
    /// shows one star, and card 3 onward are dimmed.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < UserData._instance.levelItemList.Count; i++)
        {
            LevelItem item = UserData._instance.levelItemList[i];
            if (i < UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);
                foreach (GameObject obj in item._levelStarList)
                {
                    obj.SetActive(true);
                }
            }
            else if (i == UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);
                for (int j = 0; j < item._levelStarList.Count; j++)
                {
                    if (j < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[j].SetActive(true);
                    }
                    else
                    {
                        item._levelStarList[j].SetActive(false);
                    }
                }
            }
            else
            {
                item._levelImage.color = new Color(0/255.0f, 11/255.0f, 82/255.0f,255.0f/255.0f);
                foreach (GameObject obj in item._levelStarList)
                {
                    obj.SetActive(false);
                }

            }
           
        }
       

    }



    void OnEnable()
    {
        // Both amounts scale with getSpeed. With getSpeed 2 the reward reads x500 and the fee
        // reads 200. The startRankBtn case checks and charges the same 200*getSpeed/2.
        UpLvJiangli.text = "x" + UserData._instance.SetNumGUI(500d * AppData.Instance.getSpeed / 2d);
        UseCoin.text = UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d);


        // Cards stay as children between enables, so they are built only while the strip is still
        // empty; Refresh then updates them for the current rank.
        if (_levelInfo.childCount < 1)
        {
            CreatItem();
        }
        Refresh();

        isLeft = false;
        isRight = false;
        // Example: LevelIndex 3 puts the strip at x = -1200, which shows card 3.
        _levelInfo.localPosition = new Vector3(-UserData._instance.MyLevelInfo.LevelIndex * 400, 0, 0);

        // -2400 is six 400-unit steps from 0 and is treated as the far end, where only the left
        // arrow shows; at 0 only the right arrow shows.
        if (_levelInfo.localPosition.x<= -2400)
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }
        else if(_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }
       

        myName.text = GameData._instance.GetString("PlayerID", string.Empty);
        myTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        myTouxiangImage.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myLevel.text = UserData._instance.MyLevelInfo.Name;
        // Compares against the LevelIndex of the last list entry; at or above it there is no next
        // rank to show, so nextInfo is hidden.
        if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
        {
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex];
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].Name;
            //不显示
            nextInfo.SetActive(false);
        }
        else
        {
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex+1];
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex+2].Name;
            nextInfo.SetActive(true);
        }
        starNum = UserData._instance.MyLevelInfo.StartNum;
        score = UserData._instance.MyLevelInfo.Score;
        // The target score comes from the entry after the current index. For example, score 30
        // against a target of 120 shows "30/120" and a slider value of 0.25.
        maxScore = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex+1].Score;
        myScore.text = score + "/" + maxScore;
        myScoreSlider.value = (float)score / (float)maxScore;

    }
    // Update is called once per frame
    void Update()
    {
        //设置左右按钮的显示与隐藏
        if (_levelInfo.localPosition.x <= -2400)
        {
            // The arrow visibility is rechecked every frame because the strip's x changes during a
            // slide.
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }
        else if (_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }

        // t grows by 5/3 per second, so it reaches 1 after 0.6 s. Each frame lerps the current x
        // toward target by the fraction t, which lands exactly on target once t reaches 1.
        float t;
        //按left
        if (isLeft)
        {
           
            tTimer +=  Time.deltaTime* 5f/3;
            t = tTimer;
            Vector3 tmpTarget = new Vector3(target.x, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, tmpTarget.x, t), _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            // A left slide raises x, so it ends once x has reached or passed target.
            if (_levelInfo.localPosition.x >= target.x)
            {
                isLeft = false;
                t = 0;
            }
        }
        //按right
        if (isRight)
        {

            tTimer += Time.deltaTime * 5f / 3;
            t = tTimer;
            Vector3 tmpTarget = new Vector3(target.x, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, tmpTarget.x, t), _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            // A right slide lowers x, so the comparison is reversed.
            if (_levelInfo.localPosition.x <= target.x)
            {
                isRight = false;
                t = 0;
            }
        }
    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name. Both arrow cases share tTimer and
    /// target, resetting the timer and setting target to the current position shifted by one
    /// 400-unit card.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "leftBtn":
                if (!isLeft)
                {
                    tTimer = 0;
                    isLeft = true;
                    target = new Vector3(_levelInfo.localPosition.x +400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
                }
                break;
            case "rightBtn":
                if (!isRight)
                {
                    tTimer = 0;
                    isRight = true;
                    target = new Vector3(_levelInfo.localPosition.x - 400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
                }
                break;
			// rule
			case "ruleBtn":
				UIControl._instance.ShowTips(TipsId.RuleTip);
				break;
			// score describe
            case "scoreBtn":
                UIControl._instance.ShowTips(TipsId.ScoreTip);
                break;
            case "WatchStartBtn":
                SDKTool._instan.UMStatistics(169, "球球休闲对战广告开始游戏次数");
                SDKTool._instan.TrackStatistics("event_10");
                SDKTool._instan.UMStatistics(62,"竞技模式点击广告开始游戏");
                // The match dialog opens only inside the ad callback, after the ad counters are
                // raised and MergeDlg refreshes its counts.
                SDKTool._instan.ShowAd(AdType.Video.ToString(),"1",(() =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();//刷新心愿界面红点
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    Debug.Log("看视频开始匹配...");
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }));
                break;
            case "startRankBtn":
                SDKTool._instan.UMStatistics(168, "球球休闲对战金币开始游戏次数");
                // With fewer coins than the fee, a tip is shown and nothing is charged.
                if (UserData._instance.CoinNum < 200d * AppData.Instance.getSpeed / 2d)
                {
                    Debug.LogError("金币不足，无法开始比赛...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    return;
                }
                else

                {
                    UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                    // Copies the balance into AppData after the fee is deducted.
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }
                break;
            //点击返回按钮
            case "returnBtn":
                // Returns to the main dialog and rebuilds the road in order: destroy all road
                // objects, reinitialise UIControl, create the start, checkpoint and end, then call
                // RandomType.
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();

                UserData._instance.RandomType();
                break;

        }
    }
}
