/*
 * Spawns themed ground pieces under road segments and tracks them so they can all be returned
 * together. Create first picks a prefab. It uses the theme (UserData._instance.themeId, 1-based)
 * and a variant id to choose from themeGroundStart or themeGround. It fetches the pool keyed by
 * that prefab's name from Singletons, takes a GroundItem, places it at the segment's groundParent
 * and records it. desAll restores every recorded piece and starts both lists afresh. OnInitFirst
 * publishes the static _instance.
 */
using System.Collections.Generic;
using UnityEngine;
using AndrewBox.Comp;
using AndrewBox.Pool;
[System.Serializable]
public class GroundType
{
    /// <summary>
    /// Variants of one theme, indexed by the id that Create chooses.
    /// </summary>
    public List<GameObject> groundName;
}
[System.Serializable]
public class ThemeGround
{
    /// <summary>
    /// Indexed by themeId - 1.
    /// </summary>
    public List<GroundType> groundType;//根据类型
}
public class GroundPool : BaseBehavior
{
    public static GroundPool _instance;
    [Tooltip("组件对象池")]
    private Pool_Comp m_groundPool;
    [Header("不同主题的起始路段地面预制")]
    public ThemeGround themeGroundStart;//根据主题
    [Header("不同主题的地面预制")]
    public ThemeGround themeGround;//根据主题
    [Header("起始路段的地面")]
    public List<GroundItem> startGroundItemList;//地面场景对象池对象
    [Header("生成的地面列表")]
    public List<GroundItem> groundItemList;//地面场景对象池对象
    /// <summary>
    /// Variant index into groundName; it is reset to 0 at the start of each Create.
    /// </summary>
    private int id;
    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1, 1, 1);
    private string part = string.Empty;
    private string groundName = string.Empty;
    private string _name = string.Empty;
    protected override void OnInitFirst()
    {
        _instance = this;
    }
    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {

    }
    // Use this for initialization
    private void OnEnable()
    {
    }
    public void desAll()
    {
        if (groundItemList.Count != 0)
        {
            for (int i = 0; i < groundItemList.Count; i++)
            {
                groundItemList[i].restore();
            }
        }

        if (startGroundItemList.Count != 0)
        {
            for (int i = 0; i < startGroundItemList.Count; i++)
            {
                startGroundItemList[i].restore();
            }
        }
        // Fresh lists replace the old ones only after every piece in them has been restored.
        groundItemList = new List<GroundItem>();
        startGroundItemList = new List<GroundItem>();
    }
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang", bool startRoad = false)
    {
        // Theme 0 spawns no ground at all.
        if (UserData._instance.themeId == 0)
        {
            return;
        }
        id = 0;
        // Only theme 1 has variants. A plain road (tiao false) uses 0. A jump road uses 1 for
        // "down", 2 for "ping" and 3 for "up". Any other upOrDown string, and every other theme,
        // keeps 0.
        switch (UserData._instance.themeId)
        {
            case 1:
                if (tiao == false)
                {
                    id = 0;
                }
                else
                {
                    if (upOrDown == "down")
                    {
                        id = 1;
                    }
                    if (upOrDown == "ping")
                    {
                        id = 2;
                    }
                    if (upOrDown == "up")
                    {
                        id = 3;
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
        if (startRoad == true)
        {
            // Example: themeId 1 with a "down" jump reads groundType[0].groundName[1]. The
            // prefab's name is the pool key, so each prefab gets its own pool.
            _name = themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id].name;
            m_groundPool = Singletons.Get<Pool_Comp>(_name);
            // The prefab is set as the pool's template before takeUnit below draws a piece from
            // it.
            m_groundPool.getList<GroundItem>().setTemplate(themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id]);
        }
        else
        {
            _name = themeGround.groundType[UserData._instance.themeId - 1].groundName[id].name;
            m_groundPool = Singletons.Get<Pool_Comp>(_name);
            m_groundPool.getList<GroundItem>().setTemplate(themeGround.groundType[UserData._instance.themeId - 1].groundName[id]);
        }
        m_groundPool.transform.parent = this.transform;
        GroundItem groundItem = m_groundPool.takeUnit<GroundItem>();
        m_groundPool.transform.localPosition = position;
        m_groundPool.transform.localScale = scale;
        if (roadPerfad.groundParent == null)
        {
            Debug.Log(roadPerfad.gameObject.name);
        }
        groundItem.transform.position = roadPerfad.groundParent.position;
        groundItem.transform.localScale = scale;
        // Start-road pieces and regular pieces are kept in separate lists, and desAll restores
        // both.
        if (startRoad == true)
        {
            startGroundItemList.Add(groundItem.GetComponent<GroundItem>());
        }
        else
        {
            groundItemList.Add(groundItem.GetComponent<GroundItem>());
        }
    }
}
