/*
 * Keeps int, float and string values in three in-memory dictionaries and stores all of them as one
 * encrypted string under the PlayerPrefs key "GameData". The single instance is created on first
 * access to _instance, and its constructor decrypts that string and splits it back into the
 * dictionaries. Every Set call updates a dictionary and then rewrites the whole encrypted string,
 * while Get calls read only the dictionaries. Booleans are kept as text in the string dictionary,
 * and a separate plain "myTime" entry sits outside the encrypted store.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData
{
    public static GameData _instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameData();
            }
            return s_Instance;
        }
    }
    static GameData s_Instance = null;

    /// <summary>
    /// 构造函数中解析字符串到字典
    /// </summary>
    private GameData()
    {
        // The key is the first eight characters of the device identifier, so it differs between
        // devices; Substring throws if the identifier is shorter than eight characters.
        _encryptKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 8);

        string sourceStr = StringEncryption.DecryptDES(PlayerPrefs.GetString(_key, null), _encryptKey);   //解密后的数据

        _dictIntData = new Dictionary<string, int>();
        _dictFloatData = new Dictionary<string, float>();
        _dictStrData = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(sourceStr))
        {
            // Records are split on "|*|" and fields on "|#|", and each record must be type, key,
            // value: "1|#|lives|#|3" becomes int lives = 3. RemoveEmptyEntries drops an empty
            // value, so a record like "2|#|k|#|" has only two parts and is skipped.
            string[] bigDelimiterStr = sourceStr.Split(new string[] { _bigDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in bigDelimiterStr)
            {
                string[] keyValueStr = item.Split(new string[] { _smallDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
                if (keyValueStr.Length != 3)
                {
                    continue;
                }

                // Type tag 1 is int, 2 is string and 3 is float; other tags are ignored. Add
                // throws on a repeated key, but Save writes each dictionary key only once.
                if (keyValueStr[0] == "1")
                {
                    _dictIntData.Add(keyValueStr[1], int.Parse(keyValueStr[2]));
                }
                else if (keyValueStr[0] == "2")
                {
                    _dictStrData.Add(keyValueStr[1], keyValueStr[2]);
                }
                else if (keyValueStr[0] == "3")
                {
                    _dictFloatData.Add(keyValueStr[1], float.Parse(keyValueStr[2]));
                }
            }
        }
    }
    /// <summary>
    /// 执行存档操作
    /// </summary>
    public void Save()
    {
        // _needSave stays false until a setter runs, so a Save call before any Set writes nothing.
        if (!_needSave)
        {
            return;
        }

        // Writes ints, then strings, then floats, adding the separator only after text exists so
        // that none leads. Example: int a=1 and string b=x give "1|#|a|#|1|*|2|#|b|#|x".
        string sourceStr = string.Empty;

        //将字典写入字符串,字符串结构:std1|#|key|#|value|*|std2|#|key|#|value|*|。。。。。。。。。      
        if (_dictIntData != null)
        {
            foreach (var item in _dictIntData)
            {
                if (!string.IsNullOrEmpty(sourceStr))
                {
                    sourceStr += _bigDelimiter;
                }

                sourceStr += "1" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        if (_dictStrData != null)
        {
            foreach (var item in _dictStrData)
            {
                if (!string.IsNullOrEmpty(sourceStr))
                {
                    sourceStr += _bigDelimiter;
                }

                sourceStr += "2" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        if (_dictFloatData != null)
        {
            foreach (var item in _dictFloatData)
            {
                if (!string.IsNullOrEmpty(sourceStr))
                {
                    sourceStr += _bigDelimiter;
                }

                sourceStr += "3" + _smallDelimiter + item.Key + _smallDelimiter + item.Value;
            }
        }

        //加密生成的数据，同时使用PlayerPrefabs存储数据
        string saveValue = StringEncryption.EncryptDES(sourceStr, _encryptKey);
        // The whole store replaces the previous value, and PlayerPrefs.Save writes it to disk.
        PlayerPrefs.SetString(_key, saveValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Inserts or overwrites the value, then saves the entire store at once. Keys are separate for
    /// each type, so the same key can hold an int and a string.
    /// </summary>
    public void SetInt(string key, int value)
    {
        if (_dictIntData.ContainsKey(key))
        {
            _dictIntData[key] = value;
        }
        else
        {
            _dictIntData.Add(key, value);
        }

        _needSave = true;
        Save();

    }
    /// <summary>
    /// Reads only the in-memory dictionary and returns defaultValue when the key is absent.
    /// </summary>
    public int GetInt(string key, int defaultValue = 0)
    {
        int result = defaultValue;
        if (_dictIntData.ContainsKey(key))
        {
            result = _dictIntData[key];
        }

        return result;
    }

    public void SetString(string key, string value)
    {
        if (_dictStrData.ContainsKey(key))
        {
            _dictStrData[key] = value;
        }
        else
        {
            _dictStrData.Add(key, value);
        }

        _needSave = true;
        Save();
    }
    public string GetString(string key, string defaultValue)
    {
        string result = defaultValue;
        if (_dictStrData.ContainsKey(key))
        {
            result = _dictStrData[key];
        }

        return result;
    }

    public void SetFloat(string key, float value)
    {
        if (_dictFloatData.ContainsKey(key))
        {
            _dictFloatData[key] = value;
        }
        else
        {
            _dictFloatData.Add(key, value);
        }

        _needSave = true;
        Save();
    }
    public float GetFloat(string key, float defaultValue)
    {
        float result = defaultValue;
        if (_dictFloatData.ContainsKey(key))
        {
            result = _dictFloatData[key];
        }

        return result;
    }

    /// <summary>
    /// Also deletes every other PlayerPrefs key, including myTime. The encrypted store is written
    /// again on the next Set.
    /// </summary>
    public void ClearData()
    {
        _dictIntData.Clear();
        _dictFloatData.Clear();
        _dictStrData.Clear();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    private Dictionary<string, int> _dictIntData;   //int类型数据
    private Dictionary<string, float> _dictFloatData;   //float类型数据
    private Dictionary<string, string> _dictStrData;    //string类型数据

    private string _encryptKey;    //密钥
    private bool _needSave;     //是否需要存档
    private const string _key = "GameData";     //数据key

    private const string _bigDelimiter = "|*|";     //大增量，即第一层分隔符
    private const string _smallDelimiter = "|#|";   //小增量，第二层分隔符
    public void SetBool(string key, bool value)
    {
        // Stored as "True" or "False" in the string dictionary, so GetString on this key returns
        // that text, and the key cannot also hold a separate string.
        _dictStrData[key] = value.ToString();
        _needSave = true;
        Save();
    }

    public bool GetBool(string key, bool defauleValue = false)
    {

       return GetBool2(key, defauleValue);
    }

    public bool GetBool2(string key, bool defauleValue = false)
    {
        string result = null;
        if (_dictStrData.TryGetValue(key, out result))
        {
            // bool.Parse accepts only true or false text, in any case, and throws on any other
            // string stored under this key by SetString.
            return bool.Parse(result);
        }

        return defauleValue;
    }

    string myTime = "myTime";
    /// <summary>
    /// Kept as its own unencrypted PlayerPrefs entry outside the dictionaries; GetTime returns an
    /// empty string when nothing has been saved.
    /// </summary>
    public void SaveTime(string _myTime)
    {
        PlayerPrefs.SetString(myTime, _myTime);
    }
    public string GetTime
    {
        get
        {
            return PlayerPrefs.GetString(myTime);
        }
    }
}
