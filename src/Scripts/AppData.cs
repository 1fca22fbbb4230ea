/*
 * The player's save, kept as one JSON string under the key "AppData". Instance loads it lazily on
 * first access. A missing save gives the defaults written on the fields. Changes are written back
 * only when SaveData is called.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// Des：玩家存档（货币、合成球坪、加成计时、拖尾、任务计数），以JSON存入GameData
public class AppData
{
    public static AppData Instance
    {
        get
        {
            // The first access loads from GameData; later accesses share this one object.
            if (s_Instance == null)
            {
                s_Instance = Load();
            }
            return s_Instance;
        }
    }
    static AppData s_Instance = null;

    private const string _key = "AppData";     //GameData中的key

    //货币
    public double CoinNum = 0;
    public double DiamondNum = 0;
    //收益速度，奖励 = 基数 * getSpeed / 2
    public double getSpeed = 2;
    //复活爱心数量
    public double _xinNum = 3;
    //无敌大招数量
    public int R_propNum = 1;

    //当前使用的球（从1开始）
    public int curTank = 1;
    //合成出的最高等级的球
    public int MaxBallLv = 1;
    //每个球坪上球的等级，0为空
    public List<int> ballLv = new List<int> { 1, 1, 0, 0 };
    //每种球的购买次数，决定价格
    public Dictionary<int, int> coinRatesDic = NewCoinRates();

    //玩家等级和经验
    public int MyLevel = 1;
    public double currentExp = 0;

    //双倍速度、5倍金币的剩余时间（秒）
    public float _endTimer = 0f;
    public float F_cointimer = 0f;

    //当前拖尾，已拥有的拖尾（1为拥有）
    public int _tailIndex = 0;
    public List<int> _gotTailIndex = new List<int> { 1, 0, 0 };

    //每日任务计数
    public int mergeTimes_20;
    public int maxDis_5000;
    public int getGoldeggNum_100;
    public int getADTimes_5;
    public int getXinNum;
    public int getDiamondNum;
    //成就计数
    public int _MergeTimes;
    public int _MaxDis;
    public int _BestDis;
    public int _GetADTimes;
    //大招教学次数
    public int _RteachTimes;

    static Dictionary<int, int> NewCoinRates()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        // Buy counts start at 0 for ball ids 1 through 30.
        for (int id = 1; id <= 30; id++)
        {
            dic[id] = 0;
        }
        return dic;
    }

    static AppData Load()
    {
        string data = GameData._instance.GetString(_key, string.Empty);
        if (string.IsNullOrEmpty(data))
        {
            // An empty or missing entry means a first run, so every field keeps its initializer.
            return new AppData();
        }
        JsonSerializerSettings settings = new JsonSerializerSettings();
        // Replace makes saved lists and dictionaries overwrite the default collections instead of
        // adding to them. Without it, ballLv would start as {1,1,0,0} and gain the 4 saved values,
        // ending up with 8 entries.
        settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        return JsonConvert.DeserializeObject<AppData>(data, settings);
    }

    public void SaveData()
    {
        // Serializes every public field.
        GameData._instance.SetString(_key, JsonConvert.SerializeObject(this));
    }
}
