using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Talks to the game's server: every request is posted as {"data":{...}} and the reply text (or "error") goes to a callback.
/// rpc: 101 login, 102 score/record, 103 avatar, 104 redeem code, 105 rankings, 106 cross-promotion list, 107 nickname, 108 feedback.
/// </summary>
public class Net : MonoBehaviour
{
    public static Net _Instance;

    public delegate void WebRequestBack(string str);

    [Header("Server address; the GAME_SERVER_URL environment variable overrides it")]
    public string url = "http://127.0.0.1:8765/";

    [Header("Cross-promotion games (RecommendInfo)")]
    public List<TJGame> tJGame = new List<TJGame>();

    void Awake()
    {
        _Instance = this;
        string envUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(envUrl))
        {
            url = envUrl;
        }
        //the device id every request carries, made on the first run
        if (GameData._instance.GetString("deviceID", string.Empty) == string.Empty)
        {
            GameData._instance.SetString("deviceID", SystemInfo.deviceUniqueIdentifier);
        }
    }

    IEnumerator Start()
    {
        //one frame, so that Player.Start has made the first-run nickname
        yield return null;
        Login();
        GetTJGame();
    }

    /// <summary>
    /// Posts the JSON and calls back with the reply text, or "error" when there is no answer or an HTTP error
    /// </summary>
    public IEnumerator Send(string json, WebRequestBack back)
    {
        UnityWebRequest request = new UnityWebRequest(url, "POST");
        request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log("Net: " + request.error);
            back("error");
        }
        else
        {
            back(request.downloadHandler.text);
        }
        request.Dispose();
    }

    void Post<T>(T info, WebRequestBack back)
    {
        Dictionary<string, T> dataDic = new Dictionary<string, T>();
        dataDic.Add("data", info);
        StartCoroutine(Send(JsonMapper.ToJson(dataDic), back));
    }

    void LogReply(string str)
    {
        Debug.Log("Net reply: " + str);
    }

    void Login()
    {
        LoginJson login = new LoginJson();
        login.rpc = 101;
        login.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        login.avatarID = GameData._instance.GetInt("TouxiangID", 0);
        login.nickName = GameData._instance.GetString("PlayerID", string.Empty);
        Post(login, LogReply);
    }

    /// <summary>
    /// War mode: the player's tier, stars and points
    /// </summary>
    public void UploadScore()
    {
        UploadScoreJson upload = new UploadScoreJson();
        upload.rpc = 102;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        upload.level = UserData._instance.MyLevelInfo.LevelIndex;
        upload.startsNum = UserData._instance.MyLevelInfo.StartNum;
        upload.score = UserData._instance.MyLevelInfo.Score;
        upload.type = 0;
        Post(upload, LogReply);
    }

    /// <summary>
    /// Endless mode: the new record in meters, on board 1 (the one RankingsDlg shows with EndlessMaxScore)
    /// </summary>
    public void UploadTime(int score)
    {
        UploadScoreJson upload = new UploadScoreJson();
        upload.rpc = 102;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        upload.level = UserData._instance.MyLevelInfo.LevelIndex;
        upload.startsNum = UserData._instance.MyLevelInfo.StartNum;
        upload.score = score;
        upload.type = 1;
        Post(upload, LogReply);
    }

    public void UploadTouxiang()
    {
        UploadTouxiang upload = new UploadTouxiang();
        upload.rpc = 103;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        upload.avatarID = GameData._instance.GetInt("TouxiangID", 0);
        Post(upload, LogReply);
    }

    /// <summary>
    /// Checks a redeem code; the answer is shown on NoticeTip
    /// </summary>
    public void RCInfo(string code)
    {
        RedeemCodeInfo info = new RedeemCodeInfo();
        info.rpc = 104;
        info.deviceId = GameData._instance.GetString("deviceID", string.Empty);
        info.code = code;
        Post(info, RCInfoBack);
    }

    void RCInfoBack(string str)
    {
        if (str == "error")
        {
            NoticeTip._instance.ShowTip("网络连接失败!");
            return;
        }
        JsonData msgs = JsonMapper.ToObject(str)["msgs"];
        if (msgs["result"].ToString() == "1")
        {
            NoticeTip._instance.ShowTip("兑换成功!");
        }
        else
        {
            NoticeTip._instance.ShowTip(msgs["error"].ToString());
        }
    }

    void GetTJGame()
    {
        TJGamge request = new TJGamge();
        request.rpc = 106;
        Post(request, TJGameBack);
    }

    void TJGameBack(string str)
    {
        if (str == "error")
        {
            return;
        }
        JsonData gameLists = JsonMapper.ToObject(str)["msgs"]["gameLists"];
        tJGame = new List<TJGame>();
        for (int i = 0; i < gameLists.Count; i++)
        {
            TJGame game = new TJGame();
            game.gemeURL = gameLists[i]["gemeURL"].ToString();
            game.smallimages = gameLists[i]["smallimages"].ToString();
            game.showTime = int.Parse(gameLists[i]["showTime"].ToString());
            tJGame.Add(game);
        }
    }
}
