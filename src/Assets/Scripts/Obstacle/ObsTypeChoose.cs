/*
 * Holds per-obstacle inspector settings: the obstacle type, move speed, downward speed for spikes,
 * move distance and spike switch interval. Start and Update are empty.
 */
using UnityEngine;

public class ObsTypeChoose : MonoBehaviour
{
    [Header("障碍物类型选择")]
    public ObstacleType mType = ObstacleType.obstacle1;
    [Header("障碍物移动速度")]
    public float obsMoveSpeed = 3;
    [Header("障碍物为尖刺时往下移动的速度")]
    public float obsMoveDownSpeed = 3;
    [Header("障碍物移动距离")]
    public float obsMoveDistance = 1.5f;
    [Header("尖刺变换一次的时间")]
    public float Timer = 5f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
