/*
 * Base for numbered merge tiles. The GameObject's name follows id, and merging raises id by one
 * and renames the tile.
 */
using UnityEngine;

/// Des：合成界面上带编号的图块（球、礼物）的基类
public abstract class BaseImage : MonoBehaviour
{
    [Header("编号：-1为礼物，1~30为球的等级")]
    public int id;

    public abstract void OnEnable();

    public abstract void Update();

    /// <summary>
    /// 刷新显示：图块的名字跟随编号
    /// </summary>
    public virtual void Refresh()
    {
        // For example, -1 gives "Gift" and 5 gives "Ball5".
        gameObject.name = id == -1 ? "Gift" : "Ball" + id;
    }

    /// <summary>
    /// 合成后升一级
    /// </summary>
    public void UpdateId()
    {
        // A tile at id 3 becomes 4 and is renamed "Ball4".
        id++;
        Refresh();
    }
}
