/*
 * Holds the Inspector links for one cell of the skin strip.
 */
using UnityEngine;
using UnityEngine.UI;

/// Des：选择玩法界面皮肤条上的一格
public class SkinInfo : MonoBehaviour
{
    [Header("缩放节点")]
    public Transform info;
    [Header("皮肤")]
    public Image skin;
    [Header("未解锁的锁")]
    public GameObject suo;
    [Header("选中状态")]
    public GameObject choose;
}
