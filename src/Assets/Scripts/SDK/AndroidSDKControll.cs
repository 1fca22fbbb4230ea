/*
 * Wraps a Java class on Android and forwards ads, payments, login, sharing, analytics, store links
 * and vibration to its static methods. Access goes through a lazily created singleton. Init must
 * run first to create the class handle; until then every method logs and returns without calling
 * Java. ShowAd, Pay, Share and InvitationFriend store a non-null caller action on the SDKTool
 * instance, where the matching Callback method later runs it. The Is... queries read a flag from
 * Java, cache it on SDKTool and return the cached value; without the handle they return that field
 * unchanged.
 */
using UnityEngine;

namespace SDK
{
    class AndroidSDKControll
    {

        /// <summary>
        /// The Ins getter builds this shared instance on first use, and nothing here ever resets
        /// it.
        /// </summary>
        private static AndroidSDKControll ins = null;

        public static AndroidSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                return ins;
            }
        }

        /// <summary>
        /// Handle to the Java class. It stays null until Init runs, and every method below checks
        /// it before calling across.
        /// </summary>
        AndroidJavaClass jc;

        public void Init()
        {
            UnityEngine.Debug.Log("初始化安卓sdk....");
            // Resolves the Java class by its fully qualified name. The name must match the class
            // shipped in the Android plugin exactly.
            jc = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }

        /// <summary>
        /// This overload also sends a scene type. Both overloads call the Java method showAd, so
        /// the Java side needs a three-string version and a two-string version.
        /// </summary>
        public void ShowAd(string type,string adid,string sceneType, System.Action ac = null)
        {
            UnityEngine.Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            if (ac!= null)
            {
                UnityEngine.Debug.Log("添加回调....");
                // This overwrites any callback still pending from an earlier ad, so only the
                // latest request gets its action run. A null action leaves the previous one in
                // place.
                SDKTool._instan.adCallback = ac;
            }
            jc.CallStatic("showAd",type, adid, sceneType);
        }

        public void ShowAd(string type, string adid, System.Action ac = null)
        {
            UnityEngine.Debug.Log("ShowAd----> type :"+type+"  adid :"+ adid);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            jc.CallStatic("showAd", type, adid);
        }

        public void HideAd(string type,string sceneType)
        {
            UnityEngine.Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("hideAd", type, sceneType);
        }

        /// <summary>
        /// SDKTool.CallbackPay later runs and clears the stored action depending on the result
        /// string Java sends.
        /// </summary>
        public void Pay(string type, int id,System.Action ac = null)
        {
            UnityEngine.Debug.Log("Pay----> type :" + type + "  id :" + id);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                jc.CallStatic("pay", type, id);
            }
        }

        public void Login(string type)
        {
            UnityEngine.Debug.Log("Login----> type :" + type);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("login", type);
        }

        public void LoginOut(string type)
        {
            UnityEngine.Debug.Log("LoginOut----> type :" + type);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
             jc.CallStatic("loginOut", type);
        }

        public void Share(string type,System.Action ac = null)
        {
            UnityEngine.Debug.Log("Share----> type :" + type);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.shareCallback = ac;
            }

            jc.CallStatic("share", type);
        }

        public void InvitationFriend(string type, System.Action ac)
        {
            UnityEngine.Debug.Log("InvitationFriend----> type :" + type);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                UnityEngine.Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }

            jc.CallStatic("invitationFriend", type);
        }

        /// <summary>
        /// Analytics calls pass their arguments straight through. The method name strings, such as
        /// uMStatistics, follow the Java side's spelling, not the C# names.
        /// </summary>
        public void UMStatistics(int id,string scene)
        {
            UnityEngine.Debug.Log("UMStatistics----> id :" + id + "  scene :" + scene);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("uMStatistics", id, scene);
        }

        /// <summary>
        /// The Firebase and FB variants send the id followed by the same four strings, in the same
        /// order.
        /// </summary>
        public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            UnityEngine.Debug.Log("FirebaseStatistics----> id :" + id);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            UnityEngine.Debug.Log("fBStatistics----> id :" + id);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        public void TrackStatistics(string str)
        {
            UnityEngine.Debug.Log("TrackStatistics----> str :" + str);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("trackStatistics", str);
        }

        public void AdjustStatistics(string id)
        {
            UnityEngine.Debug.Log("AdjustStatistics----> id :" + id);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("adjustStatistics", id);
        }

        /// <summary>
        /// Asks Java to run its own exit handling. Nothing on the C# side changes here.
        /// </summary>
        public void Exit()
        {
            UnityEngine.Debug.Log("Exit---->");
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("doExit");
        }

        /// <summary>
        /// Queries Java synchronously with CallStatic&lt;bool&gt;, stores the answer in
        /// SDKTool.isExit and returns that field. SDKTool's own IsExit reads the same field after
        /// this call.
        /// </summary>
        public bool IsExit()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isExit;
            }
           SDKTool._instan.isExit =  jc.CallStatic<bool>("isExit");
            UnityEngine.Debug.Log("IsExit---->"+ SDKTool._instan.isExit);

            return SDKTool._instan.isExit;
        }

        public bool IsBanner()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isBanner;
            }
            SDKTool._instan.isBanner= jc.CallStatic<bool>("isBanner");
            UnityEngine.Debug.Log("IsBanner---->" + SDKTool._instan.isBanner);

            return SDKTool._instan.isBanner;
        }

        public bool IsInterstitial()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isInterstitial;
            }
            SDKTool._instan.isInterstitial = jc.CallStatic<bool>("isInterstitial");
            UnityEngine.Debug.Log("IsInterstitial---->" + SDKTool._instan.isInterstitial);

            return SDKTool._instan.isInterstitial;
        }

        public bool IsVideo()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isVideo;
            }
            SDKTool._instan.isVideo = jc.CallStatic<bool>("isVideo");
            UnityEngine.Debug.Log("IsVideo---->" + SDKTool._instan.isVideo);

            return SDKTool._instan.isVideo;
        }

        public bool IsScreenVide()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isScreenVide;
            }
            // Some Java names differ from the C# names: isScreenVideo here and getIsNetwork below.
            // Keep these strings tied to the Java side when renaming methods.
            SDKTool._instan.isScreenVide = jc.CallStatic<bool>("isScreenVideo");
            UnityEngine.Debug.Log("IsScreenVide---->" + SDKTool._instan.isScreenVide);

            return SDKTool._instan.isScreenVide;
        }

        public bool IsFPS()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isFPS;
            }
            SDKTool._instan.isFPS = jc.CallStatic<bool>("isFPS");
            UnityEngine.Debug.Log("IsFPS---->" + SDKTool._instan.isFPS);

            return SDKTool._instan.isFPS;
        }

        public bool IsNetwork()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return SDKTool._instan.isNetwork;
            }
            SDKTool._instan.isNetwork = jc.CallStatic<bool>("getIsNetwork");
            UnityEngine.Debug.Log("IsNetwork---->" + SDKTool._instan.isNetwork);
            return SDKTool._instan.isNetwork;
        }

        public void JumpShop(string type)
        {
            UnityEngine.Debug.Log("JumpShop----> type:" + type);
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpShop", type);
        }

        public void JumpApk(string url)
        {
            UnityEngine.Debug.Log("JumpApk---->");
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpApk", url);
        }

        public void JumpWebView(string url)
        {
            UnityEngine.Debug.Log("JumpWebView---->");
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpWebView", url);
        }

        public void Vibrations(int time, bool isVibrations)
        {
            UnityEngine.Debug.Log("Vibrations---->");
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            // The Java method is getVibrations. It receives time and isVibrations unchanged, and
            // SDKTool defaults them to 50 and true.
            jc.CallStatic("getVibrations", time, isVibrations);
        }

        public void GetAppVersion()
        {
            if (jc == null)
            {
                UnityEngine.Debug.Log("控制器为空....");
                return;
            }
            // Writes the returned string directly into SDKTool's version Text, so that field must
            // be assigned in the scene before this runs.
            SDKTool._instan.version.text = jc.CallStatic<string>("getAppVersion");
            UnityEngine.Debug.Log("GetAppVersion---->" + SDKTool._instan.version.text);
        }


    }
}
