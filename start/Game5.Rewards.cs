// The rewards' part of scene Game5: the 7-day sign-in RewardTip, shown at start as the designer leaves it (its
// OnEnable checks the day and offers that day's diamonds), the avatar pickers of the settings page and of SetTip
// (CheckTouxiang takes the avatar's index) and the labels of its switches, the redeem-code tip RedeemCodeTip (no
// code opens it: a settings button does), the top bar's video buttons (ShowCoinInfo) and the FPS counter.
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        static partial void Rewards()
        {
            var reward = Single("RewardTip");
            Scene.At("Canvas_UI/RewardTip", true);
            Scene.Method(reward, "GetReward", "Canvas_UI/RewardTip/GetBtn/GetReward");
            Scene.Method(reward, "WatchGet", "Canvas_UI/RewardTip/GetBtn/WatchGet");
            Scene.Method(reward, "Close", "Canvas_UI/RewardTip/Close");
            // the designer's labels: each day's diamonds on its "today" mark, the two ways to take them
            for (int i = 0; i < 7; i++)
                Scene.At($"Canvas_UI/RewardTip/current{i}/Text").AddComponent<Text>().text = $"第{i + 1}天 钻石{20 + 10 * i}";
            Scene.At("Canvas_UI/RewardTip/GetBtn/GetReward/Text").AddComponent<Text>().text = "领取";
            Scene.At("Canvas_UI/RewardTip/GetBtn/WatchGet/Text").AddComponent<Text>().text = "看视频领取";

            // the settings switches show the state they are in: the "Off" button is up while the music is on
            foreach (var (name, label) in new[] { ("Bgm", "音乐"), ("Sound", "音效"), ("Shock", "震动") })
            {
                Scene.At($"Canvas_UI/SetDlg/{name}BtnOff/Text").AddComponent<Text>().text = label + " 开";
                Scene.At($"Canvas_UI/SetDlg/{name}BtnOn/Text").AddComponent<Text>().text = label + " 关";
            }
            var setDlg = (SetDlg)Single("SetDlg");
            var setTip = (SetTip)Single("SetTip");
            for (int i = 0; i < 8; i++)
            {
                int index = i;
                Scene.At("Canvas_UI/SetDlg/Touxiang" + i).AddComponent<Button>().onClick.AddListener(() => setDlg.CheckTouxiang(index));
                Scene.At("Canvas_UI/SetTip/Touxiang" + i).AddComponent<Button>().onClick.AddListener(() => setTip.CheckTouxiang(index));
            }

            var redeem = Single("RedeemCodeTip");
            Input("Canvas_UI/RedeemCodeTip/inputField");
            Scene.At("Canvas_UI/RedeemCodeTip/tip/Text").AddComponent<Text>().text = "请输入兑换码!";
            foreach (var name in new[] { "CloseBtn", "OKBtn" })
                ClickList(redeem, "Canvas_UI/RedeemCodeTip/" + name);
            Scene.At("Canvas_UI/SetDlg/RedeemCodeBtn").AddComponent<Button>().onClick.AddListener(() => redeem.gameObject.SetActive(true));

            var coins = Scene.Add("Canvas_UI/CoinObj", "ShowCoinInfo");
            Scene.Method(coins, "ShowAdforDiamond");
            Scene.Method(coins, "ShowAdforXin");

            Scene.Add("Canvas_UI/ShowFPS", "ShowFPS");
        }
    }
}
