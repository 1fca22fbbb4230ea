/*
 * Holds per-level records in localLevelInfoData and mirrors them as JSON in GameData under
 * "LevelInfoConfigData". Awake publishes the component as instance, and Start loads the list from
 * the saved JSON when it exists, otherwise from the LevelConfig asset. Every load ends by writing
 * the list back, so after a call the saved JSON matches the list in memory.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class LocalData : MonoBehaviour
{
    public static LocalData instance;
    [SerializeField, Header("配置表")]
    public LevelConfig _levelConfig;
    [SerializeField, Header("本地数据列表")]
    public List<LevelInfo> localLevelInfoData = new List<LevelInfo>();
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ChangeLocalData();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetData()
    {
        // Through GameData.SetString this encrypts and writes the whole GameData store again, not
        // just this entry.
        string jsonStr = JsonMapper.ToJson(localLevelInfoData);
        GameData._instance.SetString("LevelInfoConfigData", jsonStr);
    }

    public LevelInfo GetData(int index)
    {
        // An out-of-range index logs an error and returns null, so callers must check the result.
        if (index >= 0 && index < localLevelInfoData.Count)
        {
            return localLevelInfoData[index];
        }
        Debug.LogError("数据不存在");
        return null;
    }

    /// <summary>
    /// With the default -1 arguments the saved list is reloaded unchanged; a given level rewrites
    /// only the first entry.
    /// </summary>
    public void ChangeLocalData(int level = -1, int starsNum = -1, int myScore = -1)
    {
        string levelInfoStr = GameData._instance.GetString("LevelInfoConfigData", string.Empty);
        // GetString yields string.Empty when nothing is saved, and that starts seeding from the
        // config asset.
        if (levelInfoStr == string.Empty)
        {
            //读取Resources里面的原始数据
            localLevelInfoData = new List<LevelInfo>();
            for (int i = 0; i < _levelConfig._LevelInfo.Count; i++)
            {
                localLevelInfoData.Add(_levelConfig.GetInfo(i));
            }
            //将读取的原始数据本地保存
            if (localLevelInfoData.Count != 0)
            {
                string jsonStr = JsonMapper.ToJson(localLevelInfoData);
                GameData._instance.SetString("LevelInfoConfigData", jsonStr);
            }
        }
        else
        {
            //读取本地保存
            localLevelInfoData = new List<LevelInfo>();
            // Each saved entry must carry Index, Name, Score, StartNum and LevelIndex fields, and
            // each is read through ToString and then parsed.
            JsonData jsonDataInfo = JsonMapper.ToObject(levelInfoStr);  //解析

            for (int i = 0; i < jsonDataInfo.Count; i++)
            {
                LevelInfo levelInfo = new LevelInfo();
                if (level!=-1)
                {
                    // Entry 0 keeps its saved Index but takes its Name from saved entry level+1
                    // and its score, stars and level index from the arguments. Example: level 2,
                    // starsNum 3 and myScore 150 give entry 3's Name, Score 150, StartNum 3 and
                    // LevelIndex 2.
                    if (i==0)
                    {
                        levelInfo.Index = int.Parse(jsonDataInfo[i]["Index"].ToString());
                        levelInfo.Name = jsonDataInfo[level+1]["Name"].ToString();
                        levelInfo.Score = myScore;
                        levelInfo.StartNum = starsNum;
                        levelInfo.LevelIndex = level ;
                    }
                    else
                    {
                        levelInfo.Index = int.Parse(jsonDataInfo[i]["Index"].ToString());
                        levelInfo.Name = jsonDataInfo[i]["Name"].ToString();
                        levelInfo.Score = int.Parse(jsonDataInfo[i]["Score"].ToString());
                        levelInfo.StartNum = int.Parse(jsonDataInfo[i]["StartNum"].ToString());
                        levelInfo.LevelIndex = int.Parse(jsonDataInfo[i]["LevelIndex"].ToString());
                    }
                   
                }
                else
                {
                    levelInfo.Index = int.Parse(jsonDataInfo[i]["Index"].ToString());
                    levelInfo.Name = jsonDataInfo[i]["Name"].ToString();
                    levelInfo.Score = int.Parse(jsonDataInfo[i]["Score"].ToString());
                    levelInfo.StartNum = int.Parse(jsonDataInfo[i]["StartNum"].ToString());
                    levelInfo.LevelIndex = int.Parse(jsonDataInfo[i]["LevelIndex"].ToString());
                }

               
                localLevelInfoData.Add(levelInfo);
            }
        }
        SetData();
    }
}
