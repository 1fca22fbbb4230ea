/*
 * Drives a seven-slot daily sign-in panel. When enabled it reads the stored login count and claim
 * flag, works out which slot is today, and shows one of three objects per slot (yiling, current or
 * notyet), plus the claim button when a claim is open. The slot index is (logInNum - 1) % 7, so
 * the strip starts over every seven login days. GetReward and WatchGet are the two claim paths:
 * both persist the claim flag, mark today's slot, fill OpenBoxTip with a diamond amount that rises
 * by 10 per slot, hide the button and open MergeDlg. Close deactivates the panel, so the next
 * activation rebuilds everything in OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardTip : MonoBehaviour
{
    #region Public Field
    /// <summary>
    /// Static handle assigned in Awake; if more than one RewardTip wakes, the last one to run Awake
    /// is the one stored here.
    /// </summary>
    public static RewardTip _Instance;
    public GameObject buttonList;
    public GameObject CoinObj;
    /// <summary>
    /// Claim button, shown only while today's slot is claimable and hidden again by either claim
    /// path.
    /// </summary>
    public GameObject GetBtn;
    /// <summary>
    /// Per-slot lists indexed together: the loops run to yiling.Count and index current and notyet
    /// with the same i, so those two lists need at least as many entries. After every layout pass
    /// or claim, exactly one of the three objects per slot is active.
    /// </summary>
    public List<GameObject> yiling;
    public List<GameObject> current;
    public List<GameObject> notyet;
    /// <summary>
    /// Read from UserData on enable and used as the key, not the value, when today's date is
    /// written.
    /// </summary>
    private string lastLogIn;
    /// <summary>
    /// Copy of the persisted "logInNum" counter; it is incremented only in the branch taken when
    /// CheckLastLogIn returns 1.
    /// </summary>
    private int _logInNum;
    /// <summary>
    /// Zero-based index of today's slot, (logInNum - 1) % 7. C# % keeps the sign of the left
    /// operand, so a count of 0 gives -1, 7 gives 6 and 8 wraps back to 0.
    /// </summary>
    private int currentNum;
    /// <summary>
    /// Copy of the persisted "getReward" flag: 0 while today's reward is unclaimed, 1 after either
    /// claim method runs.
    /// </summary>
    private int getReward;
    /// <summary>
    /// Set true in the CheckLastLogIn branch of OnEnable and false in the other branch.
    /// </summary>
    public bool firstDay;
    #endregion

    #region Function
    void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// Runs on every activation, so anything written by the claim methods or by a new day's login
    /// shows up whenever the panel is reopened.
    /// </summary>
    void OnEnable()
    {
        lastLogIn = UserData._instance.lastLogIn;
        getReward = GameData._instance.GetInt("getReward", 0);
        GetBtn.SetActive(false);
        _logInNum = GameData._instance.GetInt("logInNum", 0);
        // Initial layout with no current marker: slots up to and including currentNum show yiling,
        // later ones notyet. With a count of 0, currentNum is -1, so i <= currentNum never holds
        // and every slot shows notyet. Each branch below lays the strip out again.
        currentNum = (_logInNum - 1) % 7;
        for (int i = 0; i < yiling.Count; i++)
        {
            if (i <= currentNum)
            {
                yiling[i].SetActive(true);
                current[i].SetActive(false);
                notyet[i].SetActive(false);
            }
            else
            {
                yiling[i].SetActive(false);
                current[i].SetActive(false);
                notyet[i].SetActive(true);
            }
        }
        // When CheckLastLogIn returns 1, this branch resets the claim flag, advances the counter
        // and stores today's date. Any other result keeps the stored counter and only decides
        // whether the button shows.
        if (UserData._instance.CheckLastLogIn() == 1)
        {
            firstDay = true;
            getReward = 0;
            Debug.LogError("今天第一次登陆..." + _logInNum);
            // The flag is reset before the counter moves, so the new slot is claimable even when
            // the previous slot was claimed.
            GameData._instance.SetInt("getReward", 0);
            // Example: a stored count of 3 becomes 4, and currentNum moves from 2 to 3, giving
            // slots 0 to 2 yiling, slot 3 current and slots 4 to 6 notyet. From 7 the count
            // becomes 8 and currentNum wraps to 0, so slot 0 is current and every other slot shows
            // notyet.
            _logInNum++;
            GameData._instance.SetInt("logInNum", _logInNum);
            // Writes the date as yyyyMMdd, with the dashes stripped, under the key held in
            // lastLogIn.
            GameData._instance.SetString(lastLogIn, System.DateTime.Now.ToString("yyyy-MM-dd").Replace("-", string.Empty));

            currentNum = (_logInNum - 1) % 7;
            // Layout rule shared by every branch: slots before currentNum are yiling, currentNum
            // itself is current, and slots after it are notyet.
            for (int i = 0; i < yiling.Count; i++)
            {
                if (i < currentNum)
                {
                    yiling[i].SetActive(true);
                    current[i].SetActive(false);
                    notyet[i].SetActive(false);
                }
                else if (i == currentNum)
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(true);
                    notyet[i].SetActive(false);
                }
                else
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(false);
                    notyet[i].SetActive(true);
                }
            }
            // The button is shown so the freshly advanced slot can be claimed.
            GetBtn.SetActive(true);
        }
        else
        {
            firstDay = false;
            // Same-day reopen: both sub-branches draw the same strip and differ only in the
            // button, which is shown while getReward is 0 and hidden once it is 1.
            if (getReward == 0)
            {
                currentNum = (_logInNum - 1) % 7;
                for (int i = 0; i < yiling.Count; i++)
                {
                    if (i < currentNum)
                    {
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum)
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                GetBtn.SetActive(true);
            }
            else
            {
                currentNum = (_logInNum - 1) % 7;
                for (int i = 0; i < yiling.Count; i++)
                {
                    if (i < currentNum)
                    {
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum)
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                GetBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Claim path that goes through a rewarded video. Every effect sits inside the callback handed
    /// to SDKTool.ShowAd, so nothing is counted, persisted or shown until that callback runs.
    /// Compared with GetReward it also bumps two AppData ad counters, refreshes MergeDlg's daily
    /// and achievement numbers, and logs statistic 112 instead of 111.
    /// </summary>
    public void WatchGet()
    {
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;
            MergeDlg._instance.CloseSliderBarUI();
            SDKTool._instan.UMStatistics(112, "签到看视频领取");
            UIControl._instance.ResetToggles();
            // Persisting 1 means a later OnEnable that does not take the CheckLastLogIn branch
            // hides the button.
            getReward = 1;
            GameData._instance.SetInt("getReward", getReward);
            // Marks today's slot as yiling directly instead of re-running the layout loop, so the
            // panel reflects the claim while it stays open.
            yiling[currentNum].SetActive(true);
            current[currentNum].SetActive(false);
            notyet[currentNum].SetActive(false);

            // Slot number 1 to 7, which is currentNum plus one. The cases differ only in addNum
            // and the RewardT label, which climb by 10 from 20 on slot 1 to 80 on slot 7. For
            // example, a count of 9 gives 8 % 7 + 1 = 2 and addNum 30.
            switch ((_logInNum - 1) % 7 + 1)
            {
                // Every case sets up OpenBoxTip the same way: the same get-button label,
                // isThreeShow set true, Diamond as the only reward object shown, and Skin, both
                // props, Ball, Coin, Xin and R_prop hidden.
                case 1:                    
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 20;
                    OpenBoxTip._instance.RewardT.text = "钻石20";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 2:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 30;
                    OpenBoxTip._instance.RewardT.text = "钻石30";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 3:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 40;
                    OpenBoxTip._instance.RewardT.text = "钻石40";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 4:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 50;
                    OpenBoxTip._instance.RewardT.text = "钻石50";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 5:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 60;
                    OpenBoxTip._instance.RewardT.text = "钻石60";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 6:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 70;
                    OpenBoxTip._instance.RewardT.text = "钻石70";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
                case 7:
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "不差钱";
                    OpenBoxTip._instance.addNum = 80;
                    OpenBoxTip._instance.RewardT.text = "钻石80";
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Diamond.SetActive(true);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                    break;
            }

            // Hidden after the claim so it cannot be pressed again while the panel stays open.
            GetBtn.SetActive(false);
            // MergeDlg is opened last, after OpenBoxTip has been filled in for this slot.
            UIControl._instance.ShowDlg(DlgId.MergeDlg);

        });
    }
    /// <summary>
    /// Direct claim with no ad. It takes the same steps as the WatchGet callback: statistic 111,
    /// ResetToggles, persist getReward as 1, mark today's slot, set up OpenBoxTip with the slot's
    /// diamond amount, hide the button and open MergeDlg. It uses the currentNum and _logInNum left
    /// by the most recent OnEnable.
    /// </summary>
    public void GetReward()
    {
        MergeDlg._instance.CloseSliderBarUI();
        SDKTool._instan.UMStatistics(111, "签到直接领取");
        UIControl._instance.ResetToggles();
        getReward = 1;
        GameData._instance.SetInt("getReward", getReward);
        // Only today's three objects are touched; the other slots keep the layout drawn in
        // OnEnable.
        yiling[currentNum].SetActive(true);
        current[currentNum].SetActive(false);
        notyet[currentNum].SetActive(false);

        // Same mapping as in WatchGet; slot 7, reached at counts 7, 14 and so on, gives addNum 80.
        switch ((_logInNum - 1) % 7 + 1)
        {
            case 1:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 20;
                OpenBoxTip._instance.RewardT.text = "钻石20";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 2:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 30;
                OpenBoxTip._instance.RewardT.text = "钻石30";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 3:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 40;
                OpenBoxTip._instance.RewardT.text = "钻石40";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 4:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 50;
                OpenBoxTip._instance.RewardT.text = "钻石50";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 5:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 60;
                OpenBoxTip._instance.RewardT.text = "钻石60";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 6:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 70;
                OpenBoxTip._instance.RewardT.text = "钻石70";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 7:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 80;
                OpenBoxTip._instance.RewardT.text = "钻石80";
                OpenBoxTip._instance.isThreeShow = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Diamond.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
        }

        // Hiding the button here matches what OnEnable does later in the same session once
        // getReward is 1.
        GetBtn.SetActive(false);
        UIControl._instance.ShowDlg(DlgId.MergeDlg);
    }
    /// <summary>
    /// Deactivating the GameObject means the next activation runs OnEnable again and rebuilds the
    /// strip from the persisted values.
    /// </summary>
    public void Close()
    {
        UIControl._instance.ResetToggles();
        gameObject.SetActive(false);
    }
    #endregion
}
