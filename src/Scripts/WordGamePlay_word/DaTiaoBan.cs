/*
 * A table of DaTiaoInfo rows, filled by reset and read directly as a list. It has no lookup
 * dictionary; initDict and generalList do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DaTiaoBan : AbstractConfig
{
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
            // Clearing the existing list means a repeat reset replaces the rows instead of
            // appending to them.
            _daTiaoInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _daTiaoInfo.Add(DaTiaoInfo.Parse(oitem));
        }
    }

    protected override void initDict()
    {
    }

    protected override void generalList()
    {
    }
}
