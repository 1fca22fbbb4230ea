/*
 * Each time it is enabled, shows only the ball that AppData marks as current and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

/// Des：合成界面上展示当前使用的球
public class ShowBallInfo : MonoBehaviour
{
    public static ShowBallInfo _instance;

    [Header("每个等级的球，下标为等级-1")]
    public List<GameObject> allBalls;
    [Header("换球动画")]
    public Animator animator;
    [Header("换球特效")]
    public GameObject mergeEffect;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        //只显示当前使用的球
        for (int i = 0; i < allBalls.Count; i++)
        {
            // curTank starts at 1, so curTank 2 shows allBalls[1]. A curTank outside the list
            // hides every ball.
            allBalls[i].SetActive(i + 1 == AppData.Instance.curTank);
        }
    }
}
