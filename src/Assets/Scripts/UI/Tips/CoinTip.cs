/*
 * Offers a coin exchange for watching a video. Both labels show an amount of 200 × getSpeed / 2.
 * After the ad, the shared reward tip is filled with that coin amount and this tip closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinTip : MonoBehaviour
{
    public Text coin;
    public Text coin_vip;

    private void OnEnable()
    {
        // 200 × getSpeed / 2 equals 100 × getSpeed; getSpeed 3 gives 300, formatted by SetNumGUI.
        // The normal and VIP labels show the same value.
        coin.text = "兑换+" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
        coin_vip.text = "兑换+" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 按钮监听方法
    /// </summary>
    /// <param name="btn">按钮</param>
    public void onBtnLisenter(Button btn)
    {
        //播放按钮音效
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "ReturnBtn":
                //播放按钮音效
                AudioManager._instance.PlayAudioEffect("Btn", false);
                //删除提示界面
                this.gameObject.SetActive(false);
                break;
            case "WatchBtn":
                //播放按钮音效
                AudioManager._instance.PlayAudioEffect("Btn", false);
                // The reward tip is shown first and then configured, and this tip hides itself
                // last; the amount stored in addNum matches the labels shown on enable.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 200 * AppData.Instance.getSpeed/2;
                    OpenBoxTip._instance.RewardT.text = "金币" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2);
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    this.gameObject.SetActive(false);
                    Debug.LogError("111111111");
                });
                break;
        }
    }
}
