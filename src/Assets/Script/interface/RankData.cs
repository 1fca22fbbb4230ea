using UnityEngine;

/// <summary>
/// Serializable so Unity can serialize it, with the public field names as the keys.
/// </summary>
[System.Serializable]
public class RankData
{
    /// <summary>
    /// 暱稱
    /// </summary>
    public string nickName;
    /// <summary>
    /// 頭像
    /// </summary>
    public int avatarID;
    /// <summary>
    /// 分數
    /// </summary>
    public float score;
    /// <summary>
    /// 大關
    /// </summary>
    public int level;
    /// <summary>
    /// 星星
    /// </summary>
    public int starsNum;
    /// <summary>
    /// 排名順序
    /// </summary>
    public int rankIndex;
}
