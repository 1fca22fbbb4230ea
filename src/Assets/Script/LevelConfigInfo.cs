/*
 * Builds level settings from rows of text cells, with one variant for collecting balls and one for
 * letters, each reading a list of strings cell by cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CollectRoadNameInfo
{
    /// <summary>
    /// Expects at least five cells: index, ';'-separated road names, speed, count and diamonds;
    /// numbers that fail to parse become 0. Example: ["2","a;b","5","10","3"] gives Index 2, roads
    /// a and b, Speed 5, Num 10 and Diamonds 3.
    /// </summary>
    public static CollectRoadNameInfo Parse(List<string> list)
    {
        var info = new CollectRoadNameInfo();
        int.TryParse(list[0], out info.Index);

        string[] collect = list[1].Split(';');
        foreach (var item in collect)
        {
            info.collectRoad.Add(item);
        }

        int.TryParse(list[2], out info.Speed);
        int.TryParse(list[3], out info.Num);
        int.TryParse(list[4], out info.Diamonds);

        return info;
    }

    public List<string> collectRoad = new List<string>();
    public int Index;
    [SerializeField, Header("当前关卡的速度")]
    public int Speed;
    [SerializeField, Header("当前关卡要收集的球的数量")]
    public int Num;
    [SerializeField, Header("通关后奖励的钻石")]
    public int Diamonds;
}

[Serializable]
public class LettersRoadNameInfo
{
    /// <summary>
    /// Same layout, except that cell 3 is taken as the word without parsing.
    /// </summary>
    public static LettersRoadNameInfo Parse(List<string> list)
    {
        var info = new LettersRoadNameInfo();
        int.TryParse(list[0], out info.Index);
        string[] collect = list[1].Split(';');
        foreach (var item in collect)
        {
            info.lettersRoad.Add(item);
        }
        int.TryParse(list[2], out info.Speed);
        info.Word = list[3];
        int.TryParse(list[4], out info.Diamonds);
        return info;
    }

    public List<string> lettersRoad = new List<string>();
    public int Index;
    [SerializeField, Header("当前关卡的速度")]
    public int Speed;
    [SerializeField, Header("单词")]
    public string Word;

    [SerializeField, Header("通关后奖励的钻石")]
    public int Diamonds;
}
