// Stand-in for the device SDK (the Java class com.cloud.sdk.controls.SDKController on an Android device):
// ads, the purchase, statistics and queries. It answers as the device does, by sending messages back to the
// "SDKTool" object on a later frame: a shown rewarded or interstitial ad answers CallbackAd "true"; a purchase
// answers unpaid (CallbackPay "false") unless a test's own call set PayAnswer; the is* queries answer false.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public class DeviceSdk
    {
        public const string ClassName = "com.cloud.sdk.controls.SDKController";
        /// <summary>What a purchase answers; only a test sets it to "true".</summary>
        public static string PayAnswer = "false";
        static readonly Queue<(string method, string value)> answers = new Queue<(string, string)>();

        /// <summary>Puts the stand-in where the game's AndroidJavaClass finds it.</summary>
        public static void Install()
        {
            answers.Clear();
            PayAnswer = "false";
            Java.Register(ClassName, new DeviceSdk());
        }

        public void showAd(string type, string adid) => showAd(type, adid, "");
        public void showAd(string type, string adid, string sceneType)
        {
            if (type != "Banner") Answer("CallbackAd", "true");
        }
        public void hideAd(string type, string sceneType) { }
        public void pay(string type, int id) => Answer("CallbackPay", PayAnswer);

        public void uMStatistics(int id, string scene) => Debug.Log($"device: uMStatistics {id} {scene}");
        public void trackStatistics(string id) => Debug.Log($"device: trackStatistics {id}");
        public void getVibrations(int time, bool isVibrations) { }
        public void jumpWebView(string url) => Debug.Log($"device: opens {url}");
        public void doExit() => Application.Quit();

        public bool isExit() => false;
        public bool isBanner() => false;
        public bool isInterstitial() => false;
        public bool isVideo() => false;
        public bool isScreenVideo() => false;
        public bool isFPS() => false;
        public bool getIsNetwork() => false;
        public string getAppVersion() => "1.0";

        /// <summary>The device's answer reaches SDKTool on the next frame, as UnitySendMessage does.</summary>
        static void Answer(string method, string value)
        {
            answers.Enqueue((method, value));
            if (Object.IsNull(Courier.instance)) Courier.instance = new GameObject("[DeviceSdk]").AddComponent<Courier>();
        }

        class Courier : MonoBehaviour
        {
            internal static Courier instance;
            void Update()
            {
                while (answers.Count > 0)
                {
                    var (method, value) = answers.Dequeue();
                    GameObject.Find("SDKTool")?.SendMessage(method, value);
                }
            }
        }
    }
}
