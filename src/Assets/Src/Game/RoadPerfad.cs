/*
 * Pooled road piece. On each enable it shows its ground, wall, stone and water groups only for
 * theme 0, hides them for any other theme, and turns every obstacle child back on. CreateCoin
 * spawns a pooled coin on each child of the coin parent. Info passes the call on to the CollectObj
 * component under collectObj when one is present.
 */
using UnityEngine;
using System.Collections.Generic;
using AndrewBox.Pool;

public class RoadPerfad : Pooled_BehaviorUnit
{
    [Header("障碍物的父节点")]
    public Transform Obstacles;

    [Header("下降或者上升多少米，负数是下降，正数的上升")]
    public float decline;

    [Header("道路上球的父节点")]
    public Transform collectObj;

    [Header("道路上的字母")]
    public Transform letters;

    [Header("地面的父节点----------------------")]
    public Transform groundParent;

    [Header("侧墙的父节点")]
    public Transform wallsParent;

    [Header("障碍物的父节点")]
    public Transform obstaclesParent;

    [Header("水的父节点")]
    public Transform waterParent;

    [Header("石头的父节点")]
    public Transform stoneParent;

    [Header("金币父节点")]
    public Transform coin_F;

    [Header("金币组")]
    public List<Transform> coinTranList;
    

    public void CreateCoin() {
        // Skipped when there is no coin parent or when it is inactive in the hierarchy, including
        // when an ancestor is hidden.
        if (coin_F == null || coin_F.gameObject.activeInHierarchy == false) {
            return;
        }
        foreach(Transform c in coin_F) {
            // The list is not cleared here, so every call appends the coin points again.
            coinTranList.Add(c);
            OtherPool._instance.Create(7, c, false);
        }
    }

    protected override void OnInitFirst()
    {
        
    }

    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
        
    }

    void OnEnable()
    {

        // Each group is null-checked separately, so a piece may leave any of them unassigned.
        if (UserData._instance.themeId == 0)
        {
            if (groundParent != null) { 
                groundParent.gameObject.SetActive(true);
            }
            if (wallsParent != null) {
                wallsParent.gameObject.SetActive(true);
            }
            if (stoneParent != null) {
                stoneParent.gameObject.SetActive(true);
            }
            if (waterParent != null) {
                waterParent.gameObject.SetActive(true);
            }
        }
        else {

            if (groundParent != null)
            {
                groundParent.gameObject.SetActive(false);
            }
            if (wallsParent != null)
            {
                wallsParent.gameObject.SetActive(false);
            }
            if (stoneParent != null)
            {
                stoneParent.gameObject.SetActive(false);
            }
            if (waterParent != null)
            {
                waterParent.gameObject.SetActive(false);
            }
        }
        
        // Turns every obstacle child back on, whatever state it was left in.
        if (Obstacles != null && Obstacles.childCount != 0)
        {
            for (int i = 0; i < Obstacles.childCount; i++)
            {
                Obstacles.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    public void Info()
    {
        if (collectObj != null && collectObj.GetComponent<CollectObj>() != null)
        {
            collectObj.GetComponent<CollectObj>().Info();
        }
    }
}
