//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelConfig : AbstractConfig
{
    /// <summary>
    /// Index-to-entry lookup from _LevelInfo; initDict rebuilds it in full, and a later duplicate
    /// Index overwrites an earlier one.
    /// </summary>
    private Dictionary<int, LevelInfo> _dict;
    private string key = "LevelConfig";

    [SerializeField]
    public List<LevelInfo> _LevelInfo;

    /// <summary>
    /// Fills the list with one LevelInfo per data row in row order; an existing list is cleared
    /// first, and _dict is left untouched.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_LevelInfo == null)
        {
            _LevelInfo = new List<LevelInfo>();
        }
        else
        {
            _LevelInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _LevelInfo.Add(LevelInfo.Parse(oitem));
        }
    }

    public override void OnEnable()
    {
        // When "first" is 0, the saved JSON replaces the list and the lookup is rebuilt;
        // otherwise, including when the key is missing, the current list is saved.
        bool first = GameData._instance.GetInt("first", 1) == 1;
        if (first == false)
        {
            if (_LevelInfo != null)
            {
                _LevelInfo.Clear();
            }

            string data = GameData._instance.GetString(key, string.Empty);
            _LevelInfo = JsonUtility.FromJson<LevelConfig>(data)._LevelInfo;
            initDict();
        }
        else
        {
            SaveData();  
        }
    }
    
    /// <summary>
    /// Builds the lookup on first call; asking for an Index not present throws
    /// KeyNotFoundException.
    /// </summary>
    public LevelInfo GetInfo(int index)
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
            _dict = new Dictionary<int, LevelInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _LevelInfo)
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
