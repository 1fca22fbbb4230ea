/*
 * Drives one ball-skin button in the theme shop: it shows whether the skin with ballID is owned,
 * marks it when it is the chosen or previewed skin, and offers coin, piece or video unlocks.
 * Ownership is a GameData bool under "Player" plus ballID, and video progress is an int under
 * "Watch" plus ballID. Both keys are built in OnEnable, and the handlers read them. UserData holds
 * the shared currentBallID (preview), chooseBallID and reallyBallID, and Update mirrors them into
 * this button's markers every frame. BtnClick previews the skin and, for an unowned one, wires the
 * coin and video buttons to PayForCoin and PatForWatch2. Each successful unlock marks the skin
 * owned, selects it, applies its texture and explosion colour, and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TypeBallBtn : MonoBehaviour {
    [Header("球的ID")]
    public int ballID;
    [Header("球的信息")]
    public RoleInfo info;
    /// <summary>
    /// GameData key of this skin's ownership flag, "Player" followed by ballID; built in OnEnable.
    /// </summary>
    private string _name;
    /// <summary>
    /// GameData key of this skin's watched-video count, "Watch" followed by ballID.
    /// </summary>
    private string _watch;
    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID;
    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID;
    [Header("展示的球")]
    public GameObject showBall;
    [Header("是否拥有显示")]
    public List<GameObject> notHave;
    [Header("选择显示")]
    public GameObject choose;
    [Header("预览显示")]
    public GameObject current;
    [Header("选中未拥有的球球时显示的购买按钮")]
    public Button payJiesuoBtn;
    [Header("金币解锁按钮蒙板")]
    public GameObject coinMengban;
    [Header("购买选中球球的价格显示")]
    public Text payPriceText;
    /// <summary>
    /// Videos watched toward the unlock, from 0 to 2; the second video unlocks the skin.
    /// </summary>
    [Header("已经观看视频次数")]
    public int watchTimes;
    [Header("视频解锁进度条显示")]
    public Image slider;
    [Header("视频解锁次数显示")]
    public Text times;
    [Header("选中为拥有的球球时显示看视频解锁的按钮")]
    public Button payWatchBtn;
    [Header("视频解锁按钮蒙版")]
    public GameObject watchMengban;

    /// <summary>
    /// Each time the button is enabled, both unlock buttons are hidden and disabled with their
    /// masks shown. The not-owned overlays and video progress are then shown only when the
    /// ownership flag is false.
    /// </summary>
    private void OnEnable()
    {
        TypeDlg._instance.HaveShow.SetActive(true);
        _name = "Player" + ballID.ToString();
        _watch = "Watch" + ballID.ToString();
        // info supplies the coin Price; RoleInfo is indexed directly by ballID.
        info = ConfigList._instance.RoleConfig._RoleInfo[ballID];
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        if (GameData._instance.GetBool(_name, false))
        {
            foreach (GameObject i in notHave)
            {
                i.SetActive(false);
            }
        }
        else
        {
            foreach(GameObject i in notHave)
            {
                i.SetActive(true);
            }
            watchTimes = GameData._instance.GetInt(_watch, 0);
            // Divides by 2.0f so the result is a float: one video watched gives fillAmount 0.5 and
            // text "1/2".
            slider.fillAmount = watchTimes / 2.0f ;
            times.text = watchTimes.ToString() + "/" + 2.ToString();
        }
    }
    /// <summary>
    /// Repeats the button reset, hides both markers and paints the display ball with this skin's
    /// texture; from then on Update drives the markers.
    /// </summary>
    private void Start()
    {
        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        choose.SetActive(false);
        current.SetActive(false);
        chooseBallID = UserData._instance.chooseBallID;
        currentBallID = UserData._instance.currentBallID;
        showBall.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[ballID];
    }
    /// <summary>
    /// Polls the shared IDs every frame so this button's markers follow selection changes made by
    /// any other button.
    /// </summary>
    private void Update()
    {
        currentBallID = UserData._instance.currentBallID;
        chooseBallID = UserData._instance.chooseBallID;
        if (chooseBallID == ballID)
        {
            choose.SetActive(true);
        }
        else
        {
            choose.SetActive(false);
        }
        if(currentBallID == ballID)
        {
            current.SetActive(true);
        }
        else
        {
            current.SetActive(false);
        }
    }
    /// <summary>
    /// Every click makes this skin the preview. An owned skin also becomes chooseBallID and
    /// reallyBallID, while an unowned one shows its price and both unlock buttons. The ball texture
    /// and explosion colour use reallyBallID and chooseBallID, so previewing an unowned skin leaves
    /// the last owned skin on the ball.
    /// </summary>
    public void BtnClick()
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        TypeDlg._instance.randomBall.SetActive(false);
        UserData._instance.currentBallID = ballID;
        TypeDlg._instance.PlayAnim(true);
        if (GameData._instance.GetBool(_name, false))
        {
            UserData._instance.isRandom = false;
            foreach (GameObject i in notHave)
            {
                i.SetActive(false);
            }
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;
            payWatchBtn.enabled = false;
            watchMengban.SetActive(true);
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            TypeDlg._instance.HaveShow.SetActive(true);
            payJiesuoBtn.gameObject.SetActive(false);
            payWatchBtn.gameObject.SetActive(false);
        }
        else
        {
            payWatchBtn.enabled = true;
            watchMengban.SetActive(false);
            foreach (GameObject i in notHave)
            {
                i.SetActive(true);
            }
            payPriceText.text = info.Price.ToString();
            TypeDlg._instance.HaveShow.SetActive(false);
            payJiesuoBtn.gameObject.SetActive(true);
            payWatchBtn.gameObject.SetActive(true);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            // Listeners are cleared before adding, so repeated clicks do not stack handlers that
            // would each run on one press.
            payJiesuoBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            payJiesuoBtn.GetComponent<Button>().onClick.AddListener(PayForCoin);

            payWatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            payWatchBtn.GetComponent<Button>().onClick.AddListener(PatForWatch2);
            
        }
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        // All three IDs are written to GameData on every click, even when only the preview
        // changed.
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        // Explosion particles take their colour from ballBoomColors at the chosen skin's index.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        ConfigList._instance.RoleConfig.SaveData();
    }
    /// <summary>
    /// Spends 10 skin pieces to unlock this skin, but does nothing further when a different skin is
    /// previewed. With fewer than 10 pieces, the coin button is re-enabled and NoSkinTip opens. Its
    /// three buttons are rewired to this instance's GetSuipian, GetSkin and CloseTip.
    /// </summary>
    public void PayForSkin()
    {
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        AudioManager._instance.PlayAudioEffect("Btn", false);
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }
        
        if (UserData._instance.SkinNum < 10)
        {
            Debug.LogError("碎片不足...");
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            TypeDlg._instance.NoSkinTip.SetActive(true);
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.AddListener(GetSuipian);

            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.AddListener(GetSkin);

            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.AddListener(CloseTip);
        }
        else
        {
            // Example: 12 pieces become 2, and the new count is saved under "Skin" before the
            // ownership flag is set.
            UserData._instance.SkinNum -= 10;
            GameData._instance.SetInt("Skin", UserData._instance.SkinNum);
            GameData._instance.SetBool(_name, true);
            foreach (GameObject i in notHave)
            {
                i.SetActive(false);
            }
            UserData._instance.currentBallID = ballID;
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;
            UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
            GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
            GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
            ConfigList._instance.RoleConfig.SaveData();
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];

        }
    }
    /// <summary>
    /// Hides and disables both unlock buttons first. If another skin is previewed, it returns with
    /// them left hidden.
    /// </summary>
    public void PayForCoin()
    {
        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        AudioManager._instance.PlayAudioEffect("Btn", false);
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }
        
        // Example: with Price 500, a balance of 300 shows the coin tip and restores both buttons,
        // while a balance of 800 drops to 300 and unlocks the skin.
        if (UserData._instance.CoinNum < info.Price)
        {
            
            UIControl._instance.ShowTips(TipsId.CoinTip);
            TypeDlg._instance.HaveShow.SetActive(false);
            payJiesuoBtn.gameObject.SetActive(true);
            payWatchBtn.gameObject.SetActive(true);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            payWatchBtn.enabled = true;
            watchMengban.SetActive(false);
        }
        else
        {
            SDKTool._instan.UMStatistics((int)UmengId.Umeng_分享界面免广告解锁皮肤, "商店界面金币购买皮肤次数");
            UserData._instance.CoinNum -= info.Price;
            // The new coin balance is copied into AppData as well as UserData.
            AppData.Instance.CoinNum = UserData._instance.CoinNum;
            GameData._instance.SetBool(_name, true);
            // The reward popup is set to show only its Ball item, painted with this skin's
            // texture, with addNum 1.
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            OpenBoxTip._instance.addNum = 1;
            OpenBoxTip._instance.RewardT.text = "解锁皮肤";
            OpenBoxTip._instance.Skin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);
            OpenBoxTip._instance.Ball.SetActive(true);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(false);
            OpenBoxTip._instance.R_prop.SetActive(false);
            OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID];
            foreach (GameObject i in notHave)
            {
                i.SetActive(false);
            }
            UserData._instance.currentBallID = ballID;
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;
            UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
            GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
            GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
            ConfigList._instance.RoleConfig.SaveData();
            TypeDlg._instance.HaveShow.SetActive(true);
            payJiesuoBtn.gameObject.SetActive(false);
            payWatchBtn.gameObject.SetActive(false);
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            payWatchBtn.enabled = false;
            watchMengban.SetActive(true);
            Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        }
        

    }
    /// <summary>
    /// Disables and hides both unlock buttons, then plays a video ad and advances progress in the
    /// ad callback. A stored count of 0 becomes 1 and the buttons come back. Any other stored count
    /// becomes 2, which unlocks and selects the skin the same way a coin purchase does.
    /// </summary>
    public void PatForWatch2()
    {
        SDKTool._instan.UMStatistics((int)UmengId.UmengId_商店界面广告解锁皮肤, "商店界面广告解锁皮肤点击次数");

        AudioManager._instance.PlayAudioEffect("Btn", false);
        Debug.LogError("看一次视频...");

        payWatchBtn.enabled = false;
        watchMengban.SetActive(true);
        TypeDlg._instance.HaveShow.SetActive(true);
        payJiesuoBtn.gameObject.SetActive(false);
        payWatchBtn.gameObject.SetActive(false);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>

        {

            // The ad counters and MergeDlg badges are updated before any unlock work, whichever
            // branch follows.
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;

            // Progress is read back from GameData rather than from watchTimes, so the first video
            // still counts after the dialog is closed and reopened.
            if (GameData._instance.GetInt(_watch, 0) == 0)
            {
                GameData._instance.SetInt(_watch, 1);
                watchTimes = 1;
                slider.fillAmount = 0.5f;
                times.text = "1/2";
                payWatchBtn.enabled = true;
                // After the first video the shop returns to the not-owned layout, so the player
                // can watch the second video or pay coins.
                TypeDlg._instance.HaveShow.SetActive(false);
                payJiesuoBtn.gameObject.SetActive(true);
                payWatchBtn.gameObject.SetActive(true);
                watchMengban.SetActive(false);
                payJiesuoBtn.enabled = true;
                coinMengban.SetActive(false);
            }
            else
            {
                GameData._instance.SetInt(_watch, 2);
                watchTimes = 2;
                slider.fillAmount = 1;
                times.text = "2/2";
                // Setting the ownership flag here is what later makes OnEnable and BtnClick treat
                // the skin as owned.
                GameData._instance.SetBool(_name, true);
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "解锁皮肤";
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID];
                foreach (GameObject i in notHave)
                {
                    i.SetActive(false);
                }
                UserData._instance.currentBallID = ballID;
                UserData._instance.chooseBallID = ballID;
                UserData._instance.reallyBallID = ballID;

                UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
                GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
                GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
                GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
                ConfigList._instance.RoleConfig.SaveData();
                payJiesuoBtn.enabled = false;
                TypeDlg._instance.HaveShow.SetActive(true);
                payJiesuoBtn.gameObject.SetActive(false);
                payWatchBtn.gameObject.SetActive(false);
                coinMengban.SetActive(true);
                payWatchBtn.enabled = false;
                watchMengban.SetActive(true);
                Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
            }
        });

    }

    /// <summary>
    /// Plays a video ad. Its callback closes NoSkinTip and opens the reward popup with addNum 5 and
    /// only the Skin item visible.
    /// </summary>
    public void GetSuipian()
    {
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;

            TypeDlg._instance.NoSkinTip.SetActive(false);
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            OpenBoxTip._instance.addNum = 5;
            OpenBoxTip._instance.RewardT.text = "皮肤碎片5";
            OpenBoxTip._instance.Skin.SetActive(true);
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(false);
            OpenBoxTip._instance.R_prop.SetActive(false);
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);

        });

    }
    /// <summary>
    /// Closes the tip and, if this skin is the one previewed, grants and selects it without
    /// spending anything, then saves and calls CloseTip.
    /// </summary>
    public void GetSkin()
    {
        TypeDlg._instance.NoSkinTip.SetActive(false);
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // When another skin is previewed it returns with the tip closed and the coin button
        // disabled.
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }
        
        GameData._instance.SetBool(_name, true);
        foreach (GameObject i in notHave)
        {
            i.SetActive(false);
        }
        UserData._instance.currentBallID = ballID;
        UserData._instance.chooseBallID = ballID;
        UserData._instance.reallyBallID = ballID;
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        ConfigList._instance.RoleConfig.SaveData();
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);
        CloseTip();

    }
    
    /// <summary>
    /// Only hides NoSkinTip; PayForSkin wires it to CloseTipBtn and GetSkin also calls it.
    /// </summary>
    public void CloseTip()
    {
        TypeDlg._instance.NoSkinTip.SetActive(false);
    }
}
