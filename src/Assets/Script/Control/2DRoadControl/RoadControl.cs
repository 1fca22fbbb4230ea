/*
 * Builds and tears down the chain of pooled road segments for the checkpoint and battle modes.
 * Each build method takes a segment from a pool looked up by "Pool_" plus the prefab name. It
 * appends the segment to createRoadList and the segment's first child to roadEndPosfList, so both
 * lists stay index-aligned, and it moves each later segment onto the previous segment's end
 * marker. Children of each segment's second child are handed to the player and the two AI players
 * as revive points, and CreateEnd uses those points to place the 20/40/60/80 percent markers.
 * DesObjAll returns everything to the pools and empties the lists, while isTiaoban lets
 * CreateWarMode pick at most one jump-board segment until it is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using AndrewBox.Comp;
using AndrewBox.Pool;

/// <summary>
/// 跑道系统总控制
/// </summary>
public class RoadControl : BaseBehavior
{
    /// <summary>
    /// Assigned in OnInitFirst, so it is null until that step has run.
    /// </summary>
    public static RoadControl _instance;
    [Header("对战模式开始路段")]
    public GameObject roadtemStart_Warmode;
    [Header("关卡模式开始路段")]
    public GameObject roadtemStart_Checkpoint;
    [Header("新手教学路段预制")]
    public GameObject teachRoadtem;
    [Header("结束路段")]
    public GameObject roadtemEnd;
    [Header("难度1道路的预制")]
    public List<GameObject> CheckpointRoadtemList1;
    [Header("难度2道路的预制")]
    public List<GameObject> CheckpointRoadtemList2;
    [Header("难度3道路的预制")]
    public List<GameObject> CheckpointRoadtemList3;
    [Header("难度4道路的预制")]
    public List<GameObject> CheckpointRoadtemList4;
    [Header("对战道路的预制")]
    public List<GameObject> WarModeRoadtemList;
    /// <summary>
    /// Set by CreateWarMode once one of the four jump-board prefab names checked there is drawn;
    /// while it is true, those names are redrawn. Cleared by OnInitSecond and DesObjAll.
    /// </summary>
    [Header("是否已经生成一次跳板路段")]
    public bool isTiaoban;
    /// <summary>
    /// Holds only the pool used by the latest build call; every method reassigns it before use, so
    /// none relies on its earlier value.
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp roadPool;

    /// <summary>
    /// Segments in track order, oldest first; index i always pairs with roadEndPosfList[i].
    /// CreateOne drops from the front and appends at the back.
    /// </summary>
    [Header("生产的道路列表")]
    public List<GameObject> createRoadList;
    /// <summary>
    /// First child of the segment at the same index in createRoadList; the next segment is moved
    /// onto its position, so every road prefab must keep its end marker as the first child.
    /// </summary>
    [Header("生产的道路结束位置列表")]
    public List<Transform> roadEndPosfList;

    /// <summary>
    /// Markers created by CreateEnd, kept so DesObjAll can hand them back with restore.
    /// </summary>
    [Header("道路百分比模型列表")]
    public List<Obstem> percentObsList;

    /// <summary>
    /// CheckRoad indexes this list directly with the saved currentPointID, so it needs an entry at
    /// every nonzero ID that can be saved.
    /// </summary>
    [Header("路段信息表")]
    public List<RoadInfo> RoadInfos;
    private void OnEnable()
    {
        // Re-read on every enable, so ConfigList._instance and its RoadConfig must already exist
        // by then.
        RoadInfos = ConfigList._instance.RoadConfig._roadInfo;
    }
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
        // Clearing the flag lets the next battle layout include one jump-board segment again.
        isTiaoban = false;
    }

    protected override void OnUpdate()
    {
        
    }
    /// <summary>
    /// 销毁所有路段和百分比障碍物
    /// </summary>
    public void DesObjAll()
    {
        // The flag is cleared here as well, so the rebuilt battle track may again pick a
        // jump-board segment.
        isTiaoban = false;
        // Each segment is handed back through the Roadtem on its root object before the lists are
        // replaced; an object without a Roadtem would throw here.
        int roadCount = createRoadList.Count;
        for (int i = 0; i < roadCount; i++)
        {
            createRoadList[i].GetComponent<Roadtem>().restore();
        }
        int percentCount = percentObsList.Count;
        for (int i = 0; i < percentCount; i++)
        {
            percentObsList[i].restore();
        }
        // New empty lists replace the old ones, so the next track starts at index 0 with the two
        // road lists aligned again.
        percentObsList = new List<Obstem>();
        createRoadList = new List<GameObject>();
        roadEndPosfList = new List<Transform>();
    }
    /// <summary>
    /// 生产开始跑道
    /// </summary>
    public void CreateStart()
    {
        // Only Checkpoint and WarMode build a start segment; any other mode leaves the lists
        // unchanged.
        if(UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                // The pool key is "Pool_" plus the prefab name, and setTemplate points that pool
                // at the chosen prefab before a unit is taken.
                string name = "Pool_" + roadtemStart_Warmode.name;
                roadPool = Singletons.Get<Pool_Comp>(name);
                roadPool.getList<Roadtem>().setTemplate(roadtemStart_Warmode);
            }
            else
            {
                string name = "Pool_" + roadtemStart_Checkpoint.name;
                roadPool = Singletons.Get<Pool_Comp>(name);
                roadPool.getList<Roadtem>().setTemplate(roadtemStart_Checkpoint);
            }
        
            // The pool object is parented under this controller at zero local offset and unit
            // scale.
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            roadStart.gameObject.SetActive(true);
            // The start segment stays at this fixed spot. The chaining passes begin at index 1, so
            // when it sits at index 0 it is the anchor every later segment follows.
            roadStart.transform.position = new Vector3(0f,-0.85f,-10);
            roadStart.transform.localScale = new Vector3(1,1,1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform = roadStart.transform;
            // Children are collected in hierarchy order and list[0] is taken as the end marker, so
            // a prefab with no children throws here.
            List<Transform> list = new List<Transform>();
            foreach (Transform item in transform)
            {
                list.Add(item);
            }
            roadEndPosfList.Add(list[0]);
        }
    }
    /// <summary>
    /// 生产新手教学跑道
    /// </summary>
    public void CreateTeach()
    {
        // Same mode gate as CreateStart, and any other mode does nothing.
        if (UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            string name = "Pool_" + teachRoadtem.name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(teachRoadtem);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            // Info is called on the new segment before it is activated; CreateStart and CreateEnd
            // skip this call.
            roadStart.GetComponent<Roadtem>().Info();
            roadStart.gameObject.SetActive(true);
            roadStart.transform.position = new Vector3(0f, -0.85f, -10);
            roadStart.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform = roadStart.transform;
            List<Transform> list = new List<Transform>();
            foreach (Transform item in transform)
            {
                list.Add(item);
            }
            roadEndPosfList.Add(list[0]);
            // Moves the new segment onto the end marker of the segment before it. Count - 2 is
            // that previous index, so at least one segment must already exist. For example, with
            // the start at 0 and this segment at 1, it uses roadEndPosfList[0].
            createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;
        }
    }
    /// <summary>
    /// 生产结束跑道，并且将生成物品放入对应位置移动生成列表
    /// </summary>
    public void CreateEnd()
    {
        // Same mode gate; outside Checkpoint and WarMode neither the end segment nor the markers
        // are built.
        if (UIControl._instance.gameMode == GameMode.Checkpoint||UIControl._instance.gameMode == GameMode.WarMode)
        {
            string name = "Pool_" + roadtemEnd.name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(roadtemEnd);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadEnd = roadPool.takeUnit<Roadtem>();
            roadEnd.gameObject.SetActive(true);
            roadEnd.transform.position = new Vector3(0f,-0.85f,-10);
            roadEnd.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadEnd.gameObject);
            Transform transform = roadEnd.transform;
            List<Transform> list = new List<Transform>();
            foreach (Transform item in transform)
            {
                list.Add(item);
            }
            roadEndPosfList.Add(list[0]);
            // The end segment is moved onto the previous segment's end marker, so its own end
            // marker becomes the far end of the track.
            createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;
            // Walks every segment built so far, not only the end one. Each child of a segment's
            // second child is added as a revive point to the player (if present) and to AI players
            // 0 and 1, in track order. AIPlayers must therefore hold at least two entries.
            foreach (var item in createRoadList)
            {
                List<Transform> itemNode = new List<Transform>();
                foreach (Transform item2 in item.transform)
                {
                    itemNode.Add(item2);
                }
                foreach (Transform p in itemNode[1])
                {
                    if (Player._instance != null)
                    {
                        Player._instance.relivePos.Add(p);
                    }
                    UIControl._instance.AIPlayers[0].relivePos.Add(p);
                    UIControl._instance.AIPlayers[1].relivePos.Add(p);
                }
            }
            //每当生成完路段的时候生成百分比障碍物
            float zPos = list[0].position.z;
            // zPos is the z of the end segment's end marker, and the marker thresholds below are
            // fractions of it. Without a player, no markers are made and HideDianchi is skipped
            // too.
            if (Player._instance == null)
            {
                return;
            }
            // Each of the four loops takes the first revive point, in list order, whose z reaches
            // its fraction of zPos and places one marker there. Example: zPos 500 gives thresholds
            // 100, 200, 300 and 400. Points at z 0, 90, 120 and 250 put the 20% marker at 120 and
            // the 40% marker at 250. The 60% and 80% thresholds are never reached, so those
            // markers are not made.
            int relivePosCount = Player._instance.relivePos.Count;
            for (int i = 0; i < relivePosCount; i++)
            {
                if (Player._instance.relivePos[i].position.z >= zPos * 0.2f)
                {
                    Obstem go = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent20, 0, 0, 0, 0);
                    percentObsList.Add(go);
                    break;
                }
            }
            // Same search with a 0.4 fraction; a point can carry more than one marker if it is the
            // first to pass several thresholds.
            for (int i = 0; i < relivePosCount; i++)
            {
                if (Player._instance.relivePos[i].position.z >= zPos * 0.4f)
                {
                    Obstem go = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent40, 0, 0, 0, 0);
                    percentObsList.Add(go);
                    break;
                }
            }
            // Same search with a 0.6 fraction.
            for (int i = 0; i < relivePosCount; i++)
            {
                if (Player._instance.relivePos[i].position.z >= zPos * 0.6f)
                {
                    Obstem go = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent60, 0, 0, 0, 0);
                    percentObsList.Add(go);
                    break;
                }
            }
            // Same search with a 0.8 fraction.
            for (int i = 0; i < relivePosCount; i++)
            {
                if (Player._instance.relivePos[i].position.z >= zPos * 0.8f)
                {
                    Obstem go = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent80, 0, 0, 0, 0);
                    percentObsList.Add(go);
                    break;
                }
            }
            // Runs only after the marker searches, and only when a player exists.
            ObstacleControl._instance.HideDianchi();
        }
    }
    /// <summary>
    /// 生成随机路段
    /// </summary>
    public void CheckRoad()
    {
        // Level ID 0 gets only the teaching segment, placed on the previous end marker. The method
        // then returns before the random segments, the chaining pass and the revive-point pass.
        if(GameData._instance.GetInt("currentPointID",0) == 0)
        {
            string name = "Pool_" + teachRoadtem.name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(teachRoadtem);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            roadStart.GetComponent<Roadtem>().Info();
            roadStart.gameObject.SetActive(true);
            roadStart.transform.position = new Vector3(0f, -0.85f, -10);
            roadStart.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform = roadStart.transform;
            List<Transform> list = new List<Transform>();
            foreach (Transform item in transform)
            {
                list.Add(item);
            }
            roadEndPosfList.Add(list[0]);
            createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;
            return;
        }
        // The saved level ID indexes RoadInfos directly. Road1 to Road4 give how many segments to
        // draw from difficulty lists 1 to 4, in that order, so all list-1 segments precede list-2
        // segments and so on. A count of zero skips that list.
        int dIndex = GameData._instance.GetInt("currentPointID", 0);
        for (int i = 0; i < RoadInfos[dIndex].Road1; i++)
        {
            // The integer Random.Range excludes its upper bound, so any prefab in the list can be
            // drawn and repeats are allowed; an empty list makes the index fail.
            int roadRandom = Random.Range(0, CheckpointRoadtemList1.Count);
            string name = "Pool_" + CheckpointRoadtemList1[roadRandom].name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList1[roadRandom]);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            roadStart.GetComponent<Roadtem>().Info();
            roadStart.gameObject.SetActive(true);
            // This spot is temporary: the chaining pass after the four loops moves every segment
            // except index 0.
            roadStart.transform.position = new Vector3(0, -0.8f, -10);
            roadStart.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform1 = roadStart.transform;
            List<Transform> list1 = new List<Transform>();
            foreach (Transform item in transform1)
            {
                list1.Add(item);
            }
            roadEndPosfList.Add(list1[0]);
        }
        // Same steps as the list-1 loop, drawing from difficulty list 2.
        for (int i = 0; i < RoadInfos[dIndex].Road2; i++)
        {
            int roadRandom = Random.Range(0, CheckpointRoadtemList2.Count);
            string name = "Pool_" + CheckpointRoadtemList2[roadRandom].name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList2[roadRandom]);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            roadStart.GetComponent<Roadtem>().Info();
            roadStart.gameObject.SetActive(true);
            roadStart.transform.position = new Vector3(0, -0.8f, -10);
            roadStart.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform1 = roadStart.transform;
            List<Transform> list1 = new List<Transform>();
            foreach (Transform item in transform1)
            {
                list1.Add(item);
            }
            roadEndPosfList.Add(list1[0]);
        }
        // Same steps again, drawing from difficulty list 3.
        for (int i = 0; i < RoadInfos[dIndex].Road3; i++)
        {
            int roadRandom1 = Random.Range(0, CheckpointRoadtemList3.Count);
            string name1 = "Pool_" + CheckpointRoadtemList3[roadRandom1].name;
            roadPool = Singletons.Get<Pool_Comp>(name1);
            roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList3[roadRandom1]);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart1 = roadPool.takeUnit<Roadtem>();
            roadStart1.GetComponent<Roadtem>().Info();
            roadStart1.gameObject.SetActive(true);
            roadStart1.transform.position = new Vector3(0, -0.8f, -10);
            roadStart1.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart1.gameObject);
            Transform transform11 = roadStart1.transform;
            List<Transform> list11 = new List<Transform>();
            foreach (Transform item in transform11)
            {
                list11.Add(item);
            }
            roadEndPosfList.Add(list11[0]);
        }
        // Same steps again, drawing from difficulty list 4.
        for (int i = 0; i < RoadInfos[dIndex].Road4; i++)
        {
            int roadRandom2 = Random.Range(0, CheckpointRoadtemList4.Count);
            string name2 = "Pool_" + CheckpointRoadtemList4[roadRandom2].name;
            roadPool = Singletons.Get<Pool_Comp>(name2);
            roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList4[roadRandom2]);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart2 = roadPool.takeUnit<Roadtem>();
            roadStart2.GetComponent<Roadtem>().Info();
            roadStart2.gameObject.SetActive(true);
            roadStart2.transform.position = new Vector3(0, -0.8f, -10);
            roadStart2.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart2.gameObject);
            Transform transform2 = roadStart2.transform;
            List<Transform> list2 = new List<Transform>();
            foreach (Transform item in transform2)
            {
                list2.Add(item);
            }
            roadEndPosfList.Add(list2[0]);
        }
        // Chains in ascending order. Each segment moves to the end marker of the one before it,
        // and that marker already moved with its parent one step earlier. Example: a start end
        // marker at z 20 and a 30-long segment 1 put segment 1 at 20 and its end at 50, where
        // segment 2 lands.
        int roadCount = createRoadList.Count;
        for (int i = 1; i < roadCount; i++)
        {
            createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
        }
        // Revive points are collected only after the chaining pass, so their world positions are
        // final. Segments from earlier calls are included as well.
        foreach (var item in createRoadList)
        {
            List<Transform> itemNode = new List<Transform>();
            foreach (Transform item2 in item.transform)
            {
                itemNode.Add(item2);
            }
            foreach (Transform p in itemNode[1])
            {
                if (Player._instance != null)
                {
                    Player._instance.relivePos.Add(p);
                }
                UIControl._instance.AIPlayers[0].relivePos.Add(p);
                UIControl._instance.AIPlayers[1].relivePos.Add(p);
            }
        }
    }
    /// <summary>
    /// Mode gate around CheckRoad; other modes build nothing.
    /// </summary>
    public void CreateCheckpoint()
    {
        if (UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            CheckRoad();
        }
    }
    /// <summary>
    /// 生成对战路段
    /// </summary>
    public void CreateWarMode()
    {
        if (UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            // LevelIndex picks the prefab index range. At 1 or lower, all six segments come from
            // index 10 to the end of WarModeRoadtemList. From 2 to 4, three come from there and
            // then three from 0 to 9. Above 4, all six come from 0 to 9. Example: LevelIndex 3
            // gives segments 1 to 3 from [10, Count) and 4 to 6 from [0, 10).
            int levelInx = UserData._instance.MyLevelInfo.LevelIndex;
            if (levelInx <= 1)
            {
                // Draws from [10, Count) need at least 11 entries in WarModeRoadtemList.
                for (int x = 0; x < 6; x++)
                {
                    int roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                    //每次生成的时候都判断是否已经生成了跳板路段
                    if (!isTiaoban)
                    {
                        // While no jump-board segment has been picked, whatever this draw yields
                        // is kept, and a jump-board name sets isTiaoban. After that, the while
                        // loop redraws until the name is none of the four, so it ends only when it
                        // hits a prefab in range outside that set.
                        roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                        //如果随机到了跳板路段则关闭生成跳板路段
                        if (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp19")
                        {
                            isTiaoban = true;
                        }
                    }
                    else
                    {
                        //如果为跳板路段则重新随机
                        while (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp19")
                        {
                            roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                        }
                    }
                    // From here each pick is pooled, placed and recorded the same way as in
                    // CheckRoad.
                    string name = "Pool_" + WarModeRoadtemList[roadRandom].name;
                    roadPool = Singletons.Get<Pool_Comp>(name);
                    roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[roadRandom]);
                    roadPool.transform.parent = this.transform;
                    roadPool.transform.localPosition = new Vector3(0, 0, 0);
                    roadPool.transform.localScale = new Vector3(1, 1, 1);
                    Roadtem roadStart = roadPool.takeUnit<Roadtem>();
                    roadStart.GetComponent<Roadtem>().Info();
                    roadStart.gameObject.SetActive(true);
                    roadStart.transform.position = new Vector3(0, -0.8f, -10);
                    roadStart.transform.localScale = new Vector3(1, 1, 1);
                    createRoadList.Add(roadStart.gameObject);
                    Transform transform = roadStart.transform;
                    List<Transform> list = new List<Transform>();
                    foreach (Transform item in transform)
                    {
                        list.Add(item);
                    }
                    roadEndPosfList.Add(list[0]);
                }
                // Re-chains every segment from index 1, so these six follow whatever segment is
                // already at index 0.
                int roadCount = createRoadList.Count;
                for (int i = 1; i < roadCount; i++)
                {
                    createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
                }
            }
            else if (levelInx <= 4)
            {
                for (int x = 0; x < 6; x++)
                {
                    int roadRandom = 0;
                    // Slots 0 to 2 draw from [10, Count) and slots 3 to 5 from [0, 10). Both
                    // halves share the one isTiaoban flag, so the whole layout gets at least one
                    // jump-board segment at most.
                    if (x < 3)
                    {
                        roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                        //每次生成的时候都判断是否已经生成了跳板路段
                        if (!isTiaoban)
                        {
                            roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                            //如果随机到了跳板路段则关闭生成跳板路段
                            if (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp19")
                            {
                                isTiaoban = true;
                            }
                        }
                        else
                        {
                            //如果为跳板路段则重新随机
                            while (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp19")
                            {
                                roadRandom = Random.Range(10, WarModeRoadtemList.Count);
                            }
                        }
                    }
                    else
                    {
                        // The lower half of the list is indices 0 to 9, so WarModeRoadtemList
                        // needs at least 10 entries here.
                        roadRandom = Random.Range(0, 10);
                        //每次生成的时候都判断是否已经生成了跳板路段
                        if (!isTiaoban)
                        {
                            roadRandom = Random.Range(0, 10);
                            //如果随机到了跳板路段则关闭生成跳板路段
                            if (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp19")
                            {
                                isTiaoban = true;
                            }
                        }
                        else
                        {
                            //如果为跳板路段则重新随机
                            while (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                                WarModeRoadtemList[roadRandom].name == "road_pvp19")
                            {
                                roadRandom = Random.Range(0, 10);
                            }
                        }
                    }
                    // Pooling, placement and recording match the first branch.
                    string name = "Pool_" + WarModeRoadtemList[roadRandom].name;
                    roadPool = Singletons.Get<Pool_Comp>(name);
                    roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[roadRandom]);
                    roadPool.transform.parent = this.transform;
                    roadPool.transform.localPosition = new Vector3(0, 0, 0);
                    roadPool.transform.localScale = new Vector3(1, 1, 1);
                    Roadtem roadStart = roadPool.takeUnit<Roadtem>();
                    roadStart.GetComponent<Roadtem>().Info();
                    roadStart.gameObject.SetActive(true);
                    roadStart.transform.position = new Vector3(0, -0.8f, -10);
                    roadStart.transform.localScale = new Vector3(1, 1, 1);
                    createRoadList.Add(roadStart.gameObject);
                    Transform transform = roadStart.transform;
                    List<Transform> list = new List<Transform>();
                    foreach (Transform item in transform)
                    {
                        list.Add(item);
                    }
                    roadEndPosfList.Add(list[0]);
                }
                // Same ascending chaining pass as in the first branch.
                int roadCount = createRoadList.Count;
                for (int i = 1; i < roadCount; i++)
                {
                    createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
                }
            }
            else
            {
                for (int x = 0; x < 6; x++)
                {
                    // The highest levels draw only from indices 0 to 9, under the same jump-board
                    // rule.
                    int roadRandom = Random.Range(0, 10);
                    //每次生成的时候都判断是否已经生成了跳板路段
                    if (!isTiaoban)
                    {
                        roadRandom = Random.Range(0, 10);
                        //如果随机到了跳板路段则关闭生成跳板路段
                        if (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp19")
                        {
                            isTiaoban = true;
                        }
                    }
                    else
                    {
                        //如果为跳板路段则重新随机
                        while (WarModeRoadtemList[roadRandom].name == "road_pvp07" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp03" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp18" ||
                            WarModeRoadtemList[roadRandom].name == "road_pvp19")
                        {
                            roadRandom = Random.Range(0, 10);
                        }
                    }
                    string name = "Pool_" + WarModeRoadtemList[roadRandom].name;
                    roadPool = Singletons.Get<Pool_Comp>(name);
                    roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[roadRandom]);
                    roadPool.transform.parent = this.transform;
                    roadPool.transform.localPosition = new Vector3(0, 0, 0);
                    roadPool.transform.localScale = new Vector3(1, 1, 1);
                    Roadtem roadStart = roadPool.takeUnit<Roadtem>();
                    roadStart.GetComponent<Roadtem>().Info();
                    roadStart.gameObject.SetActive(true);
                    roadStart.transform.position = new Vector3(0, -0.8f, -10);
                    roadStart.transform.localScale = new Vector3(1, 1, 1);
                    createRoadList.Add(roadStart.gameObject);
                    Transform transform = roadStart.transform;
                    List<Transform> list = new List<Transform>();
                    foreach (Transform item in transform)
                    {
                        list.Add(item);
                    }
                    roadEndPosfList.Add(list[0]);
                }
                // Same ascending chaining pass, anchored on index 0.
                int roadCount = createRoadList.Count;
                for (int i = 1; i < roadCount; i++)
                {
                    createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
                }
            }
        }
    }
    public void CreateEasy()
    {
        if (UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            // Always uses WarModeRoadtemList[0]. One segment is appended, then the whole chain is
            // re-laid so it sits after the previous last segment. No revive points are added here.
            string name = "Pool_" + WarModeRoadtemList[0].name;
            roadPool = Singletons.Get<Pool_Comp>(name);
            roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[0]);
            roadPool.transform.parent = this.transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);
            Roadtem roadStart = roadPool.takeUnit<Roadtem>();
            roadStart.GetComponent<Roadtem>().Info();
            roadStart.gameObject.SetActive(true);
            roadStart.transform.position = new Vector3(0, -0.8f, -10);
            roadStart.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadStart.gameObject);
            Transform transform = roadStart.transform;
            List<Transform> list = new List<Transform>();
            foreach (Transform item in transform)
            {
                list.Add(item);
            }
            roadEndPosfList.Add(list[0]);
            int roadCount = createRoadList.Count;
            for (int i = 1; i < roadCount; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
        }
    }

    public void CreateOne()
    {

        // Hands back the oldest segment, then drops it and its end marker from the front so both
        // lists stay aligned. Remove matches the first equal entry, which here is index 0.
        createRoadList[0].GetComponent<Roadtem>().restore();
        createRoadList.Remove(createRoadList[0]);
        roadEndPosfList.Remove(roadEndPosfList[0]);
        // This index is fixed, not random, so CheckpointRoadtemList1 needs at least 4 entries.
        int roadRandom = 3;
        string name = "Pool_" + CheckpointRoadtemList1[roadRandom].name;
        roadPool = Singletons.Get<Pool_Comp>(name);
        roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList1[roadRandom]);
        roadPool.transform.parent = this.transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);
        Roadtem roadStart = roadPool.takeUnit<Roadtem>();
        roadStart.GetComponent<Roadtem>().Info();
        roadStart.gameObject.SetActive(true);
        // This position is replaced by the last end marker a few lines below. That marker is read
        // before the new one is appended, so it belongs to the previous segment.
        roadStart.transform.position = new Vector3(0f, 0, 0);
        roadStart.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadStart.gameObject);
        roadStart.transform.position = roadEndPosfList[roadEndPosfList.Count - 1].transform.position;
        Transform transform = roadStart.transform;
        List<Transform> list = new List<Transform>();
        foreach (Transform item in transform)
        {
            list.Add(item);
        }
        roadEndPosfList.Add(list[0]);
        // Only the new segment's revive points are added. Player._instance is used here without
        // the null check that CreateEnd and CheckRoad make, so a player must exist when this is
        // called.
        foreach (Transform p in list[1])
        {
            Player._instance.relivePos.Add(p);
            UIControl._instance.AIPlayers[0].relivePos.Add(p);
            UIControl._instance.AIPlayers[1].relivePos.Add(p);
        }
    }
}
