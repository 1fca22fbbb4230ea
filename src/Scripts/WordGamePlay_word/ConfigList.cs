/*
 * Loads every config table from a text asset at Awake. Each file is split into comma-separated
 * rows, skipping the header line and blank lines. Each row list is passed to the table's reset,
 * then OnEnable is called. Other scripts reach the tables through the static _instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// Des：所有配置表，数据来自Resources/Config/表名（第一行是表头，每行一条，逗号分隔）
public class ConfigList : MonoBehaviour
{
    public static ConfigList _instance;

    public RoleConfig RoleConfig;
    public LevelConfig LevelConfig;
    public JumpConfig JumpConfig;
    public RoadConfig RoadConfig;
    public RankingNameConfig RankingNameConfig;
    public LettersRoadNameConfig LettersRoadNameConfig;
    public CollectRoadNameConfig CollectRoadNameConfig;
    public IncreaseSpeedConfig IncreaseSpeedConfig;
    public DaTiaoBan DaTiaoBan;

    private void Awake()
    {
        _instance = this;
        RoleConfig = Load(new RoleConfig(), "RoleConfig");
        LevelConfig = Load(new LevelConfig(), "LevelConfig");
        JumpConfig = Load(new JumpConfig(), "JumpConfig");
        RoadConfig = Load(new RoadConfig(), "RoadConfig");
        RankingNameConfig = Load(new RankingNameConfig(), "RankingNameConfig");
        LettersRoadNameConfig = Load(new LettersRoadNameConfig(), "LettersRoadNameConfig");
        CollectRoadNameConfig = Load(new CollectRoadNameConfig(), "CollectRoadNameConfig");
        IncreaseSpeedConfig = Load(new IncreaseSpeedConfig(), "IncreaseSpeedConfig");
        DaTiaoBan = Load(new DaTiaoBan(), "DaTiaoBan");
        //表已存档，以后启动时读取存档
        GameData._instance.SetInt("first", 0);
    }

    /// <summary>
    /// 读入表的数据行并启用表
    /// </summary>
    T Load<T>(T config, string name) where T : AbstractConfig
    {
        List<List<string>> rows = new List<List<string>>();
        // Lines are split on '\n' only.
        string[] lines = Resources.Load<TextAsset>("Config/" + name).text.Split('\n');
        // Starting at 1 skips the header line.
        for (int i = 1; i < lines.Length; i++)
        {
            // Trim removes the '\r' left by CRLF files and spaces at the line ends.
            // Whitespace-only lines are dropped.
            string line = lines[i].Trim();
            if (line.Length > 0)
            {
                // "1,Alpha,100,3,0" becomes ["1","Alpha","100","3","0"]. Cells themselves are not
                // trimmed.
                rows.Add(new List<string>(line.Split(',')));
            }
        }
        // reset must come before OnEnable, so the table has its rows when it is enabled.
        config.reset(rows);
        config.OnEnable();
        return config;
    }
}
