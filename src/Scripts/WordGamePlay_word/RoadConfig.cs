//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadConfig : AbstractConfig
{
    /// <summary>
    /// Maps each RoadInfo's Index to the entry; initDict fills it, and a later entry with the same
    /// Index replaces the earlier one.
    /// </summary>
    private Dictionary<int, RoadInfo> _dict;
    private string key = "RoadConfig";

    [SerializeField]
    public List<RoadInfo> _roadInfo;

    /// <summary>
    /// Fills _roadInfo with one RoadInfo per row, in row order, after clearing any old list; _dict
    /// keeps its old contents.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_roadInfo == null)
        {
            _roadInfo = new List<RoadInfo>();
        }
        else
        {
            _roadInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _roadInfo.Add(RoadInfo.Parse(oitem));
        }
    }

    public override void OnEnable()
    {
        // Loads from GameData only when "first" is stored as 0, then rebuilds the lookup;
        // otherwise it saves the current list.
        bool first = GameData._instance.GetInt("first", 1) == 1;
        if (first == false)
        {
            if (_roadInfo != null)
            {
                _roadInfo.Clear();
            }

            string data = GameData._instance.GetString(key, string.Empty);
            _roadInfo = JsonUtility.FromJson<RoadConfig>(data)._roadInfo;
            initDict();
        }
        else
        {
            SaveData();  
        }
    }
    
    /// <summary>
    /// Builds _dict on first use; an Index not present throws KeyNotFoundException.
    /// </summary>
    public RoadInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            initDict();
        }
        return _dict[index];
    }
    
    protected override void initDict()
    {
        if (_dict == null)
        {
            _dict = new Dictionary<int, RoadInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _roadInfo)
        {
            _dict[item.Index] = item;
        }
    }
    
    public void SaveData()
    {
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }

    protected override void generalList()
    {
    }
}
