/*
 * Scene singleton through which the game reaches ads, payments, login, sharing, analytics and
 * store links. Most public calls log and forward to the Android wrapper, whose Java handle Awake
 * creates. It also holds the state those calls share: availability flags refreshed by the Is...
 * queries, and one pending Action each for ad, pay, share and invite results. Native code reports
 * results by calling the Callback... methods with a string. On "true" these run the pending
 * action, and on "true" or "false" they clear it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SDK;
using DG.Tweening;

/// <summary>
/// SDK工具类
/// </summary>
public class SDKTool : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, and the wrapper classes read callbacks and flags through it. If the scene
    /// had a second SDKTool, whichever Awake ran last would own this reference.
    /// </summary>
    public static SDKTool _instan;
    [Header("版本号")]
    public Text version;

    [Header("是否渠道退出")]
    public bool isExit = false;
    [Header("是否有视频")]
    public bool isVideo = false;
    [Header("是否有插屏")]
    public bool isInterstitial = false;
    [Header("是否有横幅")]
    public bool isBanner = false;
    [Header("是否有全屏视频")]
    public bool isScreenVide = false;
    [Header("是否显示FPS")]
    public bool isFPS = false;
    [Header("是否联网")]
    public bool isNetwork = false;

    /// <summary>
    /// Pending result actions. A new request with a non-null action replaces the stored one, and
    /// the matching Callback method clears it after either outcome.
    /// </summary>
    public Action adCallback;

    public Action payCallback;

    public Action shareCallback;

    public Action invitationFriendCallback;

    /// <summary>
    /// Set when CallbackAd or CallbackNoGame receives "isiPhoneX"; nothing here sets it back to
    /// false.
    /// </summary>
    public bool IsIphoneXDevice = false;

    [Header("玩家数据")]
    public string playerData = "-1";


    /// <summary>
    /// The instance is stored before Init so the wrappers can reach SDKTool._instan as soon as
    /// calls begin. Another script calling SDK methods from its own Awake may run before this one.
    /// </summary>
    public void Awake()
    {
        _instan = this;
        AndroidSDKControll.Ins.Init();
       
    }

    public void Start()
    {
          
        
    }

     
    public  void ShowAd(string type, string adid, string sceneType ,System.Action ac = null)
    {
        UnityEngine.Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
       
        AndroidSDKControll.Ins.ShowAd(type, adid, sceneType, ac);
      
    }

    public void ShowAd(string type, string adid, System.Action ac = null)
    {
        UnityEngine.Debug.Log("ShowAd----> type :" + type + "  adid :" + adid );
       
            AndroidSDKControll.Ins.ShowAd(type, adid, ac);
      
    }

    /// <summary>
    /// sceneType defaults to empty, and that empty string is still sent to Java's hideAd.
    /// </summary>
    public void HideAd(string type, string sceneType= "")
    {
        UnityEngine.Debug.Log("HideAd----> type :" + type + "  sceneType :" + sceneType);
        AndroidSDKControll.Ins.HideAd(type, sceneType);

    }

    public void Pay(string type, int id, System.Action ac = null)
    {
        UnityEngine.Debug.Log("Pay----> type :" + type +"  id:"+id);
        AndroidSDKControll.Ins.Pay(type, id, ac);
    }

    public void RestorePurchase(string type, int id, System.Action ac = null)
    {
        UnityEngine.Debug.Log("RestorePurchase----> type :" + type + "  id:" + id);
    }

    public void Login(string type = "")
    {
        UnityEngine.Debug.Log("Login----> type :" + type);
        AndroidSDKControll.Ins.Login(type);
    }

    public void LoginOut(string type = "")
    {
        UnityEngine.Debug.Log("LoginOut----> type :" + type);
        AndroidSDKControll.Ins.LoginOut(type);
    }

    public void Share(string type = "",System.Action ac = null)
    {
        UnityEngine.Debug.Log("Share----> type :" + type);
        AndroidSDKControll.Ins.Share(type, ac);
    }

    public void InvitationFriend(string type = "", System.Action ac = null)
    {
        UnityEngine.Debug.Log("InvitationFriend----> type :" + type);
        AndroidSDKControll.Ins.InvitationFriend(type, ac);
    }

    public void UMStatistics(int id ,string scene = "")
    {
       
        AndroidSDKControll.Ins.UMStatistics(id, scene);
    }

    public void FirebaseStatistics(int id, string selectLevel,string fireLevel,string speedLevel,string coinNumber)
    {
        UnityEngine.Debug.Log("FirebaseStatistics----> id :" + id);
        AndroidSDKControll.Ins.FirebaseStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }

    public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        UnityEngine.Debug.Log("FBStatistics----> id :" + id);
        AndroidSDKControll.Ins.FBStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }

    public void TrackStatistics(string str)
    {
        AndroidSDKControll.Ins.TrackStatistics(str);
    }

    public void AdjustStatistics(string id)
    {
        UnityEngine.Debug.Log("AdjustStatistics----> id :" + id);
        AndroidSDKControll.Ins.AdjustStatistics(id);
    }

    public void ExitAndroid()
    {
        // Exit requests are ignored while one of the three run dialogs is open; otherwise the exit
        // confirmation tip is shown.
        if (UIControl._instance.GetDlgId() == DlgId.checkpointRunDlg || UIControl._instance.GetDlgId() == DlgId.runDlg || UIControl._instance.GetDlgId() == DlgId.RunIngDlg2)
        {
            return;
        }

        UIControl._instance.ShowTips(TipsId.ExitTip);

    }

    public void Exit()
    {
        UnityEngine.Debug.Log("Exit---->");
        AndroidSDKControll.Ins.Exit();
    }

    /// <summary>
    /// The wrapper call writes the fresh Java answer into isExit, or leaves it alone when there is
    /// no handle, before the field is returned. The other bool Is... queries here follow the same
    /// pattern.
    /// </summary>
    public bool IsExit()
    {
        UnityEngine.Debug.Log("Exit---->");
        AndroidSDKControll.Ins.IsExit();
        return isExit;
    }

    public bool IsVideo()
    {
        UnityEngine.Debug.Log("IsVideo---->");
        AndroidSDKControll.Ins.IsVideo();
        return isVideo;
    }
    public void IsVideo(string str)
    {
        UnityEngine.Debug.Log("IsVideo----> str:" + str);

    }

    public bool IsInterstitial()
    {
        UnityEngine.Debug.Log("IsInterstitial---->");
        AndroidSDKControll.Ins.IsInterstitial();
        return isInterstitial;
    }
    public void IsInterstitial(string str)
    {
        UnityEngine.Debug.Log("IsInterstitial----> str :" + str);
    }

    public bool IsBanner()
    {
        UnityEngine.Debug.Log("IsBanner---->");
        AndroidSDKControll.Ins.IsBanner();
        return isBanner;
    }
    public void IsBanner(string str)
    {
        UnityEngine.Debug.Log("IsBanner---->"+str);
    }

    public bool IsScreenVide()
    {
        UnityEngine.Debug.Log("IsScreenVide---->");
        AndroidSDKControll.Ins.IsScreenVide();
        return isScreenVide;
    }
    public void IsScreenVide(string str)
    {
        UnityEngine.Debug.Log("IsScreenVide----> str:" + str);
    }

    public bool IsFPS()
    {
        UnityEngine.Debug.Log("IsFPS---->");
        AndroidSDKControll.Ins.IsFPS();
        return isFPS;
    }

    public void IsFPS(string str)
    {
        UnityEngine.Debug.Log("IsFPS----> str:" + str);
    }

    public bool IsNetwork()
    {
        UnityEngine.Debug.Log("IsNetwork---->");
        AndroidSDKControll.Ins.IsNetwork();
        return isNetwork;
    }
    public void IsNetwork(string str)
    {
        UnityEngine.Debug.Log("IsNetwork----> str：" + str);
    }

    public void JumpShop(string type)
    {
        UnityEngine.Debug.Log("JumpShop----> type："+type);
        AndroidSDKControll.Ins.JumpShop(type);
    }

    public void JumpApk(string url)
    {
        UnityEngine.Debug.Log("JumpApk---->");
        AndroidSDKControll.Ins.JumpApk(url);
    }

    public void JumpWebView(string url)
    {
        UnityEngine.Debug.Log("JumpWebView---->");
        AndroidSDKControll.Ins.JumpWebView(url);
    }

    public void Vibrations(int time = 50, bool isVibrations = true)
    {

        AndroidSDKControll.Ins.Vibrations(time, isVibrations);
    }

    public void GetAppVersion()
    {
        UnityEngine.Debug.Log("GetAppVersion---->");
        AndroidSDKControll.Ins.GetAppVersion();
    }

    /// <summary>
    /// "true" runs and clears adCallback. "false" clears it without running it and sets
    /// Time.timeScale back to 1, restoring normal game speed. "isiPhoneX" only sets the device
    /// flag.
    /// </summary>
    public void CallbackAd(string str)
    {
        if (str == "true")
        {
            if (_instan.adCallback != null)
            {
                _instan.adCallback();
            }
            adCallback = null;
            UnityEngine.Debug.Log("广告播放成功---->");
        }
        if (str == "false")
        {
            Time.timeScale = 1;
            _instan.adCallback = null;
            UnityEngine.Debug.Log("广告播放失败---->");
        }
        if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }

    }

    /// <summary>
    /// Both outcomes call UIControl.CallBackNoGame; only the log text differs.
    /// </summary>
    public void CallbackNoGame(string str)
    {
        if (str == "true")
        {
            UIControl._instance.CallBackNoGame();
            UnityEngine.Debug.Log("广告播放成功---->");
        }
        if (str == "false")
        {
            UIControl._instance.CallBackNoGame();
            UnityEngine.Debug.Log("广告播放失败---->");
        }
        if (str == "isiPhoneX")
        {
            IsIphoneXDevice = true;
        }

    }



    /// <summary>
    /// On "false", the processing popup, if one has been created, switches to a failure message. It
    /// then closes itself after its frame countdown.
    /// </summary>
    public void CallbackPay(string str)
    {
        if (str == "true")
        {
            payCallback();
            payCallback = null;
            UnityEngine.Debug.Log("玩家支付成功---->");
        }
        if (str == "false")
        {
            payCallback = null;
            UnityEngine.Debug.Log("玩家支付失败---->");
            if (BuyTip._instance!= null)
            {
                BuyTip._instance.ShowInfo("支付失败...", true);
            }

        }
    }

    public void CallbackLoginData(string data)
    {
        playerData = data;
    }


    /// <summary>
    /// Same pattern as CallbackAd: the action runs only on "true" and is cleared on either result.
    /// </summary>
    public void CallbackShare(string str)
    {
        if (str == "true")
        {
            if (shareCallback != null)
            {
                shareCallback();
            }
            shareCallback = null;
            UnityEngine.Debug.Log("玩家分享成功---->");
        }
        if (str == "false")
        {
            shareCallback = null;
            UnityEngine.Debug.Log("玩家分享失败---->");
        }
    }
    /// <summary>
    /// The login result is only logged; no callback or field changes here.
    /// </summary>
    public void CallbackIsLogin(string str)
    {
        if (str == "true")
        {
            UnityEngine.Debug.Log("玩家登陆成功---->");
        }
        if (str == "false")
        {
            UnityEngine.Debug.Log("玩家登陆失败---->");
        }
    }

    public void CallbackInvitationFriend(string str)
    {
        if (str == "true")
        {
            if (invitationFriendCallback != null)
            {
                invitationFriendCallback();
            }
            invitationFriendCallback = null;
            UnityEngine.Debug.Log("玩家邀请成功---->");
        }
        if (str == "false")
        {
            invitationFriendCallback = null;
            UnityEngine.Debug.Log("玩家邀请失败---->");
        }

    }

}
