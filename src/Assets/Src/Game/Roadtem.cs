/*
 * Pooled road segment that spawns obstacles. Info collects each child point of obsT and asks
 * ObstacleControl for an obstacle built from that point's ObsTypeChoose settings. restore returns
 * those obstacles and empties both lists before the base pool restore.
 */
using UnityEngine;
using AndrewBox.Pool;
using System.Collections.Generic;

public class Roadtem : Pooled_BehaviorUnit
{
    [Header("障碍物位置点父节点")]
    public Transform obsT;

    [Header("障碍物位置点列表")]
    public List<Transform> obsTransList;

    [Header("障碍物列表")]
    public List<Obstem> obsList;

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    public override void restore()
    {
        for (int i = 0; i < obsList.Count; i++)
        {
            obsList[i].restore();
        }
        // Fresh empty lists mean the next Info call does not re-add the previous points or
        // obstacles.
        obsTransList = new List<Transform>();
        obsList = new List<Obstem>();
        base.restore();
    }
    
    public void Info()
    {
        foreach (Transform obs in obsT)
        {
            obsTransList.Add(obs);
        }
        for (int i = 0; i < obsTransList.Count; i++)
        {
            // Each point needs an ObsTypeChoose component; its type, speeds, distance and timer
            // are passed straight through.
            Obstem obj = ObstacleControl._instance.CreateObs(obsTransList[i], obsTransList[i].GetComponent<ObsTypeChoose>().mType, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveSpeed, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDistance, obsTransList[i].GetComponent<ObsTypeChoose>().Timer, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDownSpeed);
            obsList.Add(obj);
        }
    }
}
