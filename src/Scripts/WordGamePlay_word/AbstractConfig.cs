/*
 * Base of the config tables: ConfigList fills each table with reset, then calls OnEnable.
 */
using System.Collections.Generic;

/// Des：配置表的基类，由ConfigList创建，用reset填入数据行后调用OnEnable
public abstract class AbstractConfig
{
    /// <summary>
    /// 用数据行（每行一列一个字符串）重新填充表
    /// </summary>
    public abstract void reset(List<List<string>> data);

    public virtual void OnEnable()
    {
    }

    protected abstract void initDict();

    protected abstract void generalList();
}
