/*
 * Holds inspector-set effect objects, trail materials, a trail renderer and a current material
 * index for other code.
 */
using System.Collections.Generic;
using UnityEngine;

public class TailInfo : MonoBehaviour
{
    [Header("至尊球的特效")]
    public List<GameObject> teXiaoList;

    [Header("拖尾的材质")]
    public List<Material> materialList;

    public TrailRenderer tail;

    public int mNowMaterialID = 0;

    void Start()
    {

    }

    void Update()
    {
        
    }
}
