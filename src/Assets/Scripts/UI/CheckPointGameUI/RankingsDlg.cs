using DG.Tweening;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class RankingsDlg : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach the dialog
    /// without holding a reference.
    /// </summary>
    public static RankingsDlg _instance;
    [Header("滑轮的位置")]
    public Scrollbar scrollbar;
    [Header("处于当前解锁最大关卡时右边箭头隐藏")]
    public GameObject rightHide;
    [Header("旋转展示的球")]
    public Transform myBall;

    [Header("当前关卡玩家时间纪录")]
    public Text myCurrentScore;
    [Header("玩家当前段位显示")]
    public Image myCurrentLevelImage;
    [Header("玩家当前段位")]
    public Text myCurrentLevelT;
    [Header("玩家当前星星数量显示")]
    public List<GameObject> myCurrentStarsList;

    [Header("当前关卡玩家自己排行")]
    public Text myPointRankT;
    [Header("玩家头像")]
    public Image myPointTouxiang;
    [Header("玩家名字")]
    public Text myPointName;
    [Header("玩家分数纪录")]
    public Text myPointScore;

    [Header("对战模式玩家自己排行")]
    public Text myWarRankT;
    [Header("玩家头像")]
    public Image myWarTouxiang;
    [Header("玩家段位框")]
    public Image myRankKuang;
    [Header("玩家名字")]
    public Text myWarName;
    [Header("玩家段位显示")]
    public Image myWarLevelImage;
    [Header("玩家段位名字")]
    public Text myWarLevelT;
    [Header("玩家星星数量")]
    public Text myWarStarsNum;


    [Header("当前关卡显示")]
    public Text _currentPointT;

    [Header("关卡排行的数据信息挂载的父节点")]
    public Transform pointRankParent;
    [Header("关卡模式排行数据信息的预制")]
    public GameObject pointRankItem;
    /// <summary>
    /// Pool of row objects created so far for the level board. Rows are reused across refreshes,
    /// and rows beyond the current data are hidden rather than destroyed.
    /// </summary>
    [Header("保存关卡模式排行信息")]
    public List<GameObject> pointItemList;

    [Header("对战排行的数据信息挂载的父节点")]
    public Transform warRankParent;
    [Header("对战模式排行数据信息的预制")]
    public GameObject warRankItem;
    /// <summary>
    /// Pool of row objects for the battle board, reused the same way as pointItemList.
    /// </summary>
    [Header("保存对战模式排行信息")]
    public List<GameObject> warItemList;


    [Header("变换场景灯")]
    public Transform LightingTransf;

    [Header("关卡模式排行")]
    public GameObject pointRankObj;
    public GameObject pointRankView;
    [Header("对战模式排行")]
    public GameObject warRankObj;
    public GameObject warRankView;

    [Header("模式切换按钮的显示与隐藏")]
    public GameObject pointShow;
    public GameObject pointHide;
    public GameObject warShow;
    public GameObject warHide;

    [Header("关卡模式数据列表")]
    public List<RankData> _PointRankList = new List<RankData>();
    [Header("对战模式数据列表")]
    public List<RankData> _WarRankList = new List<RankData>();

    /// <summary>
    /// Level whose board is being shown. The arrow buttons keep it between 1 and 20.
    /// </summary>
    public int currentPointID;
    /// <summary>
    /// Highest unlocked level, read from GameData. It controls the right-arrow cover and whether a
    /// new currentPointID is saved.
    /// </summary>
    public int maxPointID;

    void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {

        // Each time the dialog opens, the saved level is re-read, so arrow moves that were not
        // saved are dropped.
        currentPointID = GameData._instance.GetInt("currentPointID", 0);

        // After a finished run the saved ID points past the cleared level. Stepping back one shows
        // the level just played.
        if (Player._instance.player.isFnish)
        {
            //通关后往前记录
            currentPointID--;
        }

        maxPointID = GameData._instance.GetInt("MaxPointID", 0);
        // At or beyond the highest unlocked level, the right-arrow overlay is turned off. Example:
        // currentPointID 5 and maxPointID 5 hide it, while 4 and 5 show it.
        if (currentPointID >= maxPointID)
        { rightHide.SetActive(false); }
        else
        {
            rightHide.SetActive(true);
        }


        // Fills the own-rank panels from cached values first. The server replies update them
        // later.
        RefreshMyInfo();

        // Type 0 requests the battle board, and type 1 requests the first level board. Both fetch
        // ranks starting at 0, with 20 entries each.
        GetloadRank(0, 20, 0);
        GetloadRank(0, 20, 1);
        // Tilts the scene light for this dialog. OnDisable puts it back.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50f, -30f, 0));


        // Opens on the level-board tab. This mirrors the pointRankBtn case.
        pointShow.SetActive(true);
        pointHide.SetActive(false);
        warShow.SetActive(false);
        warHide.SetActive(true);

        pointRankObj.SetActive(true);
        pointRankView.SetActive(true);
        warRankObj.SetActive(false);
        warRankView.SetActive(false);
    }



    void Start()
    {

    }

    private void OnDisable()
    {
        // Restores the light angle that OnEnable changed, so other screens are lit as before.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90f, 0, 0));

    }


    /// <summary>
    /// Reads only cached data: GameData keys and UserData.MyLevelInfo. It is called on enable, on
    /// each arrow press, and when a battle reply brings a new own rank.
    /// </summary>
    private void RefreshMyInfo()
    {
        //剑球模式
        int score = GameData._instance.GetInt("EndlessMaxScore", 0);
        // The stored index is one-based, because GetrankInfo adds 1 to the server's rank. A value
        // of 0 therefore means no rank was received.
        int rankIndex = GameData._instance.GetInt("EndlessIndex_", 0);
        // The stored index is mapped to coarse buckets. For example, 57 shows "57", 150 shows
        // "100~200", 350 shows "200~500", 0 shows "无", and 800 shows "500+".
        if (rankIndex == 0)
        {
            myPointRankT.text = "无";
        }

        else if (rankIndex < 100)
        {
            myPointRankT.text = rankIndex.ToString();
        }
        else if (rankIndex < 200)
        {
            myPointRankT.text = "100~200";
        }
        else if (rankIndex < 500)
        {
            myPointRankT.text = "200~500";
        }
        else
        {
            myPointRankT.text = "500+";
        }

        myPointName.text = GameData._instance.GetString("PlayerID", string.Empty);
        // TouxiangID indexes the avatar sprite list directly, so it must be within that list's
        // range.
        myPointTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];

        myPointScore.text = score.ToString() + "M";

        myCurrentScore.text = score.ToString() + "M";



        //对战模式
        int warRank = GameData._instance.GetInt("myrankIndex", 0);
        // A battle rank of 0, meaning not stored, is shown as "500+" rather than as a number.
        if (warRank == 0)
        {
            myWarRankT.text = "500+";
        }
        else
        {
            myWarRankT.text = warRank.ToString();
        }
        myWarName.text = GameData._instance.GetString("PlayerID", string.Empty);
        myWarTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        // The player's tier index selects the frame sprite, the tier sprite and the tier name from
        // UserData's parallel lists.
        myRankKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myWarLevelT.text = UserData._instance.MyLevelInfo.Name;
        myWarLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myWarStarsNum.text = UserData._instance.MyLevelInfo.StartNum.ToString();


        myCurrentLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myCurrentLevelT.text = UserData._instance.MyLevelInfo.Name;

        //星星数量
        for (int i = 0; i < myCurrentStarsList.Count; i++)
        {
            // Turns on the first StartNum stars and turns off the rest. For example, StartNum 2
            // with three star objects turns on indices 0 and 1 and turns off index 2.
            if (i <= UserData._instance.MyLevelInfo.StartNum - 1)
            {
                myCurrentStarsList[i].SetActive(true);
            }
            else
            {
                myCurrentStarsList[i].SetActive(false);
            }
        }



    }

    /// <summary>
    /// 关卡：创建排行列表
    /// </summary>
    private void CreatePointItem()
    {
        // Starts at the current pool size, so it only creates rows for data entries that have no
        // pooled row yet. When the pool is already large enough, it does nothing.
        for (int i = pointItemList.Count; i < _PointRankList.Count; i++)
        {
            GameObject itemTemp = Instantiate(pointRankItem);
            PointRankInfo pointInfo = itemTemp.GetComponent<PointRankInfo>();

            // Level-board rank indexes are stored zero-based. Adding 1 turns server index 0 into a
            // displayed "1".
            pointInfo.rankT.text = (_PointRankList[i].rankIndex + 1).ToString();
            pointInfo.rankName.text = _PointRankList[i].nickName;
            pointInfo.rankTouxiang.sprite = UserData._instance._touxiangSprites[_PointRankList[i].avatarID];
            pointInfo.rankScore.text = _PointRankList[i].score.ToString() + "M";
            // Sets the parent through Transform.parent, then resets the local position and scale
            // so the row sits under the layout parent at unit scale.
            itemTemp.transform.parent = pointRankParent;
            itemTemp.transform.localPosition = new Vector3(0, 0, 0);
            itemTemp.transform.localScale = new Vector3(1f, 1f, 1f);

            pointItemList.Add(itemTemp);
        }
    }

    /// <summary>
    /// 刷新关卡列表信息
    /// </summary>
    private void RefreshPointItem()
    {
        // Rewrites every pooled row that has data and hides the surplus ones. CreatePointItem is
        // then called for any entries past the pool size.
        for (int i = 0; i < pointItemList.Count; i++)
        {
            // Surplus rows are deactivated and skipped rather than destroyed, so a later, longer
            // list can reuse them.
            pointItemList[i].SetActive(i < _PointRankList.Count);
            if (i >= _PointRankList.Count)
                continue;
            PointRankInfo pointInfo = pointItemList[i].GetComponent<PointRankInfo>();

            pointInfo.rankT.text = (_PointRankList[i].rankIndex + 1).ToString();
            pointInfo.rankName.text = _PointRankList[i].nickName;
            pointInfo.rankTouxiang.sprite = UserData._instance._touxiangSprites[_PointRankList[i].avatarID];
            pointInfo.rankScore.text = _PointRankList[i].score.ToString() + "M";
        }
        CreatePointItem();
    }

    /// <summary>
    /// 对战：创建
    /// </summary>
    private void CreateWarItem()
    {

        // Same pool-extension rule as CreatePointItem: only indices from warItemList.Count upward
        // get new rows.
        for (int i = warItemList.Count; i < _WarRankList.Count; i++)
        {
            GameObject itemTemp = Instantiate(warRankItem);
            WarRankInfo warInfo = itemTemp.GetComponent<WarRankInfo>();

            // Battle rank indexes already had 1 added during parsing, so they are shown without
            // another adjustment.
            warInfo.rankT.text = (_WarRankList[i].rankIndex).ToString();
            warInfo.rankName.text = _WarRankList[i].nickName;
            warInfo.rankTouxiang.sprite = UserData._instance._touxiangSprites[_WarRankList[i].avatarID];
            warInfo.rankKuang.sprite = UserData._instance._LevelTouxiangSprites[_WarRankList[i].level];
            // The tier name and tier sprite come from _LevelInfoList at level + 1. The frame
            // sprite, by contrast, uses level directly. So the list must hold at least level + 2
            // entries.
            warInfo.levelName.text = UserData._instance._LevelInfoList[_WarRankList[i].level + 1].Name;
            warInfo.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[_WarRankList[i].level + 1].LevelIndex];
            warInfo.starsNum.text = _WarRankList[i].starsNum.ToString();
            //创建出来所有排行榜信息 可根据需求来控制显示数量
            itemTemp.transform.parent = warRankParent;
            itemTemp.transform.localPosition = new Vector3(0, 0, 0);
            itemTemp.transform.localScale = new Vector3(1f, 1f, 1f);

            warItemList.Add(itemTemp);


        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void RefreshWarItem()
    {
        // Same reuse pattern as RefreshPointItem: update the rows that have data, hide the rest,
        // then grow the pool.
        for (int i = 0; i < warItemList.Count; i++)
        {
            warItemList[i].SetActive(i < _WarRankList.Count);
            if (i >= _WarRankList.Count)
                continue;
            WarRankInfo warInfo = warItemList[i].GetComponent<WarRankInfo>();

            warInfo.rankT.text = (_WarRankList[i].rankIndex).ToString();
            warInfo.rankName.text = _WarRankList[i].nickName;
            warInfo.rankTouxiang.sprite = UserData._instance._touxiangSprites[_WarRankList[i].avatarID];
            warInfo.rankKuang.sprite = UserData._instance._LevelTouxiangSprites[_WarRankList[i].level];
            warInfo.levelName.text = UserData._instance._LevelInfoList[_WarRankList[i].level + 1].Name;
            warInfo.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[_WarRankList[i].level + 1].LevelIndex];
            warInfo.starsNum.text = _WarRankList[i].starsNum.ToString();
        }
        CreateWarItem();
    }

    void Update()
    {
        // Spins the display ball about the negative Y axis at 300 degrees per second, independent
        // of frame rate.
        myBall.Rotate((new Vector3(0, -1, 0)) * 300 * Time.deltaTime);


    }

    /// <summary>
    /// A single handler for all of the dialog's buttons, chosen by the GameObject name of the
    /// pressed button. The click sound plays before any case runs, including names that match no
    /// case.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);


        switch (btn.name)
        {
            case "ReturnBtn":
                UIControl._instance.ResetToggles();
                //打开主界面
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                break;
            case "pointRankBtn":
                pointShow.SetActive(true);
                pointHide.SetActive(false);
                warShow.SetActive(false);
                warHide.SetActive(true);

                pointRankObj.SetActive(true);
                pointRankView.SetActive(true);
                warRankObj.SetActive(false);
                warRankView.SetActive(false);

                break;
            case "warRankBtn":
                pointShow.SetActive(false);
                pointHide.SetActive(true);
                warShow.SetActive(true);
                warHide.SetActive(false);

                pointRankObj.SetActive(false);
                pointRankView.SetActive(false);
                warRankObj.SetActive(true);
                warRankView.SetActive(true);

                break;
            case "LastLvBtn":
                // Level 1 is the lower bound, so the left arrow does nothing there.
                if (currentPointID <= 1)
                {
                    return;
                }
                else
                {
                    currentPointID--;
                    // The right-arrow overlay rule from OnEnable is applied again after the level
                    // changes.
                    if (currentPointID >= maxPointID)
                    { rightHide.SetActive(false); }
                    else
                    {
                        rightHide.SetActive(true);
                    }
                    RefreshMyInfo();
                    _currentPointT.text = "第" + currentPointID + "关";
                    // Sends the level ID as the request type. The reply's type is then nonzero, so
                    // it is parsed as a level board.
                    GetloadRank(0, 20, currentPointID);
                    // The scrollbar and the saved level are only updated while this dialog is the
                    // one UIControl reports as current.
                    if (UIControl._instance.GetDlgId() == DlgId.rankingsDlg)
                    {
                        // Maps level 1 to 20 onto the scrollbar in steps of 0.05. For example,
                        // level 1 gives 0, level 5 gives 0.2 and level 20 gives 0.95.
                        scrollbar.value = (currentPointID - 1) * 0.05f;
                        if (currentPointID <= maxPointID)
                        {
                            GameData._instance.SetInt("currentPointID", currentPointID);
                        }
                    }
                }

                break;
            case "NextLvBtn":

                // Level 20 is the upper bound for the right arrow. It matches the 0.05 scrollbar
                // step.
                if (currentPointID >= 20)
                {
                    return;
                }
                else
                {
                    currentPointID++;
                    if (currentPointID >= maxPointID)
                    { rightHide.SetActive(false); }
                    else
                    {
                        rightHide.SetActive(true);
                    }
                    RefreshMyInfo();
                    _currentPointT.text = "第" + currentPointID + "关";
                    GetloadRank(0, 20, currentPointID);

                    if (UIControl._instance.GetDlgId() == DlgId.rankingsDlg)
                    {
                        scrollbar.value = (currentPointID - 1) * 0.05f;
                        if (currentPointID <= maxPointID)
                        {
                            // Only unlocked levels are saved, so browsing past maxPointID does not
                            // change the level that OnEnable will restore.
                            GameData._instance.SetInt("currentPointID", currentPointID);
                        }
                    }

                }


                break;

            case "MatchBtn":
                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_9");
                //开始对战模式，初始化UI
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                RoadControl._instance.DesObjAll();
                UIControl._instance.ShowDlg(DlgId.readyDlg);
                UIControl._instance.ShowAIPlayer();


                break;

            case "PointBtn":
                // The statistic ID is offset by the level. For example, level 3 sends ID 16.
                SDKTool._instan.UMStatistics(13 + currentPointID, "球球向前冲第" + currentPointID + "关开始次数");
                UIControl._instance.ResetToggles();
                SDKTool._instan.TrackStatistics("event_8");
                //开始关卡模式
                UIControl._instance.gameMode = GameMode.Checkpoint;
                // The old road is destroyed before UI init. The start, checkpoint and end pieces
                // are then built in that order.
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.isAll = true;

                UserData._instance.isTrySkin = false;

                // The trial-skin bookkeeping is reset on each level start, so lists from a
                // previous run do not carry over.
                UIControl._instance.noHaveID = new List<int>();
                UIControl._instance.noHaveWords = new List<int>();
                UIControl._instance.tryIndex = 0;

                for (int i = 0; i < UserData._instance.trySkinList.Count; i++)
                {
                    // A skin counts as unowned when its "Player" + id flag is false. Its ID and
                    // its position in trySkinList are recorded in parallel, so the same index
                    // selects both the skin and its text.
                    if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i], false) == false)
                    {
                        UIControl._instance.isAll = false; //没有用到的皮肤
                        UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]); //从中随机取皮肤id
                        UIControl._instance.noHaveWords.Add(i);//记录添加的皮肤的话的索引
                    }
                }
                //如果不都有之中随机给出一个渲染球
                int randomIndex = 0;
                // Only when at least one skin is unowned is there a chance to grant a trial.
                if (UIControl._instance.isAll == false)
                {
                    //生成3以下的随机数试用是真
                    int isTry = Random.Range(0, 10);
                    // Random.Range(0, 10) returns 0 to 9, so values 0, 1 and 2 give a 3 in 10
                    // chance of a trial.
                    if (isTry < 3)
                    {
                        UserData._instance.isTrySkin = true;
                        //试用一个皮肤
                        randomIndex = Random.Range(0, UIControl._instance.noHaveID.Count);//随机试用哪一个皮肤退出关卡恢复初始值
                        // The selected skin ID is saved for the run. randomIndex also chooses the
                        // promotional text below.
                        UserData._instance.tryId = UIControl._instance.noHaveID[randomIndex];
                        Debug.LogError(UIControl._instance.noHaveID[randomIndex] + "--------------试用皮肤");
                    }
                    else
                    {
                        UserData._instance.isTrySkin = false;
                    }
                }
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                // The text is shown whenever some skin is unowned, even without a trial. In that
                // case randomIndex stays 0 and the first unowned skin's text is used.
                if (UIControl._instance.noHaveWords.Count > 0)
                {
                    CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[randomIndex]];
                    Debug.LogError(UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[randomIndex]]);
                }
                // The run timer and its display are reset after the run dialog is shown, so each
                // level starts at "00:00".
                CheckpointRunDlg._instance.timer = 0f;
                CheckpointRunDlg._instance.seconds = 0;
                CheckpointRunDlg._instance.useTime = 0f;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();
                break;

            default:
                break;
        }
    }


    //排行榜
    public void GetloadRank(int rankStart, int rankCount, int type)
    {
        // Builds the request object with rpc 105 and the requested window. The type is 0 for the
        // battle board, or a level ID.
        WorldRankings _worldRanking = new WorldRankings();
        _worldRanking.rpc = 105;
        _worldRanking.rankStart = rankStart;
        _worldRanking.rankCount = rankCount;
        _worldRanking.type = type;
        // The request is wrapped as {"data": {...}} before being serialised with LitJson.
        Dictionary<string, WorldRankings> queryString = new Dictionary<string, WorldRankings>();
        queryString.Add("data", _worldRanking);
        string jsonStr = JsonMapper.ToJson(queryString);
        // The request runs as a coroutine on this component, and the reply arrives asynchronously
        // in GetrankInfo. Because of this, the two requests from OnEnable may return in either
        // order.
        StartCoroutine(Net._Instance.Send(jsonStr, GetrankInfo));
    }
    /// <summary>
    /// 排行榜信息
    /// </summary>
    /// <param name="str"></param>
    public void GetrankInfo(string str)
    {
        // The literal "error" from the network layer is treated as a failed request, and nothing
        // changes.
        if (str == "error")
            return;
        JsonData datas = JsonMapper.ToObject(str);
        JsonData type = datas["msgs"]["type"];
        JsonData myRank = datas["msgs"]["myRank"];
        JsonData rankLists = datas["msgs"]["rankLists"];
        // A type of 0 in the reply selects the battle board. Any other value is handled as a level
        // board.
        if (int.Parse(type.ToString()) == 0)
        {
            if (myRank != null)
            {
                // The server's zero-based rank is stored one-based. For example, 0 is stored as 1,
                // leaving 0 to mean no rank in RefreshMyInfo.
                GameData._instance.SetInt("myrankIndex", int.Parse(myRank.ToString()) + 1);
                RefreshMyInfo();
            }
            if (rankLists != null)
            {
                // An empty battle list returns early and keeps the previous _WarRankList and its
                // rows on screen.
                if (rankLists.Count == 0)
                {
                    return;
                }
                _WarRankList = new List<RankData>();
                for (int i = 0; i < rankLists.Count; i++)
                {
                    RankData rd = new RankData();
                    if (rankLists[i]["nickName"] != null)
                    { rd.nickName = rankLists[i]["nickName"].ToString(); }
                    else
                    {
                        rd.nickName = string.Empty;
                    }
                    // Avatar IDs at or above the sprite count fall back to 0, so they can still
                    // index _touxiangSprites.
                    if (rankLists[i]["avatarID"] != null && int.Parse(rankLists[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    { rd.avatarID = int.Parse(rankLists[i]["avatarID"].ToString()); }
                    else { rd.avatarID = 0; }

                    // Negative scores are replaced with 0.
                    if (rankLists[i]["score"] != null && float.Parse(rankLists[i]["score"].ToString()) >= 0)
                    { rd.score = float.Parse(rankLists[i]["score"].ToString()); }
                    else { rd.score = 0; }

                    if (rankLists[i]["level"] != null)
                    { rd.level = int.Parse(rankLists[i]["level"].ToString()); }
                    else { rd.level = 0; }

                    // Star counts of 4 or more fall back to 0, which keeps them in the 0 to 3
                    // range used by the rows.
                    if (rankLists[i]["starsNum"] != null && int.Parse(rankLists[i]["starsNum"].ToString()) < 4)
                    { rd.starsNum = int.Parse(rankLists[i]["starsNum"].ToString()); }
                    else { rd.starsNum = 0; }

                    // Battle rank indexes are stored one-based here. For example, server 9 becomes
                    // 10, and negative values become 0.
                    if (rankLists[i]["rankIndex"] != null && int.Parse(rankLists[i]["rankIndex"].ToString()) >= 0)
                    { rd.rankIndex = int.Parse(rankLists[i]["rankIndex"].ToString()) + 1; }
                    else { rd.rankIndex = 0; }

                    _WarRankList.Add(rd);
                }
                // With no rows under the parent yet, all rows are created. Otherwise the pool is
                // refreshed and grown.
                if (warRankParent.transform.childCount < 1)
                {
                    CreateWarItem();
                }
                else
                {
                    RefreshWarItem();
                }

            }
        }
        else
        {

            if (myRank != null)
            {
                // The level rank is stored one-based, then bucketed with the same thresholds as
                // RefreshMyInfo. Only the rank text is updated, not the rest of the panel.
                int index = int.Parse(myRank.ToString()) + 1;
                GameData._instance.SetInt("EndlessIndex_", index);
                int score = GameData._instance.GetInt("EndlessMaxScore", 0);
                int rankIndex = GameData._instance.GetInt("EndlessIndex_", 0);
                if (rankIndex == 0)
                {
                    myPointRankT.text = "无";
                }

                else if (rankIndex < 100)
                {
                    myPointRankT.text = rankIndex.ToString();
                }
                else if (rankIndex < 200)
                {
                    myPointRankT.text = "100~200";
                }
                else if (rankIndex < 500)
                {
                    myPointRankT.text = "200~500";
                }
                else
                {
                    myPointRankT.text = "500+";
                }


            }
            else
            {
                // A reply without myRank clears the rank display to "无". The stored EndlessIndex_
                // is left unchanged.
                myPointRankT.text = "无";
            }


            if (rankLists != null)
            {
                // An empty level list clears the data and refreshes, which hides every pooled row,
                // unlike the battle branch.
                if (rankLists.Count == 0)
                {
                    _PointRankList = new List<RankData>();
                    RefreshPointItem();
                    return;
                }
                _PointRankList = new List<RankData>();
                for (int i = 0; i < rankLists.Count; i++)
                {
                    RankData rd = new RankData();
                    if (rankLists[i]["nickName"] != null)
                    { rd.nickName = rankLists[i]["nickName"].ToString(); }
                    else
                    {
                        rd.nickName = string.Empty;
                    }
                    if (rankLists[i]["avatarID"] != null && int.Parse(rankLists[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    { rd.avatarID = int.Parse(rankLists[i]["avatarID"].ToString()); }
                    else { rd.avatarID = 0; }

                    if (rankLists[i]["score"] != null && float.Parse(rankLists[i]["score"].ToString()) >= 0)
                    { rd.score = float.Parse(rankLists[i]["score"].ToString()); }
                    else { rd.score = 0; }

                    // The level value is kept only if it is below _LevelInfoList.Count - 1, so
                    // level + 1 is still a valid index. Otherwise it falls back to 0.
                    if (rankLists[i]["level"] != null && int.Parse(rankLists[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count - 1)
                    { rd.level = int.Parse(rankLists[i]["level"].ToString()); }
                    else { rd.level = 0; }

                    if (rankLists[i]["starsNum"] != null && int.Parse(rankLists[i]["starsNum"].ToString()) < 4)
                    { rd.starsNum = int.Parse(rankLists[i]["starsNum"].ToString()); }
                    else { rd.starsNum = 0; }

                    // Level rank indexes stay zero-based here. The row adds 1 when it displays
                    // them.
                    if (rankLists[i]["rankIndex"] != null && int.Parse(rankLists[i]["rankIndex"].ToString()) >= 0)
                    { rd.rankIndex = int.Parse(rankLists[i]["rankIndex"].ToString()); }
                    else { rd.rankIndex = 0; }

                    _PointRankList.Add(rd);
                }
                // The same create-or-refresh choice as the battle branch, keyed on whether
                // pointRankParent has any children yet.
                if (pointRankParent.transform.childCount < 1)
                {
                    CreatePointItem();
                }
                else
                {
                    RefreshPointItem();
                }

            }
        }
    }




}
