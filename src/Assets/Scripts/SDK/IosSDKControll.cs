/*
 * Binds to native functions linked into the iOS player and exposes them through a lazily created
 * singleton, alongside the Android wrapper. No handle is kept, so each method calls straight into
 * native code without an Init check. Callbacks are stored on SDKTool as on Android. The
 * string-taking Is... methods turn the text "true" or "false" into SDKTool's cached availability
 * flags and ignore any other text.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace SDK
{
    public class IosSDKControll
    {
        private static IosSDKControll ins = null;

        public static IosSDKControll Ins
        {
            get
            {
                if (ins==null)
                {
                    ins = new IosSDKControll();
                }
                return ins;
            }

        }

        /// <summary>
        /// "__Internal" makes the runtime look up each extern in the app binary itself, so every
        /// declared name must match an exported native function. A missing one fails only when it
        /// is first called.
        /// </summary>
        [DllImport("__Internal")]
        private static  extern void init();

        [DllImport("__Internal")]
        private static extern void showAd(string type, string adid);

        [DllImport("__Internal")]
        private static extern void pay(string type ,int id);

        [DllImport("__Internal")]
        private static extern void hideAd(string type, string sceneType);

        [DllImport("__Internal")]
        private static extern void login(string type);

        [DllImport("__Internal")]
        private static extern void loginOut(string type);

        /// <summary>
        /// Takes no arguments, unlike the Android version, which sends a duration and an on/off
        /// flag.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void vibrations();

        [DllImport("__Internal")]
        private static extern void jumpShop(string type);

        [DllImport("__Internal")]
        private static extern void uMStatistics(int id ,string scene);

        [DllImport("__Internal")]
        private static extern void adjustStatistics(string id);

        [DllImport("__Internal")]
        private static extern void share(string type);

        [DllImport("__Internal")]
        private static extern void invitationFriend(string type);

        [DllImport("__Internal")]
        private static extern void trackStatistics(string type);

        /// <summary>
        /// Restore stores its action in SDKTool.payCallback, the same field Pay uses. A restore and
        /// a purchase pending at once would therefore replace each other's action.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void restorePurchase(string type, int id);



        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            init();
        }

        /// <summary>
        /// Only a type and an ad id are sent; there is no scene-type overload in this wrapper.
        /// </summary>
        public void ShowAd(string type, string adid,System.Action ac = null)
        {
            UnityEngine.Debug.Log("ShowAd----> type:"+type+ "  adid:"+ adid);
            if (ac!=null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            showAd(type, adid);
        }

        public void HideAd(string type, string sceneType)
        {
            UnityEngine.Debug.Log("HideAd----> type:" + type + "  sceneType:"+ sceneType);
            hideAd(type, sceneType);
        }

        public void Pay(string type, int id,System.Action ac = null)
        {
            UnityEngine.Debug.Log("Pay----> type:" + type + "  id:" + id);
            if (ac!=null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                pay(type, id);
            }
        }

        /// <summary>
        /// Uses the Pay log label and, like Pay, parks the action in payCallback before calling
        /// restorePurchase.
        /// </summary>
        public void RestorePurchase(string type, int id, System.Action ac = null)
        {
            UnityEngine.Debug.Log("Pay----> type:" + type + "  id:" + id);
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                restorePurchase(type, id);
            }

        }

        public void Login(string type)
        {
            UnityEngine.Debug.Log("Login----> type:" + type);
            login(type);
        }

        public void LoginOut(string type)
        {
            UnityEngine.Debug.Log("LoginOut----> type:" + type);
            loginOut(type);
        }

        public void Share(string type,System.Action ac)
        {
            UnityEngine.Debug.Log("Share----> type:" + type);
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.shareCallback = ac;
            }
            share(type);
        }

        public void InvitationFriend(string type, System.Action ac)
        {
            UnityEngine.Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }

        public void UMStatistics(int id,string scene)
        {
            UnityEngine.Debug.Log("UMStatistics----> id:" + id);
            uMStatistics(id, scene);
        }

        public void AdjustStatistics(string id)
        {
            UnityEngine.Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }

        public void TrackStatistics(string type)
        {
            UnityEngine.Debug.Log("TrackStatistics----> id:" + type);
            trackStatistics(type);
        }

        public void Vibrations()
        {
            UnityEngine.Debug.Log("Vibrations---->");
            vibrations();
        }

        public void JumpShop(string type)
        {
            UnityEngine.Debug.Log("JumpShop---->  type："+type);
            jumpShop(type);
        }

        /// <summary>
        /// Takes a flag as a string. Only the exact lowercase "true" or "false" changes isBanner;
        /// "True" or an empty string leaves the cached value as it was.
        /// </summary>
        public void IsBanner(string str)
        {
            UnityEngine.Debug.Log("IsBanner----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isBanner = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isBanner = false;
            }
        }

        public void IsInterstitial(string str)
        {
            UnityEngine.Debug.Log("IsInterstitial----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isInterstitial = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isInterstitial = false;
            }
        }

        public void IsVideo(string str)
        {
            UnityEngine.Debug.Log("IsVideo----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isVideo = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isVideo = false;
            }
        }

        public void IsScreenVide(string str)
        {
            UnityEngine.Debug.Log("IsScreenVide----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isScreenVide = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isScreenVide = false;
            }
        }

        public void IsFPS(string str)
        {
            UnityEngine.Debug.Log("IsFPS----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isFPS = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isFPS = false;
            }
        }

        /// <summary>
        /// Same string-to-flag rule as above, here for isNetwork.
        /// </summary>
        public void IsNetwork(string str)
        {
            UnityEngine.Debug.Log("IsNetwork----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isNetwork = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isNetwork = false;
            }
        }
    }
}
