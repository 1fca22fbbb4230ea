//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingNameConfig : AbstractConfig
{
    /// <summary>
    /// Lookup from Index to ranking entry, rebuilt from _RankingNameInfo by initDict; duplicate
    /// Index values resolve to the last one in the list.
    /// </summary>
    private Dictionary<int, RankingNameInfo> _dict;
    private string key = "RankingNameConfig";

    [SerializeField]
    public List<RankingNameInfo> _RankingNameInfo;

    /// <summary>
    /// Clears or creates the list, then adds one parsed RankingNameInfo per row, preserving row
    /// order; the lookup is not rebuilt here.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_RankingNameInfo == null)
        {
            _RankingNameInfo = new List<RankingNameInfo>();
        }
        else
        {
            _RankingNameInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _RankingNameInfo.Add(RankingNameInfo.Parse(oitem));
        }
    }

    public override void OnEnable()
    {
        // Default 1 means the list is written out. A stored 0 makes the JSON saved under key
        // replace the list, and the lookup is rebuilt straight away.
        bool first = GameData._instance.GetInt("first", 1) == 1;
        if (first == false)
        {
            if (_RankingNameInfo != null)
            {
                _RankingNameInfo.Clear();
            }

            string data = GameData._instance.GetString(key, string.Empty);
            _RankingNameInfo = JsonUtility.FromJson<RankingNameConfig>(data)._RankingNameInfo;
            initDict();
        }
        else
        {
            SaveData();  
        }
    }
    
    /// <summary>
    /// Creates the lookup lazily the first time; a missing Index throws KeyNotFoundException.
    /// </summary>
    public RankingNameInfo GetInfo(int index)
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
            _dict = new Dictionary<int, RankingNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _RankingNameInfo)
        {
            _dict[item.Index] = item;
        }
    }
    
    /// <summary>
    /// Serializes this config to JSON, stores it under key and saves GameData so it survives the
    /// next load.
    /// </summary>
    public void SaveData()
    {
        GameData._instance.SetString(key, JsonUtility.ToJson(this));
        GameData._instance.Save();
    }

    protected override void generalList()
    {
    }
}
