/*
 * Handlers for two rewarded-video buttons. After the ad callback, each raises the ad counters and
 * opens the OpenBoxTip dialog set up for one reward, 20 diamonds or 2 hearts, with only the
 * matching icon shown. OutTime places coinInfoObj at one of two preset positions, depending on
 * whether the device is reported as an iPhone X.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowCoinInfo : MonoBehaviour
{

    public Transform coinInfoObj;

    public List<Vector3> v3;

    void OnEnable() {

    }

    IEnumerator OutTime() {
        yield return new WaitForSeconds(0.5f);
        // Expects v3 to hold at least two entries: index 1 for iPhone X devices, index 0
        // otherwise.
        if (SDKTool._instan.IsIphoneXDevice)
        {
            coinInfoObj.localPosition = v3[1];
        }
        else
        {
            coinInfoObj.localPosition = v3[0];
        }
    }

    void Update() {
    }


    public void ShowAdforDiamond() {
        Debug.Log("点击...");
        SDKTool._instan.UMStatistics(117, "右上角广告获得钻石点击次数");
        // The counters and dialog are touched only in this callback, so nothing changes if ShowAd
        // never invokes it.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();

            AppData.Instance._GetADTimes ++ ;
            AdBack();
        });
    }

    private void AdBack() {

        // Opens the tip first, then fills in its text, amount and icons; every icon is hidden
        // except Diamond.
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
    }


    public void ShowAdforXin() {
        SDKTool._instan.UMStatistics(130, "合成界面右上角广告获得爱心点击次数");
        Debug.Log("点击...");
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            // Same setup as AdBack, but with an amount of 2 and only the Xin icon shown;
            // getADTimes_5 and MergeDlg are not touched here.
            AppData.Instance._GetADTimes++;
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.getButtonShow.text = "领取";
            OpenBoxTip._instance.addNum = 2;
            OpenBoxTip._instance.isThreeShow = true;
            OpenBoxTip._instance.RewardT.text = "复活爱心2";
            OpenBoxTip._instance.Skin.SetActive(false);
            OpenBoxTip._instance.Prop_Feidie.SetActive(false);
            OpenBoxTip._instance.Prop_Hudun.SetActive(false);
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Diamond.SetActive(false);
            OpenBoxTip._instance.Xin.SetActive(true);
            OpenBoxTip._instance.R_prop.SetActive(false);
        });
    }
}
