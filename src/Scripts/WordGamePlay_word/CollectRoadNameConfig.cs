/*
 * A table of CollectRoadNameInfo rows. reset replaces the rows. GetInfo finds a row by its Index
 * through a dictionary built on the first lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectRoadNameConfig : AbstractConfig
{
    private Dictionary<int, CollectRoadNameInfo> _dict;

    [SerializeField]
    public List<CollectRoadNameInfo> _collectRoadNameInfo;

    public override void reset(List<List<string>> data)
    {
        if (_collectRoadNameInfo == null)
        {
            _collectRoadNameInfo = new List<CollectRoadNameInfo>();
        }
        else
        {
            // The list is cleared and reused, so earlier references to it see the new rows.
            _collectRoadNameInfo.Clear();
        }

        foreach (var oitem in data)
        {
            _collectRoadNameInfo.Add(CollectRoadNameInfo.Parse(oitem));
        }
    }

    public CollectRoadNameInfo GetInfo(int index)
    {
        // The dictionary is built only while it is still null, so it holds the rows present at the
        // first lookup.
        if (_dict == null)
        {
            initDict();
        }
        // An Index with no row throws KeyNotFoundException.
        return _dict[index];
    }

    protected override void initDict()
    {
        if (_dict == null)
        {
            _dict = new Dictionary<int, CollectRoadNameInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach (var item in _collectRoadNameInfo)
        {
            // If rows share an Index, the later row wins.
            _dict[item.Index] = item;
        }
    }

    protected override void generalList()
    {
    }
}
