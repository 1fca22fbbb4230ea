using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排名预制控制脚本
/// </summary>
public class WarRankInfo : MonoBehaviour
{
    /// <summary>
    /// Holds UI references for one ranking entry; this class itself never reads or writes them.
    /// </summary>
    public Text rankT;
    public Image rankTouxiang;
    public Image rankKuang;
    public Text rankName;//对战模式的玩家或者NPC的名字

    public Text levelName;//段位名字
    public Image levelImage;//段位图片
    public Text starsNum;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
