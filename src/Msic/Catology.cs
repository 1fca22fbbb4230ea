/*
 * Serializable settings groups edited in the Inspector: timings, colour lists and materials for
 * colour changes, plus the direction, distance and speed of a big jump.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChangeColour
{

    [Header("时间1")]
    public int ChangeTime1;

    [Header("时间2")]
    public int ChangeTime2;

    [Header("时间3")]
    public int ChangeTime3 = 20;

    [Header("颜色值1")]
    public List<Color> ColorNum1;

    [Header("颜色值2")]
    public List<Color> ColorNum2;

    public List<Material> MaterialTwo;

    [Header("科技主题障碍物的颜色值")]
    public List<Color> themeColorNum;

    [Header("无尽模式中障碍物的颜色")]
    public Color color3;


}
[System.Serializable]
public class DaTiao
{
    [Header("是否大跳")]
    public bool daTiao;

    /// <summary>
    /// PlayerCollision adds each big jump board's decline to downNum, so the value builds up across
    /// boards.
    /// </summary>
    [Header("角色下降或者上升多少米")]
    public float downNum;

    [Header("上升或者下降false是下降,true是上升")]
    public bool DaTiaoUpOrDown;

    [Header("大跳的速度")]
    public float daTiaoSpeed = 0.2f;

    [Header("大跳的距离")]
    public float daTiaoJuLl = 0.5f;
}
