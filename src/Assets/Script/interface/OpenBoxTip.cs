/*
 * Reward box popup. Enabling it hides every reward icon, swaps the merge dialog's lighting and
 * plays the opening animation. When that animation ends, the reward is shown with a shine,
 * followed by either the triple-reward ad button or the close button. When a button is pressed,
 * the reward type is read from whichever icon GameObject is active, and addNum gives the amount:
 * watching the ad triples it, while closing pays it unchanged. In both paths, if the result dialog
 * is current and isChangeDlg is set, the level is rebuilt in Checkpoint mode first. OnDisable
 * restores the lighting, clears the icons and stops coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class OpenBoxTip : MonoBehaviour
{
    public static OpenBoxTip _instance;
    [Header("在收集大招时只显示大招图案")]
    public GameObject R_obj;

    [Header("收集除大招外时显示钻石爱心图案")]
    public List<GameObject> OtherObj;

    [Header("大招数量显示")]
    public Text R_propNum;

    [Header("金币收集位置")]
    public Transform startCoinPos;

    [Header("获得皮肤显示领取，获得金币显示不差钱")]
    public Text getButtonShow;
    public Button WatchForBtn;
    /// <summary>
    /// Cleared in OnEnable and read only when the opening animation ends, so the ad button appears
    /// only if this is set to true after enabling and before lihe_kai finishes.
    /// </summary>
    public bool isThreeShow;
    [Header("关闭按钮5秒后显示")]
    public Button CloseBtn;
    /// <summary>
    /// Amount paid by either button; the ad path triples it in place, so a second payout would use
    /// the tripled value.
    /// </summary>
    public double addNum = 0;
    /// <summary>
    /// Cleared on disable. When true and the result dialog is current, either button rebuilds the
    /// road and UI before paying out.
    /// </summary>
    public bool isChangeDlg;
    public Text RewardT;
    public Animation openAnima;
    public Animation shakeAnima;
    public GameObject toShow;
    public GameObject Skin;
    public GameObject Coin;
    public GameObject Diamond;
    public GameObject Ball;
    public GameObject Prop_Feidie;
    public GameObject Prop_Hudun;
    public GameObject Xin;
    public GameObject R_prop;
    [Header("奖励球球的材质")]
    public Material newBall;
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// The close button appears two seconds after the ad button.
    /// </summary>
    IEnumerator waitShow()
    {
        yield return new WaitForSeconds(2f);
        CloseBtn.gameObject.SetActive(true);
    }
    void OnEnable()
    {
        // Default layout on every open: the R_obj display is hidden and every OtherObj entry is
        // shown.
        R_obj.SetActive(false);

        foreach (GameObject obj in OtherObj)
        {
            obj.SetActive(true);
        }
        R_propNum.text = AppData.Instance.R_propNum.ToString();
        // The lighting swap is skipped while MergeDlg has no instance; OnDisable applies the same
        // guard when it swaps back.
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.gameLighting.SetActive(true);
            MergeDlg._instance.mergeLighting.SetActive(false);
        }



        isThreeShow = false;
        // isThreeGet stays false unless the ad button is pressed during this opening.
        UserData._instance.isThreeGet = false;
        WatchForBtn.gameObject.SetActive(false);
        CloseBtn.gameObject.SetActive(false);
        shakeAnima.gameObject.SetActive(false);
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);
        R_prop.SetActive(false);
        toShow.SetActive(false);
        openAnima.Play("lihe_kai");
        AudioManager._instance.PlayAudioEffect("OpenBox", false);
        // This callback runs after lihe_kai ends, so buttons cannot be pressed during the opening.
        StartCoroutine(UserData._instance.AnimListener(openAnima, "lihe_kai", () =>
        {
            toShow.SetActive(true);
            shakeAnima.gameObject.SetActive(true);
            shakeAnima.Play("lihe_shanguang");
            if (isThreeShow)
            {
                WatchForBtn.gameObject.SetActive(true);
                StartCoroutine(waitShow());
            }
            else
                CloseBtn.gameObject.SetActive(true);
        }));
    }



    void Start()
    {

    }
    /// <summary>
    /// Undoes OnEnable's lighting swap and hides every reward icon. StopAllCoroutines cancels a
    /// pending waitShow or animation listener, so a popup closed early does not reveal buttons
    /// later.
    /// </summary>
    void OnDisable()
    {
        if (MergeDlg._instance != null)
        {
            MergeDlg._instance.gameLighting.SetActive(false);
            MergeDlg._instance.mergeLighting.SetActive(true);
        }


        isChangeDlg = false;
        Prop_Feidie.SetActive(false);
        Prop_Hudun.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Diamond.SetActive(false);
        Ball.SetActive(false);
        Xin.SetActive(false);
        R_prop.SetActive(false);
        StopAllCoroutines();
    }
    // 按钮监听
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "WatchForBtn":
                // The click is recorded and isThreeGet is set before the ad plays; all other work
                // happens in the ShowAd callback.
                SDKTool._instan.UMStatistics(65, "金币三倍获取广告点击次数");
                UserData._instance.isThreeGet = true;

                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    // Triples the reward; for example, an addNum of 200 becomes 600. The label is
                    // then updated if the skin-fragment or coin icon is active.
                    addNum *= 3;

                    if (Skin.activeInHierarchy)//皮肤碎片
                    {
                        RewardT.text = "皮肤碎片" + addNum.ToString();
                    }
                    if (Coin.activeInHierarchy)//金币
                    {
                        RewardT.text = "金币" + addNum.ToString();
                    }
                    WatchForBtn.gameObject.SetActive(false);
                    Debug.LogError("111111111");

                    // When opened from the result dialog with isChangeDlg set, this clears the
                    // toggles, marks each AI player with des, removes and recreates the start,
                    // checkpoint and end, and switches to Checkpoint mode before the payout.
                    if (UIControl._instance.GetDlgId() == DlgId.resultDlg && isChangeDlg)
                    {
                        for (int i = 0; i < UIControl._instance.Toggles.Count; i++)
                        {
                            UIControl._instance.Toggles[i].isOn = false;
                        }
                        UIControl._instance.clickTimes = 1;
                        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                        {
                            UIControl._instance.AIPlayers[i].des = true;
                        }
                        UIControl._instance.HideAIPlayer();
                        RoadControl._instance.DesObjAll();
                        RoadControl._instance.CreateStart();
                        RoadControl._instance.CreateCheckpoint();
                        RoadControl._instance.CreateEnd();
                        UIControl._instance.Init();
                        UIControl._instance.gameMode = GameMode.Checkpoint;
                        UserData._instance.RandomType();
                    }
                    //发放
                    if (Coin.activeInHierarchy)//金币
                    {
                        // These are separate ifs, so every active icon pays out. Each icon is
                        // hidden right after CollectCoin. The last argument matches the branch: 0
                        // for coin, 1 for diamond, 2 for heart, 3 for R_prop.
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, addNum, 0);



                        Coin.SetActive(false);
                        // WaitCoinOver holds the close until the flying coins finish. Coin and
                        // diamond payouts then open MergeDlg, while heart and R_prop payouts only
                        // close the popup.
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            this.gameObject.SetActive(false);
                            UIControl._instance.ShowDlg(DlgId.MergeDlg);
                        }));
                    }
                    if (Diamond.activeInHierarchy)//钻石
                    {
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.diamondEnd, 10, addNum, 1);
                        Diamond.SetActive(false);
                        Debug.LogError("1111111111111111111111111");
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            this.gameObject.SetActive(false);
                            UIControl._instance.ShowDlg(DlgId.MergeDlg);
                        }));
                    }
                    if (Xin.activeInHierarchy)//爱心
                    {
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.xinEnd, 10, addNum, 2);
                        Xin.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            this.gameObject.SetActive(false);

                        }));
                    }
                    if (R_prop.activeInHierarchy)//大招
                    {
                        UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.r_propEnd, 10, addNum, 3);
                        R_prop.SetActive(false);
                        StartCoroutine(UserData._instance.WaitCoinOver(() =>
                        {
                            this.gameObject.SetActive(false);
                        }));
                    }

                });
                break;
            case "CloseBtn":
                // This rebuild matches the one in the ad path, except that the toggles are cleared
                // through ResetToggles.
                if (UIControl._instance.GetDlgId() == DlgId.resultDlg && isChangeDlg)
                {
                    UIControl._instance.ResetToggles();
                    UIControl._instance.clickTimes = 1;
                    for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                    {
                        UIControl._instance.AIPlayers[i].des = true;
                    }
                    UIControl._instance.HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.Checkpoint;
                    UserData._instance.RandomType();
                }
                // An else-if chain pays only the first active icon, checked in the order coin,
                // diamond, heart, R_prop, using addNum without tripling. If none is active, such
                // as for a skin or ball reward, the popup simply closes.
                if (Coin.activeInHierarchy)//金币
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, addNum, 0);



                    Coin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        this.gameObject.SetActive(false);
                        UIControl._instance.ShowDlg(DlgId.MergeDlg);
                    }));
                }
                else if (Diamond.activeInHierarchy)//钻石
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.diamondEnd, 10, addNum, 1);
                    Diamond.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        this.gameObject.SetActive(false);
                        UIControl._instance.ShowDlg(DlgId.MergeDlg);
                    }));
                }
                else if (Xin.activeInHierarchy)//爱心
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.xinEnd, 10, addNum, 2);
                    Xin.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        this.gameObject.SetActive(false);

                    }));
                }
                else if (R_prop.activeInHierarchy)//大招
                {
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.r_propEnd, 10, addNum, 3);
                    R_prop.SetActive(false);
                    StartCoroutine(UserData._instance.WaitCoinOver(() =>
                    {
                        this.gameObject.SetActive(false);
                    }));
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Spins the diamond, coin, ball and heart icons about the negative Y axis at 300 degrees
        // per second; scaling by Time.deltaTime keeps the speed independent of frame rate.
        Diamond.transform.Rotate(new Vector3(0f, -1f, 0f) * 300 * Time.deltaTime);
        Coin.transform.Rotate(new Vector3(0f, -1f, 0f) * 300 * Time.deltaTime);
        Ball.transform.Rotate(new Vector3(0f, -1f, 0f) * 300 * Time.deltaTime);
        Xin.transform.Rotate(new Vector3(0f, -1f, 0f) * 300 * Time.deltaTime);
    }
}
