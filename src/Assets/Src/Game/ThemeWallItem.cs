/*
 * WallsType holds a list of wall objects and ThemeWall a list of WallsType, both serializable for
 * inspector setup; ThemeWallItem is a pooled unit with empty hooks that defers restore to its
 * base.
 */
using UnityEngine;
using System.Collections.Generic;
using AndrewBox.Pool;
using System;

[Serializable]
public class WallsType {
    public List<GameObject> wallObj;
}

[Serializable]
public class ThemeWall {
    public List<WallsType> wallsType;
}


public class ThemeWallItem : Pooled_BehaviorUnit
{

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {

    }

    void OnEnable() {
    }

    public override void restore()
    {
        base.restore();
    }


    public void Info(GameObject obj) {

    }
}
