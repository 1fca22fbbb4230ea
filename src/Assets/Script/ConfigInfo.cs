/*
 * Row types for the config tables, one class per table. Each static Parse takes one data row as a
 * list of column strings and fills the fields in column order. Numeric cells go through TryParse,
 * so an empty or malformed cell leaves its field at 0 instead of throwing. A row with fewer
 * columns than its Parse reads throws ArgumentOutOfRangeException. The classes are Serializable,
 * so Unity can serialize the parsed lists and show the fields with headers in the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// 段位表：第0行是玩家自己的段位，第k行是段位k-1
[Serializable]
public class LevelInfo
{
    public static LevelInfo Parse(List<string> list)
    {
        var info = new LevelInfo();
        // Column 0 is always the row's Index; a failed parse gives 0, which can collide with a
        // real row 0.
        int.TryParse(list[0], out info.Index);
        // Text columns are stored exactly as given; nothing is trimmed or checked.
        info.Name = list[1];
        int.TryParse(list[2], out info.Score);
        int.TryParse(list[3], out info.StartNum);
        int.TryParse(list[4], out info.LevelIndex);
        return info;
    }

    public int Index;
    [SerializeField, Header("段位名字")]
    public string Name;
    [SerializeField, Header("积分（段位行为每颗星需要的积分）")]
    public int Score;
    [SerializeField, Header("星星数量（段位行为最多星星数）")]
    public int StartNum;
    [SerializeField, Header("段位下标")]
    public int LevelIndex;
}

/// 关卡模式每关的路段数量
[Serializable]
public class RoadInfo
{
    public static RoadInfo Parse(List<string> list)
    {
        var info = new RoadInfo();
        int.TryParse(list[0], out info.Index);
        int.TryParse(list[1], out info.Road1);
        int.TryParse(list[2], out info.Road2);
        int.TryParse(list[3], out info.Road3);
        int.TryParse(list[4], out info.Road4);
        return info;
    }

    public int Index;
    [SerializeField, Header("各难度路段的数量")]
    public int Road1;
    public int Road2;
    public int Road3;
    public int Road4;
}

/// 小球皮肤
[Serializable]
public class RoleInfo
{
    public static RoleInfo Parse(List<string> list)
    {
        var info = new RoleInfo();
        // Have is read as a number, so a cell like "yes" becomes 0.
        int.TryParse(list[0], out info.Index);
        info.Name = list[1];
        int.TryParse(list[2], out info.Price);
        int.TryParse(list[3], out info.Have);
        return info;
    }

    public int Index;
    [SerializeField, Header("名字")]
    public string Name;
    [SerializeField, Header("金币价格")]
    public int Price;
    [SerializeField, Header("是否拥有")]
    public int Have;
}

/// 高空弹球每关的数据
[Serializable]
public class JumpInfo
{
    public static JumpInfo Parse(List<string> list)
    {
        var info = new JumpInfo();
        int.TryParse(list[0], out info.Index);
        int.TryParse(list[1], out info.JumpNum);
        int.TryParse(list[2], out info.Diamonds);
        int.TryParse(list[3], out info.RandomNum);
        // A speed cell that does not parse leaves the board speed at 0.
        float.TryParse(list[4], out info.ObjMoveSpeed);
        // Column 5 is a semicolon-separated list: "1.2;2.5" gives JumpObjSize [1.2, 2.5]. A bad or
        // empty piece adds 0 rather than being skipped, so an empty cell yields a single 0.
        foreach (var item in list[5].Split(';'))
        {
            float size;
            float.TryParse(item, out size);
            info.JumpObjSize.Add(size);
        }
        // Distances are parsed as ints: "10;15" gives [10, 15]. A fractional piece such as "2.5"
        // fails int.TryParse and adds 0.
        foreach (var item in list[6].Split(';'))
        {
            int dis;
            int.TryParse(item, out dis);
            info.JumpObjDis.Add(dis);
        }
        int.TryParse(list[7], out info.JumpObjSizeRandom);
        int.TryParse(list[8], out info.JumpDisRandom);
        int.TryParse(list[9], out info.JumpDisFar);
        return info;
    }

    public int Index;
    [SerializeField, Header("跳板数量")]
    public int JumpNum;
    [SerializeField, Header("通关奖励")]
    public int Diamonds;
    [SerializeField, Header("跳板移动的概率(%)")]
    public int RandomNum;
    [SerializeField, Header("跳板移动速度")]
    public float ObjMoveSpeed;
    [SerializeField, Header("跳板大小范围")]
    public List<float> JumpObjSize = new List<float>();
    [SerializeField, Header("跳板距离范围")]
    public List<int> JumpObjDis = new List<int>();
    [SerializeField, Header("跳板变大小的概率(%)")]
    public int JumpObjSizeRandom;
    [SerializeField, Header("跳板变远的概率(%)")]
    public int JumpDisRandom;
    [SerializeField, Header("远跳板的距离")]
    public int JumpDisFar;
}

/// 对战AI的名字
[Serializable]
public class RankingNameInfo
{
    public static RankingNameInfo Parse(List<string> list)
    {
        var info = new RankingNameInfo();
        int.TryParse(list[0], out info.Index);
        info.Name = list[1];
        return info;
    }

    public int Index;
    [SerializeField, Header("名字")]
    public string Name;
}

/// 速度档位：过几个大跳板后进入下一档
[Serializable]
public class IncreaseSpeedInfo
{
    public static IncreaseSpeedInfo Parse(List<string> list)
    {
        var info = new IncreaseSpeedInfo();
        // IncreaseSpeedConfig.GetInfo looks rows up by this Index.
        int.TryParse(list[0], out info.Index);
        int.TryParse(list[1], out info.Distance);
        int.TryParse(list[2], out info.Distance1);
        int.TryParse(list[3], out info.Distance2);
        int.TryParse(list[4], out info.PlayerSpeed);
        // The jump speed and fall acceleration columns are kept as raw text; no number is parsed
        // from them here.
        info.JumpSpeed = list[5];
        info.Acceleration = list[6];
        return info;
    }

    public int Index;
    [SerializeField, Header("档位的起点（速度类型1、2、3）")]
    public int Distance;
    public int Distance1;
    public int Distance2;
    [SerializeField, Header("球的速度")]
    public int PlayerSpeed;
    [SerializeField, Header("跳起速度")]
    public string JumpSpeed;
    [SerializeField, Header("下落加速度")]
    public string Acceleration;
}

/// 大跳板
[Serializable]
public class DaTiaoInfo
{
    public static DaTiaoInfo Parse(List<string> list)
    {
        var info = new DaTiaoInfo();
        int.TryParse(list[0], out info.Index);
        // A failed parse leaves the value at 0.
        float.TryParse(list[1], out info.SpeedVal);
        float.TryParse(list[2], out info.CollisionVal);
        return info;
    }

    public int Index;
    [SerializeField, Header("跳起速度")]
    public float SpeedVal;
    [SerializeField, Header("下落加速度")]
    public float CollisionVal;
}
