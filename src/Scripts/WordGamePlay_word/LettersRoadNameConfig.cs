//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class LettersRoadNameConfig : AbstractConfig
{
    /// <summary>
    /// Index-to-entry lookup filled by initDict from _LettersRoadNameInfo; a repeated Index keeps
    /// the last entry.
    /// </summary>
    private Dictionary<int, LettersRoadNameInfo> _dict;
    private string key = "LettersRoadNameConfig";

    [SerializeField]
    public List<LettersRoadNameInfo> _LettersRoadNameInfo;

    /// <summary>
    /// Rebuilds the list from rows, one Parse per row, keeping row order; _dict is not refreshed
    /// here.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_LettersRoadNameInfo == null)
        {
            _LettersRoadNameInfo = new List<LettersRoadNameInfo>();
        }
        else
        {
            _LettersRoadNameInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _LettersRoadNameInfo.Add(LettersRoadNameInfo.Parse(oitem));
        }
    }

    /// <summary>
    /// Nothing is loaded from GameData on enable, so the list stays as serialized or as set by
    /// reset.
    /// </summary>
    public override void OnEnable()
    {
    }
    
    /// <summary>
    /// Lazily builds the lookup; an unknown index throws KeyNotFoundException.
    /// </summary>
    public LettersRoadNameInfo GetInfo(int index)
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
            _dict = new Dictionary<int, LettersRoadNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _LettersRoadNameInfo)
        {
            _dict[item.Index] = item;
        }
    }
    
    /// <summary>
    /// Writes this whole object as JSON under key and flushes GameData.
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
