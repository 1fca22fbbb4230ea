/*
 * Spawns level obstacles and batteries from per-prefab component pools, keeps track of what it
 * spawned, and can recall all of it. CreateObs maps an ObstacleType to an entry of obsPrefabList
 * and fetches the pool named after that prefab. It parents the taken Obstem under the target and
 * files it in DianchiList or createObsList. HideDianchi and OnUpdate hide the batteries and then
 * reveal them again one at a time. DesObjAll restores every listed object and clears both lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using AndrewBox.Pool;
using AndrewBox.Comp;

//障碍物等类型
public enum ObstacleType
{
    /// <summary>
    /// The order of these members matches the indices CreateObs assigns, so a member's position is
    /// its slot in obsPrefabList.
    /// </summary>
    obstacle1,
    obstacle2,
    diamond,
    basketball,
    football,
    chuizi,
    gaoqiao_1,
    obstacle3,
    jiguangdeng,
    gaoqiao_2,
    coin,
    chuizi_2,
    prop,
    greenBall,
    redBall,
    yellowBall,
    jiasudai,
    niba,
    dangong,
    percent20,
    percent40,
    percent60,
    percent80,
    dianchi,
    qipao
}
public class ObstacleControl : BaseBehavior
{
    public static ObstacleControl _instance;

    [Header("关卡障碍物的预制")]
    public List<GameObject> obsPrefabList;

    [Tooltip("组件对象池")]
    AndrewBox.Pool.Pool_Comp obsPool;

    [Header("生产的障碍物列表")]
    public List<GameObject> createObsList;
    [Header("生成的电池列表")]
    public List<GameObject> DianchiList;
    [Header("是否开始延迟显示电池")]
    public bool isShow;
    /// <summary>
    /// Counts OnUpdate calls while isShow is set; every tenth count reveals battery t/10.
    /// </summary>
    [Header("延迟显示电池计时器")]
    public int t;

    private void OnEnable()
    {
    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        // Trace after HideDianchi with three batteries: t goes from -1 to 0 and shows battery 0,
        // 10 shows battery 1, 20 shows battery 2, and at 30 t/10 equals Count, so the reveal
        // stops.
        if (isShow)
        {
            t++;
            if(t%10 == 0)
            {
                if (t/10 >= DianchiList.Count)
                {
                    isShow = false;
                }
                else
                {
                    DianchiList[t/10].SetActive(true);
                }

            }
        }
    }

    public void HideDianchi()
    {
        foreach (GameObject dianchi in DianchiList)
        {
            dianchi.SetActive(false);
        }
        // Setting isShow here starts the staggered reveal in OnUpdate.
        isShow = true;
        t = -1; //从第0个电池开始重新逐个显示
    }

    int index;
    /// <summary>
    /// 根据不同的障碍物类型生成不同类型的对象池
    /// </summary>
    public Obstem CreateObs(Transform target, ObstacleType type,float speed = 0,float distance = 0,float timer = 0,float downSpeed = 0)
    {
        // index equals the member's position in the enum, so obsPrefabList must list the prefabs
        // in that same order and hold an entry at every index used, up to 24 for qipao.
        switch (type)
        {
            case ObstacleType.obstacle1:
                index = 0;
                break;
            case ObstacleType.obstacle2:
                index = 1;
                break;
            case ObstacleType.diamond:
                index = 2;
                break;
            case ObstacleType.basketball:
                index = 3;
                break;
            case ObstacleType.football:
                index = 4;
                break;
            case ObstacleType.chuizi:
                index = 5;
                break;
            case ObstacleType.gaoqiao_1:
                index = 6;
                break;
            case ObstacleType.obstacle3:
                index = 7;
                break;
            case ObstacleType.jiguangdeng:
                index = 8;
                break;
            case ObstacleType.gaoqiao_2:
                index = 9;
                break;
            case ObstacleType.coin:
                index = 10;
                break;
            case ObstacleType.chuizi_2:
                index = 11;
                break;
            case ObstacleType.prop:
                index = 12;
                break;
            case ObstacleType.greenBall:
                index = 13;
                break;
            case ObstacleType.redBall:
                index = 14;
                break;
            case ObstacleType.yellowBall:
                index=15;   
                break;
            case ObstacleType.jiasudai:
                index=16;
                break;
            case ObstacleType.niba:
                index=17;
                break;
            case ObstacleType.dangong:
                index = 18;
                break;
            case ObstacleType.percent20:
                index = 19;
                break;
            case ObstacleType.percent40:
                index = 20;
                break;
            case ObstacleType.percent60:
                index = 21;
                break;
            case ObstacleType.percent80:
                index = 22;
                break;
            case ObstacleType.dianchi:
                index=23;
                break;
            case ObstacleType.qipao:
                index=24;
                break;

        }

        // Pools are keyed by prefab name, so the pool for a type is looked up under the same name
        // on every call.
        string poolName = "Pool_" + obsPrefabList[index].name;

        obsPool = Singletons.Get<  Pool_Comp>(poolName);

        // The template is set again on every call, always before takeUnit below.
        obsPool.getList<Obstem>().setTemplate(obsPrefabList[index]);

        // The pool object is kept under this controller at zero local offset and unit scale.
        obsPool.transform.parent = this.transform;

        obsPool.transform.localPosition = new Vector3(0,0,0);

        obsPool.transform.localScale = new Vector3(1,1,1);

        Obstem obstem = obsPool.takeUnit<Obstem>();

        // speed, distance, timer and downSpeed are handed to the obstacle unchanged; each defaults
        // to 0.
        obstem.GetComponent<Obstem>().Info(speed,distance,timer,downSpeed);


        obstem.gameObject.SetActive(true);

        // Parenting to target and zeroing the local position and rotation places the obstacle
        // exactly on the spawn point.
        obstem.transform.parent = target;

        obstem.transform.localPosition = new Vector3(0, 0, 0);

        obstem.transform.localRotation = Quaternion.identity;
        // Batteries go to DianchiList so that HideDianchi and the reveal in OnUpdate act on them
        // alone; everything else goes to createObsList.
        if (type == ObstacleType.dianchi)
        {
            DianchiList.Add(obstem.gameObject);
        }
        else
        {
            createObsList.Add(obstem.gameObject);
        }

        return obstem;
    }



    /// <summary>
    /// 把所有障碍物和电池回收
    /// </summary>
    public void DesObjAll()
    {
        // Each tracked object is handed back through restore before the lists are replaced with
        // new empty ones, which also stops any battery reveal in progress.
        for (int i = 0; i < createObsList.Count; i++)
        {
            createObsList[i].GetComponent<Obstem>().restore();
        }
        createObsList = new List<GameObject>();
        for (int i = 0; i < DianchiList.Count; i++)
        {
            DianchiList[i].GetComponent<Obstem>().restore();
        }
        DianchiList = new List<GameObject>();
        isShow = false;
        t = 0;
    }


}
