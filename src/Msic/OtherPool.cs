/*
 * Spawns OtherItem instances from one pool per prefab, looked up by the name "pool_" plus the
 * prefab name. Visible items are placed at a given transform, initialised, and kept in otherList
 * so Initialize or desAll can return them. Hidden ones go into otherList2. On enable, all tracked
 * items are returned, then StartRestore takes 40 of prefab 0 and 3 of prefab 2 and returns them
 * straight away.
 */
using System.Collections.Generic;
using UnityEngine;
using AndrewBox;
using AndrewBox.Pool;
using AndrewBox.Comp;
using LitJson;

public class OtherPool : BaseBehavior
{
    public static OtherPool _instance;
    //组件对象池
    [Tooltip("组件对象池")]
    private Pool_Comp m_otherPool;

    [Header("预制")]
    public List<GameObject> otherPrefabList;

    [Header("生成的列表")]
    public List<OtherItem> otherList;
    [Header("生成的列表2，只用一次")]
    public List<OtherItem> otherList2;
    private Vector3 v0 = Vector3.zero;
    private Vector3 v1 = new Vector3(1, 1, 1);

    private string _name=string.Empty;

    protected override void OnInitFirst()
    {
        // Other scripts reach the spawner through this instance, so it is set in the first init
        // step.
        _instance = this;

    }

    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {

    }
    private void OnEnable()
    {
        Initialize(true);
    }
    

    /// <summary>
    /// Returns every visible item and starts a new list; otherList2 is not touched.
    /// </summary>
    public void desAll()
    {
        for (int i = 0; i < otherList.Count; i++)
        {
            otherList[i].restore();
        }
        otherList = new List<OtherItem>();
    }
    public void Initialize(bool startBool=false)
    {
        if (otherList.Count!=0)
        {
            for (int i = 0; i < otherList.Count; i++)
            {
                otherList[i].restore();
            }
        }
        otherList = new List<OtherItem>();
        if (startBool)
        {
            StartRestore();
        }

    }

    public void StartRestore()
    {
        // Hidden creation only adds to otherList2, so these units are handed back by the loop
        // below.
        for (int i = 0; i < 40; i++)
        {
            Create(0, null, true);
        }
        for (int i = 0; i < 3; i++)
        {
            Create(2, null,true);
        }
        for (int i = 0; i < otherList2.Count; i++)
        {
            otherList2[i].restore();
        }
        otherList2 = new List<OtherItem>();
    }
    public void Create(int id, Transform traObj = null, bool hide = false)
    {

        // Prefabs with the same name share one pool.
        _name = "pool_" + otherPrefabList[id].name;
        m_otherPool = Singletons.Get<Pool_Comp>(_name);
        m_otherPool.getList<OtherItem>().setTemplate(otherPrefabList[id]);
        // Each call reparents the pool under this object and resets it to the origin at unit
        // scale.
        m_otherPool.transform.parent = transform;
        OtherItem otherItem = m_otherPool.takeUnit<OtherItem>();
        m_otherPool.transform.localPosition = v0;
        m_otherPool.transform.localScale = v1;
        otherItem.transform.localScale = v1;
        otherItem.transform.localRotation = Quaternion.Euler(0f,0f,0f);
        if (hide)
        {
            otherList2.Add(otherItem.GetComponent<OtherItem>());
        }
        else
        {
            // traObj must not be null here. Id 0 sits on the ground at y 0 under traObj's x and z;
            // other ids take its position unchanged.
            if (id == 0)
            {
                otherItem.transform.position = new Vector3(traObj.position.x, 0f, traObj.position.z);
            }
            else
            {
                otherItem.transform.position = traObj.position;
            }


            otherList.Add(otherItem.GetComponent<OtherItem>());
            // Only id 0 gets traObj as a follow target, which OtherItem uses to track its x.
            if (id == 0)
            {
                otherItem.GetComponent<OtherItem>().Initialize(id, traObj);
            }
            else
            {
                otherItem.GetComponent<OtherItem>().Initialize(id);
            }
        }
       
    }
}
