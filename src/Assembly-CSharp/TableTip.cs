/*
 * Runs a prize wheel panel. A button press picks a prize slot by weighted random draw, ChangeNum
 * turns that slot into a target angle several full turns away, and Update spins the wheel
 * transform toward it in two phases: a steady 10 degrees per frame up to a third of the target,
 * then slowing to 5 degrees per frame until it lands exactly. Reaching the target raises isGet,
 * which Update turns into the LoadBox coroutine; after one second it opens the shared OpenBoxTip
 * panel set up for the prize in _index. Because _index, angle, targetAngle and speed are shared
 * between these steps, ChangeNum must run after _index is chosen and before isRotate1 is raised.
 * OnEnable and OnDisable use UIControl._instance._time, stored as OnlineTime, to choose which spin
 * button is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class TableTip : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach this panel
    /// without holding a reference.
    /// </summary>
    public static TableTip _intance;

    [Header("立即抽奖按钮")]
    public Button LuckBtn;
    [Header("免费抽奖按钮")]
    public Button WatchBtn;
    [Header("退出按钮")]
    public Button CloseBtn;

    [Header("转盘")]
    public Transform table;
    /// <summary>
    /// True during the constant-speed phase of a spin. When that phase ends, Update clears this
    /// flag and sets isRotate2, so the two phases never run in the same frame.
    /// </summary>
    private bool isRotate1 = false;
    /// <summary>
    /// True during the slowing phase. Update clears it once angle reaches targetAngle.
    /// </summary>
    private bool isRotate2 = false;
    private int rotation_Z;

    [Header("是否还有皮肤没有解锁")]
    public bool isHave = false;

    [Header("随机到的将品ID")]
    public int _index = 0;
    [Header("是否发放奖励")]
    public bool isGet = false;

    /// <summary>
    /// Last roll from Random.Range(0, 100), so 0 to 99, looked up in the weighted prize table.
    /// </summary>
    private int num;
    /// <summary>
    /// Degrees added to angle each frame. Phase two leaves it at 5, so ChangeNum resets it to 10
    /// before every spin.
    /// </summary>
    private int speed = 10;

    public GameObject Audio;

    /// <summary>
    /// Full turns before the prize slot, either 4 or 5.
    /// </summary>
    private int turns;
    private int targetAngle;
    private int prizeAngle;
    /// <summary>
    /// Accumulated wheel angle in degrees. It is never wrapped to 0 to 360 and can reach 1,815,
    /// which Quaternion.Euler accepts.
    /// </summary>
    private int angle;

    void Awake()
    {
        _intance = this;
    }
    void OnEnable()
    {
        // Audio is active only while a spin is running, so it is switched off whenever the panel
        // opens.
        Audio.SetActive(false);
        // A spin disables all three buttons, and within this class only OnEnable turns them back
        // on. The panel has to be reopened before another spin is possible.
        LuckBtn.enabled = true;
        WatchBtn.enabled = true;
        CloseBtn.enabled = true;
        isGet = false;
        _index = 0;
        isHave = false;
        // Puts the wheel back at zero so the next spin's target angle is measured from slot 0.
        table.rotation = Quaternion.Euler(Vector3.zero);
        // A _time of zero or less means the countdown is over, so the free LuckBtn is offered.
        // Otherwise WatchBtn is shown, which plays a video ad unless ads are removed.
        if (UIControl._instance._time <= 0)
        {
            LuckBtn.gameObject.SetActive(true);
            WatchBtn.gameObject.SetActive(false);
        }
        else
        {
            LuckBtn.gameObject.SetActive(false);
            WatchBtn.gameObject.SetActive(true);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    void OnDisable()
    {
        // Persists the close time as a short time string, along with the remaining countdown, so
        // the cooldown carries over between openings.
        GameData._instance.SetString("LastTableTimer", DateTime.Now.ToShortTimeString());
        GameData._instance.SetFloat("OnlineTime", UIControl._instance._time);
    }

    IEnumerator LoadBox()
    {
        // Leaves the stopped wheel visible for one second before the reward panel covers it.
        yield return new WaitForSeconds(1);
        UIControl._instance.ResetToggles();
        List<int> ballID = new List<int>();
        // Each case fills OpenBoxTip with a button label, an amount, the isThreeShow flag and
        // exactly one active icon. Cases 0, 2, 4 and 6 are coin amounts of 200, 400, 1000 and 100.
        // Cases 1 and 5 add one item and save the count right away. Cases 3 and 7 unlock a random
        // ball.
        switch (_index)
        {
            case 0:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币200";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 1:
                // The item count is incremented and written to GameData before the panel shows, so
                // the gain is already saved while the panel is open.
                UserData._instance.FeidieNum++;
                GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "道具飞碟1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(true);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 2:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 400;
                OpenBoxTip._instance.RewardT.text = "金币400";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 3:
                ballID = new List<int>();
                // Collects the indices 0 to 46 whose Player flag is still false, meaning balls not
                // yet unlocked.
                for (int i = 0; i < 47; i++)
                {
                    if (!GameData._instance.GetBool("Player" + i, false))
                    {
                        ballID.Add(i);
                    }
                }

                // The integer Random.Range excludes its upper bound, so this picks a uniform
                // position in the list. For example, with 5 locked balls it returns 0 to 4.
                int sama = UnityEngine.Random.Range(0, ballID.Count);
                // Unlocks the chosen ball in persistent data before the panel is shown.
                GameData._instance.SetBool("Player" + ballID[sama], true);
                Debug.LogError("Player" + ballID[sama] + "-----获得该球");

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "随机球球1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);

                // The texture is read with the same index as the Player flag, so the order of
                // ballTexture must match the Player numbering.
                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID[sama]];
                break;
            case 4:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 1000;
                OpenBoxTip._instance.RewardT.text = "金币1000";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 5:
                UserData._instance.HuzhaoNum++;
                GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "道具护盾1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(true);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 6:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "不差钱";
                OpenBoxTip._instance.addNum = 100;
                OpenBoxTip._instance.RewardT.text = "金币100";
                OpenBoxTip._instance.isThreeShow = true;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                break;
            case 7:
                ballID = new List<int>();
                for (int i = 0; i < 47; i++)
                {
                    if (!GameData._instance.GetBool("Player" + i, false))
                    {
                        ballID.Add(i);
                    }
                }

                // Same unlock path as case 3, repeated for the second ball slot on the wheel.
                int sama1 = UnityEngine.Random.Range(0, ballID.Count);
                GameData._instance.SetBool("Player" + ballID[sama1], true);
                Debug.LogError("Player" + ballID[sama1] + "-----获得该球");

                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "随机球球1";
                OpenBoxTip._instance.isThreeShow = false;

                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(true);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);

                OpenBoxTip._instance.newBall.mainTexture = UserData._instance.ballTexture[ballID[sama1]];
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // This check comes first, but isGet is set at the bottom of this method, so LoadBox starts
        // on the frame after the wheel stops.
        if (isGet)
        {
            isGet = false;
            StartCoroutine(LoadBox());
        }
        if (isRotate1)
        {
            // Speed stays at 10 in this phase. For a target of 1575, the third is 525; the 53rd
            // frame reaches 530, which is clamped to 525.
            angle += speed;
            // Integer division, so the switch point rounds down. For example, 1755 / 3 gives 585.
            if (angle >= targetAngle / 3)
            {
                angle = targetAngle / 3;
                isRotate1 = false;
                isRotate2 = true;
            }
            table.localRotation = Quaternion.Euler(0.0f, 0.0f, angle);

        }
        if (isRotate2)
        {
            // Speed is decremented before it is added, so this phase adds 9, 8, 7, 6 and then 5
            // degrees on every later frame.
            speed--;
            if (speed <= 5)
            {
                speed = 5;
            }
            angle += speed;
            if (angle >= targetAngle)
            {
                // Clamping to the exact target makes the wheel rest on the prize slot even if the
                // last step overshoots.
                angle = targetAngle;
                isRotate1 = false;
                isRotate2 = false;
                isHave = false;
                // Raising isGet hands control to LoadBox through Update. Because both rotation
                // flags are cleared, no further rotation happens.
                isGet = true;
                Audio.SetActive(false);
                AudioManager._instance.PlayAudioEffect("LuckDrawEnd", false);
            }
            table.localRotation = Quaternion.Euler(0.0f, 0.0f, angle);
        }
    }
    void ChangeNum()
    {
        // Clears the values left by the previous spin before the new target is built.
        turns = 0;
        targetAngle = 0;
        prizeAngle = 0;
        angle = 0;
        // The integer Random.Range excludes 6, so turns is either 4 or 5.
        turns = UnityEngine.Random.Range(4, 6);
        targetAngle = 360 * turns;
        // Eight slots share 360 degrees, so each slot is 45 degrees past the previous one.
        prizeAngle = _index * 45;
        // Example: turns 4 and _index 3 give 1440 + 135 = 1575, which comes to rest at 1575 mod
        // 360 = 135 degrees, the slot for index 3.
        targetAngle += prizeAngle;
        Debug.Log("targetAngle..." + targetAngle);
        Debug.Log("prizeAngle..." + prizeAngle);
        Debug.LogError("随机到的奖品..." + _index);
        // angle is 0 here, so the wheel snaps to its start orientation before the spin.
        table.localRotation = Quaternion.Euler(0.0f, 0.0f, angle);
        speed = 10;
    }
    /// <summary>
    /// Dispatches on the GameObject name of the clicked button. Renaming a button in the scene
    /// stops its case from matching.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {

        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "CloseBtn":
                AudioManager._instance.PlayAudioEffect("Btn", false);
                UIControl._instance.ResetToggles();
                // Deactivating the panel triggers OnDisable, which saves the countdown.
                gameObject.SetActive(false);
                break;
            case "LuckBtn":
                // Starts a new 900 countdown before spinning. It is written to the saved
                // OnlineTime and to the live UIControl._time, so the free button is hidden on the
                // next opening.
                GameData._instance.SetFloat("OnlineTime", 900);
                UIControl._instance._time = 900;
                // Locks all buttons for the spin. They are only unlocked again in OnEnable.
                CloseBtn.enabled = false;
                LuckBtn.enabled = false;
                WatchBtn.enabled = false;
                table.rotation = Quaternion.Euler(Vector3.zero);

                // Checks all 47 Player flags. A single locked ball is enough to set isHave.
                for (int j = 0; j < 47; j++)
                {
                    if (!GameData._instance.GetBool("Player" + j, false))
                    {
                        isHave = true;
                    }
                }
                if (isHave)
                {
                    // Weighted table over 0 to 99: below 20 gives slot 0 (20%), 20–29 slot 1
                    // (10%), 30–43 slot 2 (14%), 44–45 slot 3 (2%), 46–47 slot 4 (2%), 48–57 slot
                    // 5 (10%), 58–97 slot 6 (40%), and 98–99 slot 7 (2%).
                    num = UnityEngine.Random.Range(0, 100);
                    if (num < 20)
                    {
                        _index = 0;
                    }
                    else if (num < 30)
                    {
                        _index = 1;
                    }
                    else if (num < 44)
                    {
                        _index = 2;
                    }
                    else if (num < 46)
                    {
                        _index = 3;
                    }
                    else if (num < 48)
                    {
                        _index = 4;
                    }
                    else if (num < 58)
                    {
                        _index = 5;
                    }
                    else if (num < 98)
                    {
                        _index = 6;
                    }
                    else
                    {
                        _index = 7;
                    }
                }
                else
                {
                    // With no locked balls, the ball slots 3 and 7 must be avoided. This draw
                    // gives 0 to 6, so 7 cannot come from it. A 3 is replaced by rerolls from the
                    // weighted table until the result is neither 3 nor 7. For example, a first
                    // draw of 3 followed by a roll of 45 (slot 3) and then 60 ends at slot 6.
                    _index = UnityEngine.Random.Range(0, 7);
                    while (_index == 3 || _index == 7)
                    {
                        num = UnityEngine.Random.Range(0, 100);
                        if (num < 20)
                        {
                            _index = 0;
                        }
                        else if (num < 30)
                        {
                            _index = 1;
                        }
                        else if (num < 44)
                        {
                            _index = 2;
                        }
                        else if (num < 46)
                        {
                            _index = 3;
                        }
                        else if (num < 48)
                        {
                            _index = 4;
                        }
                        else if (num < 58)
                        {
                            _index = 5;
                        }
                        else if (num < 98)
                        {
                            _index = 6;
                        }
                        else
                        {
                            _index = 7;
                        }
                    }
                }

                
                Debug.LogError(_index + "随机到的奖品...");
                // ChangeNum reads _index and resets angle and speed, so it has to run before
                // isRotate1 starts the motion in Update.
                ChangeNum();
                isRotate1 = true;
                Audio.SetActive(true);
                break;
            case "WatchBtn":
                // Records an analytics event with id 66 for each WatchBtn click, whether or not an
                // ad follows.
                SDKTool._instan.UMStatistics(66, "转盘广告点击次数");
                // With ads removed, the spin starts at once and the countdown is not reset.
                if (UserData._instance.isRemoveAD)
                {
                    CloseBtn.enabled = false;
                    LuckBtn.enabled = false;
                    WatchBtn.enabled = false;
                    table.rotation = Quaternion.Euler(Vector3.zero);

                    for (int j = 0; j < 47; j++)
                    {
                        if (!GameData._instance.GetBool("Player" + j, false))
                        {
                            isHave = true;
                        }
                    }
                    isHave = false;

                    if (isHave)
                    {
                        num = UnityEngine.Random.Range(0, 100);
                        if (num < 20)
                        {
                            _index = 0;
                        }
                        else if (num < 30)
                        {
                            _index = 1;
                        }
                        else if (num < 44)
                        {
                            _index = 2;
                        }
                        else if (num < 46)
                        {
                            _index = 3;
                        }
                        else if (num < 48)
                        {
                            _index = 4;
                        }
                        else if (num < 58)
                        {
                            _index = 5;
                        }
                        else if (num < 98)
                        {
                            _index = 6;
                        }
                        else
                        {
                            _index = 7;
                        }
                    }
                    else
                    {
                        // Same reroll as in the LuckBtn path: a draw from 0 to 6, then weighted
                        // rerolls while the slot is 3 or 7.
                        _index = UnityEngine.Random.Range(0, 7);
                        while (_index == 3 || _index == 7)
                        {
                            num = UnityEngine.Random.Range(0, 100);
                            if (num < 20)
                            {
                                _index = 0;
                            }
                            else if (num < 30)
                            {
                                _index = 1;
                            }
                            else if (num < 44)
                            {
                                _index = 2;
                            }
                            else if (num < 46)
                            {
                                _index = 3;
                            }
                            else if (num < 48)
                            {
                                _index = 4;
                            }
                            else if (num < 58)
                            {
                                _index = 5;
                            }
                            else if (num < 98)
                            {
                                _index = 6;
                            }
                            else
                            {
                                _index = 7;
                            }
                        }
                    }


                    Debug.LogError(_index + "随机到的奖品...");
                    ChangeNum();
                    isRotate1 = true;
                    Audio.SetActive(true);
                }
                else
                {
                    // Otherwise a rewarded video is requested, and the spin runs only inside the
                    // callback passed to ShowAd.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        // The ad counters are incremented and the MergeDlg counts refreshed before
                        // the spin starts, so those displays reflect the watched ad.
                        AppData.Instance.getADTimes_5++;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._GetADTimes++;
                        CloseBtn.enabled = false;
                        LuckBtn.enabled = false;
                        WatchBtn.enabled = false;
                        table.rotation = Quaternion.Euler(Vector3.zero);

                        for (int j = 0; j < 47; j++)
                        {
                            if (!GameData._instance.GetBool("Player" + j, false))
                            {
                                isHave = true;
                            }
                        }
                        isHave = false;
                        if (isHave)
                        {
                            num = UnityEngine.Random.Range(0, 100);
                            if (num < 20)
                            {
                                _index = 0;
                            }
                            else if (num < 30)
                            {
                                _index = 1;
                            }
                            else if (num < 44)
                            {
                                _index = 2;
                            }
                            else if (num < 46)
                            {
                                _index = 3;
                            }
                            else if (num < 48)
                            {
                                _index = 4;
                            }
                            else if (num < 58)
                            {
                                _index = 5;
                            }
                            else if (num < 98)
                            {
                                _index = 6;
                            }
                            else
                            {
                                _index = 7;
                            }
                        }
                        else
                        {
                            // Same reroll rule as the other paths, applied inside the ad callback.
                            _index = UnityEngine.Random.Range(0, 7);
                            while (_index == 3 || _index == 7)
                            {
                                num = UnityEngine.Random.Range(0, 100);
                                if (num < 20)
                                {
                                    _index = 0;
                                }
                                else if (num < 30)
                                {
                                    _index = 1;
                                }
                                else if (num < 44)
                                {
                                    _index = 2;
                                }
                                else if (num < 46)
                                {
                                    _index = 3;
                                }
                                else if (num < 48)
                                {
                                    _index = 4;
                                }
                                else if (num < 58)
                                {
                                    _index = 5;
                                }
                                else if (num < 98)
                                {
                                    _index = 6;
                                }
                                else
                                {
                                    _index = 7;
                                }
                            }
                        }


                        Debug.LogError(_index + "随机到的奖品...");
                        // As in the other paths, the target is built before the rotation flag and
                        // the spin sound are turned on.
                        ChangeNum();
                        isRotate1 = true;
                        Audio.SetActive(true);
                    });
                }
                break;
        }
    }
}
