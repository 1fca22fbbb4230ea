//自动生成文件
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleConfig : AbstractConfig
{
    /// <summary>
    /// Index-to-role lookup filled by initDict from _RoleInfo; if two roles share an Index, the
    /// later one is kept.
    /// </summary>
    private Dictionary<int, RoleInfo> _dict;
    private string key = "RoleConfig";

    [SerializeField]
    public List<RoleInfo> _RoleInfo;

    /// <summary>
    /// Parses each row into a RoleInfo and appends it in order, clearing an existing list first;
    /// the lookup is not touched.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (_RoleInfo == null)
        {
            _RoleInfo = new List<RoleInfo>();
        }
        else
        {
            _RoleInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _RoleInfo.Add(RoleInfo.Parse(oitem));
        }
    }

    public override void OnEnable()
    {
        // With "first" equal to 0, the stored JSON replaces the role list and the lookup is
        // rebuilt; with the default 1, the list is saved.
        bool first = GameData._instance.GetInt("first", 1) == 1;
        if (first == false)
        {
            if (_RoleInfo != null)
            {
                _RoleInfo.Clear();
            }

            string data = GameData._instance.GetString(key, string.Empty);
            _RoleInfo = JsonUtility.FromJson<RoleConfig>(data)._RoleInfo;
            initDict();
        }
        else
        {
            SaveData();  
        }
    }
    
    /// <summary>
    /// Initialises the lookup the first time; an unknown role Index throws KeyNotFoundException.
    /// </summary>
    public RoleInfo GetInfo(int index)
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
            _dict = new Dictionary<int, RoleInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _RoleInfo)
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
