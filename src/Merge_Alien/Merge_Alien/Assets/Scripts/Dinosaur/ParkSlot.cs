/*
 * Holds the Inspector links for one merge slot.
 */
using UnityEngine;

/// Des：一个球坪（合成格）
public class Park : MonoBehaviour
{
    [Header("球坪编号，对应AppData.ballLv的下标")]
    public int index;
    [Header("球的父节点")]
    public Transform ballParent;
    [Header("拖动时可合成的提示")]
    public GameObject isMerge;
}
