using System;
using System.Collections.Generic;
using UnityEngine;

public class DaTiaoBan : AbstractConfig
{
    private Dictionary<int, DaTiaoInfo> _dict;

    [SerializeField]
    public List<DaTiaoInfo> _daTiaoInfo;

    public override void reset(List<List<string>> data)
    {
        if (_daTiaoInfo == null)
        {
            _daTiaoInfo = new List<DaTiaoInfo>();
        }
        else
        {
            _daTiaoInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _daTiaoInfo.Add(DaTiaoInfo.Parse(oitem));
        }
    }

    public DaTiaoInfo GetInfo(int index)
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
            _dict = new Dictionary<int, DaTiaoInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _daTiaoInfo)
        {
            _dict[item.Index] = item;
        }
    }

    protected override void generalList()
    {
    }
}
