/*
 * A table of IncreaseSpeedInfo rows. reset replaces the rows. GetInfo finds a row by its Index
 * through a dictionary built on the first lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IncreaseSpeedConfig : AbstractConfig
{
    private Dictionary<int, IncreaseSpeedInfo> _dict;

    [SerializeField]
    public List<IncreaseSpeedInfo> _IncreaseSpeedInfo;

    public override void reset(List<List<string>> data)
    {
        if (_IncreaseSpeedInfo == null)
        {
            _IncreaseSpeedInfo = new List<IncreaseSpeedInfo>();
        }
        else
        {
            _IncreaseSpeedInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _IncreaseSpeedInfo.Add(IncreaseSpeedInfo.Parse(oitem));
        }
    }

    public IncreaseSpeedInfo GetInfo(int index)
    {
        if (_dict == null)
        {
            // The dictionary is built only while it is still null, so it holds the rows present at
            // the first lookup.
            initDict();
        }
        // An Index with no row throws KeyNotFoundException.
        return _dict[index];
    }

    protected override void initDict()
    {
        if (_dict == null)
        {
            _dict = new Dictionary<int, IncreaseSpeedInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _IncreaseSpeedInfo)
        {
            // If rows share an Index, the later row wins.
            _dict[item.Index] = item;
        }
    }

    protected override void generalList()
    {
    }
}
