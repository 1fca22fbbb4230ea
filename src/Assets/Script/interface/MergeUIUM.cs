/*
 * On each enable, reports a statistics event for the ball level one above the stored maximum; for
 * example, MaxBallLv 3 gives ballLv 4 and event ID 83.
 */
using UnityEngine;

public class MergeUIUM : MonoBehaviour
{
    private int ballLv; // 解锁的球的等级
    private int statId; // 统计事件ID
    private string statName = string.Empty;
    void OnEnable()
    {
        ballLv = AppData.Instance.MaxBallLv + 1;
        statId = ballLv + 79;
        statName = "解锁等级" + ballLv + "球";
        SDKTool._instan.UMStatistics(statId, statName);
    }
    void Update()
    {

    }
}
