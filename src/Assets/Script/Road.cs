/*
 * Builds, places and recycles track pieces for the endless, same-ball, word and jump game modes.
 * InitInfo branches on UIControl._instance.gameMode to lay the opening track, and desObj or
 * JumpCreateNext add one piece at a time later. Road pieces come from Pool_Comp singletons keyed
 * by prefab name. Item, ItemRoad5 and the checkpoint methods first point the shared m_compPool at
 * the chosen prefab, and only then is takeUnit called, so that order must hold. The running height
 * offset downNum, the road lists and the pool states of groundPool and themeWallPool move in step,
 * and desAll returns everything to its pools.
 */
using AndrewBox.Pool;
using UnityEngine;
using DG.Tweening;
using Debug = UnityEngine.Debug;
using System.Collections;
using System.Collections.Generic;
using AndrewBox.Comp;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Road : BaseBehavior
{
    /// <summary>
    /// Set in OnInitFirst; the last initialised Road wins.
    /// </summary>
    public static Road Instance;
    /// <summary>
    /// Endless spacing for jump pieces: a piece whose z minus 75 is an exact multiple of this gets
    /// a jump prefab, and the piece after it gets a reward prefab.
    /// </summary>
    [Header("无尽中间隔多少米后生产跳跃路段")]
    public int interval = 600;
    [Header("收集相同球的时候最开始的两段道路")]
    public GameObject startRoad;      // 起始的前两段的道路
    [Header("主题模式最开始的两段道路")]
    public GameObject thermeStartRoad;
    [Header("单词模式的起始路段")]
    public GameObject wordStartRoad;
    [Header("是否用测试路段")]
    public bool Test;

    // 测试用
    [SerializeField]
    [Tooltip("模板对象")]
    private GameObject roadPrefab;
    /// <summary>
    /// Resource names under Prefab/Road/RoadStart/, one picked at random per opening piece in
    /// StartCreateFive.
    /// </summary>
    [Header("无尽关卡起始路段前面300米的预制")]
    private List<string> StartroadPrefabList2 = new List<string>() {
        "RoadStart02",
        "RoadStart03",
        "RoadStart04",
        "RoadStart05",
        "RoadStart06",
        "RoadStart07",
        "RoadStart08",
        "RoadStart09",
        "RoadStart10",
        "RoadStart11",
    };
    /// <summary>
    /// Default pool of endless prefab names under Prefab/Road/, used by Item when no jump or reward
    /// piece is due.
    /// </summary>
    [Header("无尽的普通道路")]
    private List<string> ordinaryRoadList2 = new List<string>() {
        "RoadPerfad3",    //收集
        "RoadPerfad29",   //收集
        "RoadPerfad32",   //收集
        "RoadPerfad34",   //收集
        "RoadPerfad35",   //收集
        "RoadPerfad36",   //收集
        "RoadPerfad101",   //收集
        "RoadPerfad102",   //收集
        "RoadPerfad103",   //收集
        "RoadPerfad104",   //收集
        "RoadPerfad105",   //收集
        "RoadPerfad106",   //收集
        "RoadPerfad107",   //收集
        "RoadPerfad201",   //收集
        "RoadPerfad202",   //收集
        "RoadPerfad203",   //收集
        "RoadPerfad204",   //收集
        "RoadPerfad301",   //收集
        "RoadPerfad302",   //收集
        "RoadPerfad303",   //收集
        "RoadPerfad304",   //收集
        "RoadPerfad305",   //收集
        "RoadPerfad306",   //收集
        "RoadPerfad307",   //收集
        "RoadPerfad308",   //收集
        "RoadPerfad309",   //收集
        "RoadPerfad310",   //收集
        "RoadPerfad311",   //收集
        "RoadPerfad312",   //收集
        "RoadPerfad313",   //收集
        "RoadPerfad314",   //收集

    };
    /// <summary>
    /// Picked by Item when a piece lands on the interval; the choice also sets jiangliBool.
    /// </summary>
    [Header("无尽的跳跃路段")]
    private List<string> jumpRoadList2 = new List<string>() {
        "RoadJump0",
        "RoadJumpDown0",
        "RoadJumpDown1",
        "RoadJumpUp0",
        "RoadJumpUp1",
    };
    /// <summary>
    /// Picked for the piece right after a jump piece, then jiangliBool is cleared.
    /// </summary>
    [Header("无尽的奖励路段")]
    private List<string> rewardRoadList2 = new List<string>() {
        "RoadPerfad03",
        "RoadPerfad04",
    };
    /// <summary>
    /// The five opening endless pieces; they are never recycled by desObj, only by desAll.
    /// </summary>
    public List<GameObject> road5List;
    public List<GameObject> roadList;

    /// <summary>
    /// Counts desObj calls; the first call after desAll removes nothing.
    /// </summary>
    public int num = 0;
    /// <summary>
    /// The pool currently selected; each selection method overwrites it and the next takeUnit draws
    /// from it, so a selection must come right before each take.
    /// </summary>
    [Tooltip("组件对象池")]
    private AndrewBox.Pool.Pool_Comp m_compPool;
    private string part = string.Empty;
    string _name = string.Empty;

    [Header("跳跃特效")]
    public GameObject Tiao;
    [Header("跳跃特效列表")]
    public List<GameObject> JumpEffectList;
    [Header("历史最高纪录在道路上显示")]
    public MaxScore maxScore; //历史最高纪录
    [Header("教学路段")]
    public List<GameObject> TeachingRoad;
    /// <summary>
    /// Running sum of every placed piece's decline. A piece sits at y = -0.4 + downNum taken before
    /// its own decline is added, so a slope moves only the pieces after it; e.g. decline -2 leaves
    /// that piece at -0.4 and the next at -2.4.
    /// </summary>
    [Header("道路下降的高度")]
    public float downNum = 0f;   //道路下降的高度
    [Header("道路往前为移动手米")]
    public float deviation = 0f;    //道路往前为移动手米

    public GroundPool groundPool;   //地面
    public ThemeWallPool themeWallPool; //主题墙
    string Path1 = "Prefab/CheckpointRoad/";
    /// <summary>
    /// Next index into the checkpoint name list; it wraps to 0 at the list length, so the
    /// configured pieces repeat in a cycle.
    /// </summary>
    private int alreadyRoadId = 0; //已经添加了几个道路面板id

    /// <summary>
    /// Number of jump boards made so far; it also becomes each board's GameObject name.
    /// </summary>
    int nameId = 0;
    /// <summary>
    /// Chance per thousand that a new board shows jindan; it is reset to 32 on a hit and doubled on
    /// a miss, capped at 1000.
    /// </summary>
    int randNum = 85;

    [Header("JumpBallInfo节点")]
    public JumpBallInfo jumpBallInfo;
    [Header("跳跃模式生成的点的列表")]
    public List<Transform> jumpPointList;
    [Header("跳跃模式中的跳板")]
    public GameObject jumpObj;
    /// <summary>
    /// Set when Item picks a jump prefab so the following endless piece comes from rewardRoadList2.
    /// </summary>
    private bool jiangliBool;

    //关卡
    [Header("关卡")]
    private int _checkpointId;

    //一个板子的属性
    [Header("每个跳板之间的距离")]
    private int _jumpObjDis = 9;
    /// <summary>
    /// Per-board rolls in JumpCreateNext; the first holds the configured threshold, the second the
    /// 0–99 roll.
    /// </summary>
    private int _jumpObjSizeRandom1;
    private int _jumpObjSizeRandom2;
    [Header("显示的板子的类型near近的，far远的")]
    private string jumpObjType = "near";
    /// <summary>
    /// Same threshold-and-roll pair, deciding between near and far spacing.
    /// </summary>
    private int jumpDisRandom1;
    private int jumpDisRandom2;

    [Header("匹配道路的路段列表")]
    public List<GameObject> matchingRoadList;
    [Header("匹配模式中的跳板")]
    public GameObject matchingJumpObj;

    protected override void OnInitFirst()
    {
        // Exposes this component before any other code asks for Road.Instance.
        Instance = this;
        // Selects an initial pool; with Test on and roadPrefab set, this is the test prefab's
        // pool.
        Item(false);
    }

    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {
    }
    private void OnEnable()
    {
    }

    #region 创建对象
    // 开始创建无尽模式
    public void InitInfo()
    {
        // Starts a fresh list on every run; pieces from an earlier run must already be returned by
        // desAll.
        roadList = new List<GameObject>();
        // Without user data no track is built, and roadList stays empty.
        if (UserData._instance == null)
            return;
        // Endless mode needs both the five opening pieces and the six normal ones; other modes
        // build their own opening through the checkpoint or jump code.
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            jiangliBool = false;
            StartCreateFive();
            StartCreate();
        }
        else if (UIControl._instance.gameMode == GameMode.SameBallGame || UIControl._instance.gameMode == GameMode.WordGame)
        {
            CheckpointStartRoad();
        }
        else if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            StartJumpCreate();
        }
    }


    //最开始的五段道路
    public void StartCreateFive()
    {
        // Lays five opening pieces. With deviation 0 they sit at z 100, 150, 200, 250 and 300, 50
        // apart.
        for (int i = 1; i <= 5; i++)
        {
            ItemRoad5(i);
            float z = 100 + (i - 1) * 50 + deviation;
            // ItemRoad5 has just switched m_compPool to the random start prefab, so this takes one
            // unit of that prefab.
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            road5List.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f, z);
            // Opening pieces always get the zhengChang ground and wall with the last flag true,
            // whatever their decline.
            groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", true);
            themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", true);
        }

    }

    public void StartCreate()
    {
        // Six normal pieces at z 375, 475 … 875 with deviation 0, continuing 75 past the last
        // opening piece.
        for (int i = 1; i <= 6; i++)
        {
            float z = 375 + (i - 1) * 100 + deviation;
            // Item reads the last entry of roadList before this piece is added, so its z test
            // matches the z used here. For i = 4 the previous z 575 gives 675, and 675 − 75 = 600
            // is a multiple of 600, so a jump prefab is chosen; i = 5 then gets a reward prefab.
            Item(true);
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, z);
            // A sloped piece shifts downNum for everything placed after it and gets its own down
            // or up ground and wall.
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
            }

            // Same offset as in Item; with interval 600 the piece at z 675 tests 600 and takes the
            // ping branch below.
            z -= 75f;
            if (z % interval == 0 && i != 0)  //在这个距离的间隔出生成一个跳跃
            {
                // On the interval, ping ground and wall are made only when a theme is set and the
                // piece is flat; otherwise none is made here.
                if (UserData._instance.themeId != 0 && roadPerfad.GetComponent<RoadPerfad>().decline == 0)
                {
                    groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                    themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                }
            }
            else
            {
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
            }
            // Coins are created only after the piece has its final position.
            roadPerfad.GetComponent<RoadPerfad>().CreateCoin();
        }
    }

    //创建下一个路段
    public void Create()
    {
        // Selects the prefab pool first; in checkpoint modes Item leaves m_compPool as it is and
        // CheckpointCreateNext selects its own.
        Item(false);
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            // Each new endless piece goes 100 plus deviation beyond the last piece in roadList; an
            // empty roadList fails here, so StartCreate must run first.
            float z = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, z);
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                Debug.Log("下落..");
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);

            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                Debug.Log("上升..");
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);

            }
            // Uses the same z − 75 rule as Item, so a piece built from the jump list is the one
            // that falls into the ping branch.
            z -= 75f;
            if (z % interval == 0)  //在这个距离的间隔出生成一个跳跃
            {
                if (UserData._instance.themeId != 0 && roadPerfad.GetComponent<RoadPerfad>().decline == 0)
                {
                    Debug.Log("平..");
                    groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                    themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);

                }
            }
            else
            {
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
            }
            roadPerfad.GetComponent<RoadPerfad>().CreateCoin();
        }
        else if (UIControl._instance.gameMode == GameMode.SameBallGame || UIControl._instance.gameMode == GameMode.WordGame)
        {
            CheckpointCreateNext();
        }

    }


    public void desObj()
    {
        num++;
        // Skips the first call after desAll. After that, each call recycles the oldest road piece
        // and the oldest ground and wall entries, then adds one piece, so the counts stay the
        // same.
        if (roadList.Count != 0 && num > 1)
        {
            roadList[0].GetComponent<RoadPerfad>().restore();
            roadList.Remove(roadList[0]);

            // Ground and wall items are removed from the front in the same order they were added,
            // matching the road piece removed above.
            if (groundPool.groundItemList.Count != 0)
            {
                groundPool.groundItemList[0].restore();
                groundPool.groundItemList.Remove(groundPool.groundItemList[0]);
            }
            if (themeWallPool.wallsItemList.Count != 0)
            {
                themeWallPool.wallsItemList[0].restore();
                themeWallPool.wallsItemList.Remove(themeWallPool.wallsItemList[0]);
            }

            // In jump mode this does nothing, since Create handles only the endless and checkpoint
            // modes.
            Create();
        }
    }
    public void desAll()
    {
        // Jump-mode jindan odds restart at 32 per thousand, not the field's starting 85.
        randNum = 32;
        num = 0;
        // roadList itself is not cleared here; InitInfo replaces it on the next run.
        for (int i = 0; i < roadList.Count; i++)
        {
            roadList[i].GetComponent<RoadPerfad>().restore();
        }

        for (int j = 0; j < JumpEffectList.Count; j++)
        {
        }

        // Opening pieces are returned here because desObj never touches road5List.
        for (int k = 0; k < road5List.Count; k++)
        {
            road5List[k].GetComponent<RoadPerfad>().restore();
        }

        // Only entries that still carry a JumpObj are restored.
        for (int l = 0; l < jumpPointList.Count; l++)
        {
            if (jumpPointList[l].GetComponent<JumpObj>() != null)
                jumpPointList[l].GetComponent<JumpObj>().restore();
        }

        if (OtherPool._instance != null)
            OtherPool._instance.desAll();

        if (WordAnimPool._instance != null)
            WordAnimPool._instance.DesAll();

        if (ThemeWallPool._instance != null)
            ThemeWallPool._instance.desAll();

        if (GroundPool._instance != null)
            GroundPool._instance.desAll();

        // New empty lists, so later runs start from no opening pieces and no boards.
        road5List = new List<GameObject>();
        jumpPointList = new List<Transform>();
    }

    public void ItemRoad5(int i)
    {
        int index = 0;
        // The argument i is not used; every opening piece is an independent random pick.
        index = Random.Range(0, StartroadPrefabList2.Count);

        part = "Prefab/Road/RoadStart/" + StartroadPrefabList2[index];
        Object obj = Resources.Load(part);
        _name = StartroadPrefabList2[index];
        // Each prefab name maps to its own pooled singleton, and the loaded prefab is set as that
        // pool's template before any take.
        m_compPool = Singletons.Get<Pool_Comp>(_name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);
    }

    public void Item(bool startBool)
    {
        // Test mode bypasses every mode and random choice and always takes from the Pool_comps
        // pool using roadPrefab.
        if (Test && roadPrefab != null)
        {
            m_compPool = Singletons.Get<Pool_Comp>("Pool_comps");
            m_compPool.getList<RoadPerfad>().setTemplate(roadPrefab);
            return;
        }

        // Outside endless mode nothing below runs, so m_compPool keeps its previous selection.
        if (UserData._instance == null)
            return;
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            List<string> loadList_2 = ordinaryRoadList2;
            int index = 0;
            float z = 0;
            // z stays 0 when roadList is empty, which skips the jump and reward logic so the first
            // normal piece is always ordinary.
            if (roadList.Count >= 1)
            {
                z = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
            }
            if (z != 0)
            {
                // The reward pick is checked before the interval test, so if both apply the jump
                // list wins and jiangliBool is set again.
                if (jiangliBool)
                {
                    loadList_2 = rewardRoadList2;
                    jiangliBool = false;
                }

                z -= 75f;
                // Same z − 75 interval rule as Create and StartCreate, using the z the next piece
                // will get.
                if (z % interval == 0)  //在这个距离的间隔出生成一个跳跃
                {
                    loadList_2 = jumpRoadList2;
                    jiangliBool = true;
                }
            }
            // Random.Range with int bounds excludes the upper bound, so every list index can be
            // chosen.
            index = Random.Range(0, loadList_2.Count);
            part = "Prefab/Road/" + loadList_2[index];
            Object obj = Resources.Load(part);
            _name = loadList_2[index];
            m_compPool = Singletons.Get<Pool_Comp>(_name);
            m_compPool.getList<RoadPerfad>().setTemplate(obj);
        }
    }

    public void JumpEffect()
    {
    }

    /// <summary>
    /// 显示最高纪录
    /// </summary>
    public void ShowMaxScore()
    {
    }

    #endregion

    #region 加载资源
    /// <summary>
    /// After a two-second wait, loads 3 × 12 × 10 = 360 Resources paths such as
    /// Prefab/CheckpointRoad/Type0/3/3_7. The results are not kept, and the loop variable num is
    /// local, so the num field is left unchanged.
    /// </summary>
    IEnumerator loadAsset()
    {
        // 等待游戏加载完
        yield return new WaitForSeconds(2);

        string Path2 = string.Empty;
        string Path3 = string.Empty;
        string Path4 = string.Empty;

        // 主题
        for (int theme = 0; theme < 3; theme++)
        {
            if (theme == 0)
            {
                Path4 = Path1 + "Type0/"; // 收集相同
            }
            if (theme == 1)
            {
                Path4 = Path1 + "Type1/"; // 字母合成
            }
            if (theme == 2)
            {
                Path4 = Path1 + "Type2/";
            }

            // 主题第几个
            for (int id = 0; id < 12; id++)
            {
                Path2 = Path4 + id + "/" + id + "_";
                // 道路数量
                for (int num = 0; num < 10; num++)
                {
                    Path3 = Path2 + num;

                    GameObject obj = Resources.Load(Path3, typeof(GameObject)) as GameObject;
                }
            }
        }
    }

    /// <summary>
    /// 收集相同关卡模式横版起始道路
    /// </summary>
    public void CheckpointStartRoad()
    {
        // Lays every configured checkpoint piece at once; the list must hold at least one name, or
        // the later CheckpointCreateNext calls index an empty list.
        string Path2 = "Prefab/CheckpointRoad/";
        // The counter goes up once per piece and wraps at the list length; with 3 names it runs 1,
        // 2, 0, so it finishes at 0 and the repeats start from the first name.
        alreadyRoadId = 0;
        List<string> checkPointRoadList = new List<string>();
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            CollectRoadNameConfig configs = ConfigList._instance.CollectRoadNameConfig;
            checkPointRoadList = configs.GetInfo(UserData._instance.sameBallCheckPointId).collectRoad;
            Path2 = "Prefab/CheckpointRoad/CollectRoad/";
        }
        else if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            int checkpointId = UserData._instance.wordGameCheckPointId;
            LettersRoadNameConfig configs2 = ConfigList._instance.LettersRoadNameConfig;
            checkPointRoadList = configs2.GetInfo(checkpointId).lettersRoad;
            Path2 = "Prefab/CheckpointRoad/LettersRoad/";
        }

        // Pieces follow config order at z = 225 + (number − 1) × 100, i.e. 125, 225, 325 … with
        // deviation 0.
        for (int number = 0; number < checkPointRoadList.Count; number++)
        {
            string Path3 = Path2;
            alreadyRoadId++;
            if (alreadyRoadId >= checkPointRoadList.Count)
            {
                alreadyRoadId = 0;
            }
            int id = number;
            Path3 += checkPointRoadList[id];

            Object obj = Resources.Load(Path3);
            _name = checkPointRoadList[id];
            m_compPool = Singletons.Get<Pool_Comp>(_name);
            m_compPool.gameObject.SetActive(true);
            m_compPool.getList<RoadPerfad>().setTemplate(obj);

            float z = 0;
            z = 225 + (number - 1) * 100 + deviation;

            // The pool was made active and given its template just above, so this take produces
            // the named prefab.
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, z);
            // Only downNum follows slopes here; no ground or wall entries are made in checkpoint
            // modes.
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
            }
            // Checkpoint pieces call Info instead of CreateCoin.
            roadPerfad.GetComponent<RoadPerfad>().Info();
        }
    }

    /// <summary>
    /// 收集相同关卡模式下创建下一个路段
    /// </summary>
    public void CheckpointCreateNext()
    {
        // Reads the mode's config again on every call, so the list and path always match the
        // current checkpoint id.
        string Path2 = "Prefab/CheckpointRoad/";
        List<string> checkPointRoadList = new List<string>();
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            CollectRoadNameConfig configs = ConfigList._instance.CollectRoadNameConfig;
            checkPointRoadList = configs.GetInfo(UserData._instance.sameBallCheckPointId).collectRoad;
            Path2 = "Prefab/CheckpointRoad/CollectRoad/";
        }
        else if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            int checkpointId = UserData._instance.wordGameCheckPointId;
            LettersRoadNameConfig configs2 = ConfigList._instance.LettersRoadNameConfig;
            checkPointRoadList = configs2.GetInfo(checkpointId).lettersRoad;
            Path2 = "Prefab/CheckpointRoad/LettersRoad/";
        }
        // The wrap comes before indexing, so the index stays in range even if the list has shrunk
        // since the last call.
        if (alreadyRoadId >= checkPointRoadList.Count)
        {
            alreadyRoadId = 0;
        }

        // Takes the current index and then advances it, stepping through the names in order.
        int id = alreadyRoadId;
        Path2 = Path2 + checkPointRoadList[id];
        alreadyRoadId++;

        Object obj = Resources.Load(Path2);
        _name = checkPointRoadList[id];
        m_compPool = Singletons.Get<Pool_Comp>(_name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);

        RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
        // Places the piece 100 plus deviation past the last piece, the same spacing as endless
        // mode.
        float z = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
        roadList.Add(roadPerfad.gameObject);
        roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, z);
        if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
        {
            downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
        }
        if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
        {
            downNum = downNum + roadPerfad.GetComponent<RoadPerfad>().decline;
        }
        roadPerfad.GetComponent<RoadPerfad>().Info();
    }

    //跳跃模式开始生成板子
    public void StartJumpCreate()
    {
        // Restarts board numbering so the opening boards are named 1 to 9.
        nameId = 0;
        // Nine boards at z −9, −2, 5 … 47, 7 apart, each given a random x offset between −2.4 and
        // 2.4.
        for (int i = 1; i < 10; i++)
        {
            nameId++;
            m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj"); //生成的路的名字
            m_compPool.getList<JumpObj>().setTemplate(jumpObj);     //生成的路

            // Unlike JumpCreateNext, the opening spacing is fixed and ignores the checkpoint
            // config.
            float z = -9 + (i - 1) * 7;

            JumpObj jumpBall0 = m_compPool.takeUnit<JumpObj>();
            jumpPointList.Add(jumpBall0.gameObject.transform);
            jumpBall0.transform.localPosition = new Vector3(0, 0.2f, z);
            jumpBall0.name = (nameId).ToString();
            //板子的位置变化
            float randomX = Random.Range(-2.4f, 2.4f);
            // Only the inner tiaoBanObj is shifted sideways; the board itself stays at x 0.
            jumpBall0.GetComponent<JumpObj>().tiaoBanObj.transform.localPosition = new Vector3(randomX, 0, 0);
            jumpBall0.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);
            //是否生成金蛋
            if (Random.Range(0, 1000) < randNum)
            {
                // A hit resets the odds. A miss doubles them from 85 through 170, 340 and 680,
                // then caps at 1000, and Random.Range(0, 1000) then always hits.
                randNum = 32;
                jumpBall0.GetComponent<JumpObj>().jindan.SetActive(true);
            }
            else
            {
                randNum = randNum * 2;
                if (randNum >= 1000)
                    randNum = 1000;
                jumpBall0.GetComponent<JumpObj>().jindan.SetActive(false);
            }
        }

        // The first opening board is the initial target handed to jumpBallInfo.
        jumpBallInfo.endPoint = jumpPointList[0];
    }

    //跳跃模式下创建下一个板子
    public void JumpCreateNext()
    {
        // The counter moves on before the limit check, so it keeps rising even after boards stop
        // being made.
        nameId++;

        // With jumpNum 20, jumpBool is set while board 19 is made, and the call that would make
        // board 20 returns early.
        if (nameId == UserData._instance.jumpNum - 1)
        {
            UserData._instance.jumpBool = true;
        }

        if (nameId >= UserData._instance.jumpNum)
            return;

        {
            // Every size and spacing value below comes from the JumpConfig entry for the current
            // jump checkpoint.
            _checkpointId = UserData._instance.jumpCheckpointId;
            JumpConfig configs = ConfigList._instance.JumpConfig;
            _jumpObjSizeRandom1 = configs.GetInfo(_checkpointId).JumpObjSizeRandom; //板子大小概率
            _jumpObjSizeRandom2 = Random.Range(0, 100);
            float size = 1;
            // The roll is 0–99 and compared with <=, so a threshold of 30 resizes 31 boards in
            // 100; a threshold of 0 never resizes and leaves size at 1.
            if (_jumpObjSizeRandom2 <= _jumpObjSizeRandom1 && _jumpObjSizeRandom1 != 0)
            {
                size = Random.Range(configs.GetInfo(_checkpointId).JumpObjSize[0], configs.GetInfo(_checkpointId).JumpObjSize[1]);
            }

            //板子的位置变化
            _jumpObjDis = Random.Range(configs.GetInfo(_checkpointId).JumpObjDis[0], configs.GetInfo(_checkpointId).JumpObjDis[1]);
            // Reselects the shared board pool, because m_compPool may point at another pool by
            // now.
            m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj"); //生成的路的名字
            m_compPool.getList<JumpObj>().setTemplate(jumpObj);     //生成的路
            // Parents the pool's own object under this Road.
            m_compPool.transform.parent = transform;

            JumpObj jumpBall0 = m_compPool.takeUnit<JumpObj>();
            /*
             * 显示的距离偏远
             */
            jumpDisRandom1 = configs.GetInfo(_checkpointId).JumpDisRandom; //板子概率
            // Same <= rule as the size roll; a hit replaces the random spacing with the fixed
            // JumpDisFar.
            jumpDisRandom2 = UnityEngine.Random.Range(0, 100);
            if (jumpDisRandom2 <= jumpDisRandom1 && jumpDisRandom1 != 0)
            {
                jumpObjType = "far";
                _jumpObjDis = configs.GetInfo(_checkpointId).JumpDisFar;
            }
            else
            {
                jumpObjType = "near";
            }

            // The near or far type is shown on the previous board, the one the new spacing is
            // measured from.
            if (jumpPointList.Count != 0)
            {
                jumpPointList[jumpPointList.Count - 1].gameObject.GetComponent<JumpObj>().ShowJumpType(jumpObjType);
            }

            // Needs at least one board in jumpPointList, so StartJumpCreate must run first.
            float z = jumpPointList[jumpPointList.Count - 1].transform.position.z + _jumpObjDis;
            jumpPointList.Add(jumpBall0.gameObject.transform);
            jumpBall0.transform.localPosition = new Vector3(0, 0.2f, z);
            jumpBall0.name = (nameId).ToString();
            //板子大小变化
            jumpBall0.GetComponent<JumpObj>().Move(size);
            jumpBall0.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);
            //是否生成金蛋
            if (Random.Range(0, 1000) < randNum)
            {
                // Same jindan odds as the opening boards; randNum carries over from
                // StartJumpCreate, so a run of misses there raises the odds here.
                randNum = 32;
                jumpBall0.GetComponent<JumpObj>().jindan.SetActive(true);
            }
            else
            {
                // Doubling stops at 1000, so randNum cannot overflow however many misses occur.
                randNum = randNum * 2;
                if (randNum >= 1000)
                    randNum = 1000;
                jumpBall0.GetComponent<JumpObj>().jindan.SetActive(false);
            }
        }
    }
    #endregion
}
