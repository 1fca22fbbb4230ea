using UnityEngine;

public class MergeUIUM : MonoBehaviour
{
    private int id1; // 记录的事件1ID
    private int id2; // 记录的事件2ID
    private string _name = string.Empty;
    void OnEnable()
    {
        id1 = AppData.Instance.MaxBallLv + 1;
        id2 = id1 + 79;
        _name = "解锁等级" + id1 + "球";
        SDKTool._instan.UMStatistics(id2, _name);
    }
    void Update()
    {

    }
}
