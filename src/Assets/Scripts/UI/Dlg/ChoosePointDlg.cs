/*
 * Drives the level-selection screen for four game modes. Each time it is enabled, it reads the
 * saved highest unlocked level for the active mode and takes the mode's level count from config.
 * It then lays out pooled level buttons under the content node. The 50 buttons are instantiated
 * once into a hidden holder and moved back and forth on later enables instead of being recreated.
 * When a level has just been unlocked, the newest button plays a lock animation before it becomes
 * clickable. Separate entry methods start a checkpoint, jump, bowling or word run, each clearing
 * the road and preparing the player before the gameplay dialog is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePointDlg : MonoBehaviour
{
    /// <summary>
    /// Static handle to the instance that last ran Awake; it stays null until this object has
    /// awoken.
    /// </summary>
    public static ChoosePointDlg _intance;
    //隐藏金币及玩家信息
    [Header("隐藏金币及玩家信息")]
    public GameObject info;
    public GameObject coin;
    //当前模式显示
    [Header("当前模式显示")]
    public Text modeShow;
    //当前选择的关卡
    [Header("当前选择的关卡")]
    public int _currentPointID;
    //当前最大的解锁的关卡
    [Header("当前解锁的最大关卡")]
    public int _maxPointID;
    //可解锁的最大id
    [Header("当前模式可解锁的最大关卡")]
    public int _MaxID;
    //预先创建的所有选项组的父节点
    [Header("创建选项存放的父节点")]
    public Transform AllTrans;
    //预先创建的所有选项组
    [Header("预先创建的选项组")]
    public List<GameObject> pointList;
    //承接选项的父节点
    [Header("挂载的父节点")]
    public Transform content;
    //选项预制
    [Header("每一个选项的预制")]
    public GameObject PointInfo;
    //创建完成的选项
    [Header("保存每一个选项")]
    public List<GameObject> Infos;
    //已经解锁的选项
    [Header("保存已经解锁的选项")]
    public List<GameObject> points;
    //选项状态切换贴图
    [Header("不同选项的不同按钮贴图")]
    public List<Sprite> Sprites;

    //提示敬请期待
    [Header("提示敬请期待")]
    public GameObject pointTip;

    //比例显示
    [Header("关卡比例提示")]
    public Text pointShow;

    private void Awake()
    {
        _intance = this;
    }

    /// <summary>
    /// Runs every time the dialog is shown, so level data and button states are re-read from
    /// storage on each visit rather than kept from the last one.
    /// </summary>
    void OnEnable()
    {
        SDKTool._instan.HideAd(AdType.Banner.ToString(), "0");
        //隐藏金币
        coin.SetActive(false);
        //隐藏下面组件
        info.SetActive(false);

        //重置道路
        if (Road.Instance != null)
            Road.Instance.desAll();
        //重置金币领取数量
        UserData._instance.getCoinNumOnce = 0;
        //关闭提示界面
        pointTip.SetActive(false);

        // Each mode keeps its own pair of storage keys and its own level count. The checkpoint
        // mode has a fixed 21 levels, and the other three take their count from their config
        // lists. In every branch the stored current id is overwritten with the highest unlocked
        // id, so entering this screen re-selects the newest level.
        switch (UIControl._instance.gameMode)
        {
            case GameMode.Checkpoint:
                modeShow.text = "球球向前冲";
                _MaxID = 21;
                //获取存储数据
                _maxPointID = GameData._instance.GetInt("MaxPointID", 0);
                _currentPointID = GameData._instance.GetInt("currentPointID", 0);
                //存储数据
                GameData._instance.SetInt("currentPointID", _maxPointID);
                break;
            case GameMode.JumpGame:
                modeShow.text = "高空弹球";
                _MaxID = ConfigList._instance.JumpConfig._JumpInfo.Count;
                //获取存储数据
                _maxPointID = GameData._instance.GetInt("JumpMaxID", 0);
                _currentPointID = GameData._instance.GetInt("JumpCurrentID", 0);
                //存储数据
                GameData._instance.SetInt("JumpCurrentID", _maxPointID);
                break;
            case GameMode.SameBallGame:
                modeShow.text = "撞击保龄球";
                _MaxID = ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo.Count;
                //获取存储数据
                _maxPointID = GameData._instance.GetInt("SameBallMaxID", 0);
                _currentPointID = GameData._instance.GetInt("SameBallCurrentID", 0);
                //存储数据
                GameData._instance.SetInt("SameBallCurrentID", _maxPointID);
                break;
            case GameMode.WordGame:
                modeShow.text = "滑球记单词";
                _MaxID = ConfigList._instance.LettersRoadNameConfig._LettersRoadNameInfo.Count;
                //获取存储数据
                _maxPointID = GameData._instance.GetInt("WordGameMaxID", 0);
                _currentPointID = GameData._instance.GetInt("WordGameCurrentID", 0);
                //存储数据
                GameData._instance.SetInt("WordGameCurrentID", _maxPointID);
                break;
        }

        // Whatever current id was stored, selection starts at the highest unlocked level. The
        // label is 1-based: with _maxPointID 3 and _MaxID 21 it reads (4/21).
        _currentPointID = _maxPointID;
        pointShow.text = "("+(_currentPointID+1) +"/"+ _MaxID + ")";

        //初始化选项
        if (AllTrans.childCount > 0)
        {
            // A non-empty holder is taken to mean the pool was built on an earlier visit, so it is
            // only redistributed. On the first visit Create must run before Refresh, because
            // Refresh reads pointList by index.
            Refresh();
        }
        else
        {
            Create();
            Refresh();
        }

        //判断是否解锁新关卡
        if (UserData._instance.isJiesuo)
        {

            //获取当前选中的选项
            GameObject info = Infos[_maxPointID];
            //修改贴图（不能选择状态）
            info.GetComponent<PointInfo>().chooseImage.sprite = Sprites[0];
            //关闭选择功能
            info.GetComponent<PointInfo>().GetComponent<Button>().enabled = false;
            //显示锁
            info.GetComponent<PointInfo>().pointIDT.gameObject.SetActive(false);
            // The newest level's button sits in Infos at index _maxPointID because Refresh has
            // just rebuilt that list. The lock is shown and animated on it, with its button
            // disabled and its label hidden until the animation ends.
            info.GetComponent<PointInfo>().suo.gameObject.SetActive(true);
            info.GetComponent<PointInfo>().suo.Play("JiesuoPointAnima");

            //显示解锁界面
            info.GetComponent<PointInfo>().JiesuoShow.SetActive(true);
            AudioManager._instance.PlayAudioEffect("jiesuo", false);

            //判断动画是否执行结束
            StartCoroutine(UserData._instance.AnimListener(info.GetComponent<PointInfo>().suo, "JiesuoPointAnima", () =>
             {
                 // The flag is cleared only in the completion callback, and the callback reverses
                 // each change made before the animation. If the dialog is deactivated first, the
                 // coroutine stops with the flag still set, so the animation plays again on the
                 // next visit.
                 UserData._instance.isJiesuo = false;

                 //修改贴图（可以选择状态）
                 info.GetComponent<PointInfo>().chooseImage.sprite = Sprites[2];
                 //开启选择功能
                 info.GetComponent<PointInfo>().GetComponent<Button>().enabled = true;
                 //舍弃锁
                 info.GetComponent<PointInfo>().pointIDT.gameObject.SetActive(true);
                 info.GetComponent<PointInfo>().suo.gameObject.SetActive(false);
                 //关闭解锁界面
                 info.GetComponent<PointInfo>().JiesuoShow.SetActive(false);

             }));
        }

    }

    //刷新方法
    private void Refresh()
    {
        //重置
        foreach (GameObject temp in pointList)
        {
            // Every pooled button is first returned to the hidden holder and disabled, so buttons
            // used for a longer list on an earlier visit do not stay visible. Setting
            // transform.parent keeps the world transform, which is why local scale and position
            // are reset after each move.
            temp.transform.parent = AllTrans;
            temp.transform.localScale = new Vector3(1, 1, 1);
            temp.transform.localPosition = Vector3.zero;
            //选项隐藏
            temp.SetActive(false);
        }
        //刷新列表
        Infos = new List<GameObject>();

        // At least 18 buttons are laid out. A mode with more levels than that gets one button per
        // level, for example 21 for the checkpoint mode.
        int MaxShowID = 18;
        //抉择
        if (MaxShowID >= _MaxID)
        {
            for (int i = 0; i < MaxShowID; i++)
            {
                GameObject info = pointList[i];

                //选项显示
                info.SetActive(true);
                info.transform.parent = content.transform;
                info.transform.localScale = new Vector3(1, 1, 1);
                info.transform.localPosition = Vector3.zero;
                //设置id
                info.GetComponent<PointInfo>().pointID = i;

                // pointID is assigned before Info() is called. The position in Infos and pointID
                // stay equal, which the unlock code in OnEnable relies on when it indexes Infos by
                // _maxPointID.
                info.GetComponent<PointInfo>().Info();

                //保存每一个选项
                Infos.Add(info);
            }
        }
        else
        {
            for (int i = 0; i < _MaxID; i++)
            {
                GameObject info = pointList[i];

                //选项显示
                info.SetActive(true);
                info.transform.parent = content.transform;
                info.transform.localScale = new Vector3(1, 1, 1);
                info.transform.localPosition = Vector3.zero;
                //设置id
                info.GetComponent<PointInfo>().pointID = i;

                info.GetComponent<PointInfo>().Info();

                //保存每一个选项
                Infos.Add(info);
            }
        }


    }

    //创建方法
    private void Create()
    {
        // Builds the fixed pool of 50 button instances under the hidden holder. Refresh only
        // reuses these, taking them from the front of pointList.
        pointList = new List<GameObject>();
        for (int i = 0; i < 50; i++)
        {
            //创建对象
            GameObject temp = Instantiate(PointInfo);
            //设置父节点
            temp.transform.parent = AllTrans;
            temp.transform.localScale = new Vector3(1, 1, 1);
            temp.transform.localPosition = Vector3.zero;

            //加入缓存列表
            pointList.Add(temp);
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 进入球球向前冲
    /// </summary>
    public void GoInCheckpoint()
    {
        // Clears any existing road and rebuilds it as start, checkpoint section and end, in that
        // order, before the run dialog is shown.
        GameInfo._instance.ShowGameTypeInfn();
        RoadControl._instance.DesObjAll();
        UIControl._instance.Init();
        RoadControl._instance.CreateStart();
        RoadControl._instance.CreateCheckpoint();
        RoadControl._instance.CreateEnd();
        AudioManager._instance.PlayAudioEffect("Btn", false);

        //试用皮肤
        UIControl._instance.isAll = true;
        // Try-skin bookkeeping is rebuilt from scratch each run. noHaveID collects ids from
        // trySkinList whose stored bool Player+id is false, and noHaveWords records each one's
        // position in trySkinList for the text lookup. With trySkinList [3, 7, 9] and only 7
        // owned, noHaveID is [3, 9] and noHaveWords is [0, 2]; isAll stays true only if every
        // listed skin is owned.
        UserData._instance.isTrySkin = false;
        UIControl._instance.noHaveID = new List<int>();
        UIControl._instance.noHaveWords = new List<int>();
        UIControl._instance.tryIndex = 0;
        for (int i = 0; i < UserData._instance.trySkinList.Count; i++)
        {
            if (GameData._instance.GetBool("Player" + UserData._instance.trySkinList[i], false) == false)
            {
                UIControl._instance.isAll = false;
                UIControl._instance.noHaveID.Add(UserData._instance.trySkinList[i]);
                UIControl._instance.noHaveWords.Add(i);
            }
        }

        // randomTryID stays 0 unless a try skin is picked, so the words label then shows the text
        // for the first unowned skin.
        int randomTryID = 0;
        //尝试皮肤，都已解锁除外
        if (UIControl._instance.isAll==false && UnityEngine.Random.Range(0, 10) < 0)
        {
            UserData._instance.isTrySkin = true;
            randomTryID = UnityEngine.Random.Range(0, UIControl._instance.noHaveID.Count);
            UserData._instance.tryId = UIControl._instance.noHaveID[randomTryID];
        }
        else
        {
            UserData._instance.isTrySkin = false;
        }

        UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
        // The words label is set only when some skin is unowned, since noHaveWords is empty
        // otherwise and indexing it would throw.
        if (UIControl._instance.noHaveID.Count > 0)
        {
            CheckpointRunDlg._instance.skinWordsT.text = UserData._instance.trySkinWordsList[UIControl._instance.noHaveWords[randomTryID]];

        }
        //暂停计时
        CheckpointRunDlg._instance.timer = 0;
        //设置90位秒数为0
        CheckpointRunDlg._instance.seconds = 0;
        //设置useTime从0开始
        CheckpointRunDlg._instance.useTime = 0;
        //时间显示为00：00
        CheckpointRunDlg._instance.gameTime.text = "00:00";
        //隐藏ai信息
        UIControl._instance.HideAIPlayer();

        AudioManager._instance.RangeBg();
    }

    /// <summary>
    /// 进入高空跳
    /// </summary>
    public void GoInJumppoint()
    {
        // A jump run takes its target jump count from the config entry for jumpCheckpointId and
        // allows one revive. The selection dialog is switched off directly through dlgList, and
        // the road is cleared before the player is reset and the run dialog is shown.
        GameInfo._instance.ChangeBg();

        //获取数据
        JumpConfig _config = ConfigList._instance.JumpConfig;
        //设置目标跳数
        UserData._instance.jumpNum = _config.GetInfo(UserData._instance.jumpCheckpointId).JumpNum;

        //设置选择状态
        UserData._instance.jumpBool = false;
        //设置使用复活次数
        UserData._instance.ReviveTime = 1;
        //游戏玩法左上角显示
        GameInfo._instance.ShowGameTypeInfn();

        //隐藏选择关卡界面
        UIControl._instance.dlgList[(int)DlgId.ChoosePointDlg].SetActive(false);

        //重置道路
        RoadControl._instance.DesObjAll();

        //初始化玩家状态
        UIControl._instance.playerControl.Revive(false);

        //生成游戏内容
        UIControl._instance.ShowDlg(DlgId.RunIngDlg2);
    }

    /// <summary>
    /// 进入撞击保龄球
    /// </summary>
    public void GoInSameBallpoint()
    {
        // Bowling runs take their starting speed and road list from the config entry for
        // sameBallCheckPointId.
        AudioManager._instance.SameBallBg();

        RoadControl._instance.DesObjAll();

        //左上角游戏玩法缩略图显示
        GameInfo._instance.ShowGameTypeInfn();

        //设置使用复活次数
        UserData._instance.ReviveTime = 1;

        //获取选择的关卡数据
        CollectRoadNameConfig _config = ConfigList._instance.CollectRoadNameConfig;
        //设置初始速度
        UserData._instance.checkpointSpeed = _config.GetInfo(UserData._instance.sameBallCheckPointId).Speed;
        //设置选择状态
        List<string> _collectHolder = new List<string>();
        _collectHolder = _config.GetInfo(UserData._instance.sameBallCheckPointId).collectRoad;
        // A level whose collectRoad list is empty stops here with only a log. The music change,
        // road clear, revive count and speed set above have already happened, and no dialog is
        // shown.
        if (_collectHolder.Count == 0)
        {
            Debug.Log("没有道路，弹敬请期待界面");
            return;
        }

        //当前玩家状态正确
        //部分需要返回
        PlayerControl._instance.Info();
        PlayerControl._instance.death = true;
        PlayerControl._instance.ShowJumpInfo(false);
        //生成加速准备界面
        UIControl._instance.ShowDlg(DlgId.RunIngDlg2);
        PlayerControl._instance.CheckpointRevive();
    }

    /// <summary>
    /// 进入滑球记单词
    /// </summary>
    public void GoInWordgamepoint()
    {
        // Mirrors the bowling entry, using wordGameCheckPointId and the letters road list. It also
        // fills the run dialog's words after that dialog has been shown.
        AudioManager._instance.RangeBg();

        RoadControl._instance.DesObjAll();

        //左上角游戏玩法缩略图显示
        GameInfo._instance.ShowGameTypeInfn();

        //设置使用复活次数
        UserData._instance.ReviveTime = 1;

        //获取选择的关卡数据
        LettersRoadNameConfig _config = ConfigList._instance.LettersRoadNameConfig;
        //设置关卡初始速度
        UserData._instance.checkpointSpeed = _config.GetInfo(UserData._instance.wordGameCheckPointId).Speed;
        //设置选择状态
        List<string> _collectHolder = new List<string>();
        _collectHolder = _config.GetInfo(UserData._instance.wordGameCheckPointId).lettersRoad;
        // Same empty-list exit as the bowling mode: the steps above remain in effect and no run
        // starts.
        if (_collectHolder.Count == 0)
        {
            Debug.Log("没有道路，弹敬请期待界面");
            return;
        }

        //部分需要返回
        PlayerControl._instance.Info();
        PlayerControl._instance.death = true;
        PlayerControl._instance.ShowJumpInfo(false);
        //生成加速准备界面
        UIControl._instance.ShowDlg(DlgId.RunIngDlg2);
        PlayerControl._instance.CheckpointRevive();
        //设置单词
        RunIngDlg2._instance.WordsInfo();
    }

    public void Close()
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Only dismisses the coming-soon tip; the level list is left as it is.
        pointTip.SetActive(false);
    }

    /// <summary>
    /// 返回选择玩法界面
    /// </summary>
    public void Return()
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Mode toggles are reset before switching back to the main dialog.
        UIControl._instance.ResetToggles();
        UIControl._instance.ShowDlg(DlgId.mainDlg);
    }

}
