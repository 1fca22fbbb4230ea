/*
 * Shows a popup comparing the highest-level ball with the current ball and logs an analytics event
 * each time it opens. Closing it spawns a buyable ball through MergeDlg, while a completed
 * rewarded video bumps the ad counters and spawns the best ball instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级弹窗
/// </summary>
public class AdvancedDlg : MonoBehaviour
{
    [Header("最大等会的球的皮肤")]
    public Image maxBall;
    [Header("最大等会的球的名字")]
    public Text maxBallName;
    [Header("当前球的皮肤")]
    public Image nowBall;
    [Header("当前球的名字")]
    public Text nowBallName;




    /// <summary>
    /// OnEnable runs on every activation, so the event and the refresh in Info repeat each time the
    /// popup reopens.
    /// </summary>
    void OnEnable()
    {
        SDKTool._instan.UMStatistics(126, "升级获得高级球界面展示次数");
        Info();
    }

    void Update()
    {

    }

    public void Info()
    {
        // Levels start at 1 and the arrays at 0, so MaxBallLv 5 reads element 4; nowId is offset
        // the same way.
        maxBall.sprite = UserData._instance.ballInfoSprites[AppData.Instance.MaxBallLv - 1];
        maxBallName.text = UserData._instance.ballInfoNames[AppData.Instance.MaxBallLv - 1];

        nowBall.sprite = UserData._instance.ballInfoSprites[UIControl._instance.nowId - 1];
        nowBallName.text = UserData._instance.ballInfoNames[UIControl._instance.nowId-1];
      
    }


    /// <summary>
    /// Buttons are told apart by GameObject name, so renaming HideBtn or AdReceiveBtn in the scene
    /// leaves its branch unreachable.
    /// </summary>
    public void BtnClickList(GameObject obj)
    {
        if (obj.name == "HideBtn")
        {
            MergeDlg._instance.CreateBuyableBall();
            this.gameObject.SetActive(false);
        }
        if (obj.name == "AdReceiveBtn")
        {
            //播放广告
            SDKTool._instan.UMStatistics(127, "升级获得高级球界面广告获取次数");
            // The lambda runs only after SDKTool.CallbackAd receives "true", so the counters and
            // the best ball depend on a completed video.
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
            {
                AppData.Instance.getADTimes_5++;
                MergeDlg._instance.RefreshDailyMaskNum();
                MergeDlg._instance.RefreshAchieveNum();
                AppData.Instance._GetADTimes++;
                AdBack();
            });
        }
    }

    void AdBack()
    {
        MergeDlg._instance.CreateBestBall();
        this.gameObject.SetActive(false);

    }
}
