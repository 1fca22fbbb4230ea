/*
 * Spawns themed side-wall pieces from pooled components and keeps track of them so they can all be
 * returned at once. Create reads the current theme from UserData and picks a variant index. It
 * then fetches the pool keyed by the chosen prefab's name, points that pool's template at the
 * prefab, takes one ThemeWallItem and places it on the road segment. Each new item goes into
 * either the start-road list or the regular list. desAll restores every tracked item and then
 * starts both lists afresh.
 */
#region Using

using System.Collections.Generic;

using UnityEngine;

using AndrewBox.Pool;

#endregion

public class ThemeWallPool: AndrewBox.Comp.BaseBehavior {
    /// <summary>
    /// Set in OnInitFirst; other code reaches the single instance through this static field.
    /// </summary>
    public static ThemeWallPool _instance = null;

    [Tooltip("组件对象池")]
    private  Pool_Comp themeWallPool = null;

    [Header("不同主题的起始路段侧墙预制")]
    public ThemeWall themeWallStart;
    [Header("不同主题的侧墙预制")]
    public ThemeWall themeWall;
    [Header("生成起始路段的侧墙")]
    public List<ThemeWallItem> startWallsItemList = null;
    [Header("生成的侧墙列表")]
    public List<ThemeWallItem> wallsItemList = null;
    /// <summary>
    /// Variant index into wallObj; Create resets it to 0 before choosing.
    /// </summary>
    private int id=0;
    /// <summary>
    /// position and scale are applied to the pool's transform after it is parented here, so the
    /// pool sits at this object's origin with unit scale.
    /// </summary>
    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1, 1, 1);
    string _name=string.Empty;
    protected override void OnInitFirst()
    {
        _instance = this;
    }
    protected override void OnInitSecond(){

    }
    protected override void OnUpdate() { 

    }
    void OnEnable()
    {

    }
    /// <summary>
    /// Returns each tracked wall to its pool through restore, then swaps in new empty lists so the
    /// next Create calls start from zero tracked items.
    /// </summary>
    public void desAll()
    {
        if (wallsItemList.Count != 0)
        {

            for (int i = 0; i < wallsItemList.Count; i++)
            {
                this.wallsItemList[i].restore();
            }
        }
        if (startWallsItemList.Count != 0)
        {
            for (int i = 0; i < startWallsItemList.Count; i++)
            {
                this.startWallsItemList[i].restore();
            }
        }
        wallsItemList = new List<ThemeWallItem>();
        startWallsItemList = new List<ThemeWallItem>();
    }
    /// <summary>
    /// Theme 0 creates nothing. For theme 1, a jump segment (tiao true) maps upOrDown "down",
    /// "ping" and "up" to variants 1, 2 and 3. Any other value, every non-jump segment and every
    /// other theme use variant 0. Example: themeId 1, tiao true, "up" resolves to
    /// wallsType[0].wallObj[3].
    /// </summary>
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang", bool startRoad = false)
    {
        if (UserData._instance.themeId == 0)
        {
            return;
        }
        this.id = 0;
        switch (UserData._instance.themeId)
        {

            case 1:
                if (!tiao)
                {
                    this.id = 0;
                }
                else
                {
                    if (upOrDown == "down")
                    {
                        this.id = 1;
                    }
                    if (upOrDown == "ping")
                    {
                        this.id = 2;
                    }
                    if (upOrDown == "up")
                    {
                        this.id = 3;
                    }
                }
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }
        if (startRoad)
        {
            // wallsType is indexed by themeId minus one, so theme 1 reads entry 0; the prefab's
            // name is the singleton key, so each prefab gets its own pool.
            this._name = this.themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[this.id].name;
            themeWallPool = AndrewBox.Comp.Singletons.Get<Pool_Comp>(this._name);
            // The template is set before takeUnit, so any unit the pool has to build comes from
            // the prefab chosen for this call.
            themeWallPool.getList<ThemeWallItem>().setTemplate(this.themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[this.id]);
        }
        else
        {
            this._name = this.themeWall.wallsType[UserData._instance.themeId - 1].wallObj[this.id].name;
            themeWallPool = AndrewBox.Comp.Singletons.Get<Pool_Comp>(this._name);
            themeWallPool.getList<ThemeWallItem>().setTemplate(this.themeWall.wallsType[UserData._instance.themeId-1].wallObj[this.id]);
        }
        this.themeWallPool.transform.parent = this.transform;
        ThemeWallItem _themeWallItem = this.themeWallPool.takeUnit<ThemeWallItem>();
        this.themeWallPool.transform.localPosition = this.position;
        this.themeWallPool.transform.localScale = this.scale;
        // The wall is placed in world space at the segment's groundParent, regardless of where the
        // pool sits.
        _themeWallItem.transform.position = roadPerfad.groundParent.position;
        _themeWallItem.transform.localScale = scale;
        if (startRoad)
        {
            startWallsItemList.Add(_themeWallItem.GetComponent<ThemeWallItem>());
        }
        else
        {
            wallsItemList.Add(_themeWallItem.GetComponent<ThemeWallItem>());
        }
        
    }
}
