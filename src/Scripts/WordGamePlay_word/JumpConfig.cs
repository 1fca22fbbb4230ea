//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class JumpConfig : AbstractConfig
{
    /// <summary>
    /// Lookup from Index to entry, built from _JumpInfo by initDict; with duplicate Index values
    /// the later entry wins.
    /// </summary>
    private Dictionary<int, JumpInfo> _dict;
    /// <summary>
    /// GameData key under which this config's JSON is stored and read back.
    /// </summary>
    private string key = "JumpConfig";

    [SerializeField]
    public List<JumpInfo> _JumpInfo;

    /// <summary>
    /// Replaces the list with one parsed entry per row in input order. _dict is left as it is, so
    /// an already built dictionary keeps older entries until initDict runs again.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_JumpInfo == null)
        {
            _JumpInfo = new List<JumpInfo>();
        }
        else
        {
            _JumpInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _JumpInfo.Add(JumpInfo.Parse(oitem));
        }
    }

    public override void OnEnable()
    {
        // The "first" flag defaults to 1. Only when it is 0 is the list replaced from stored JSON;
        // otherwise the current list is written out.
        bool first = GameData._instance.GetInt("first", 1) == 1;
        if (first == false)
        {
            if (_JumpInfo != null)
            {
                _JumpInfo.Clear();
            }

            string data = GameData._instance.GetString(key, string.Empty);
            _JumpInfo = JsonUtility.FromJson<JumpConfig>(data)._JumpInfo;
            initDict();
        }
        else
        {
            SaveData();  
        }
    }
    
    /// <summary>
    /// Builds the lookup on first use; an Index not in the list throws KeyNotFoundException.
    /// </summary>
    public JumpInfo GetInfo(int index)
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
            _dict = new Dictionary<int, JumpInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _JumpInfo)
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
