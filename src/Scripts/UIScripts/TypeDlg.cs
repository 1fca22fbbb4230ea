/*
 * Runs a skin and item screen. On enable it resets the attribute widgets, builds the ball buttons
 * the first time, spins a preview ball and restores the saved attribute choice from GameData.
 * Feidie and Huzhao items are bought either for coins or through a rewarded video, and each count
 * is saved to GameData and shown in text. onBtnLisenter routes taps by GameObject name: back to
 * the main dialog, slide the attribute panel, or pick or video-unlock one of four attributes.
 * State lives in the UserData, GameData and AppData singletons, and OnDisable restores the light
 * and the shared ball texture.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TypeDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach this component only after it has awoken; if a
    /// second instance awakes, it replaces the first.
    /// </summary>
    public static TypeDlg _instance;

    /// <summary>
    /// OnEnable always shows coin and hides info, and nothing in this class reverses that.
    /// </summary>
    [Header("显示金币数量，隐藏玩家头像信息")]
    public GameObject coin;

    public GameObject info;

    [Header("已拥有显示")] public GameObject HaveShow;
    [Header("金币解锁皮肤按钮")]
    public Button PayJiesuoBtn;
    [Header("视频解锁皮肤按钮")]
    public Button PayWatchBtn;
    [Header("金币购买飞碟道具按钮")]
    public Button PayFeidieBtn;
    [Header("金币购买护罩道具按钮")]
    public Button PayHuzhaoBtn;
    [Header("看视频获得飞碟")]
    public Button WatchFeidieBtn;
    [Header("看视频获得护罩")]
    public Button WatchHuzhaoBtn;
    [Header("玩家拥有的飞碟数量")]
    public Text myFeidieNumT;
    [Header("玩家拥有的护罩数量")]
    public Text myHuzhaoNumT;
    [Header("玩家选择飞碟道具")]
    public GameObject chooseFeidie;
    [Header("玩家选择护罩道具")]
    public GameObject chooseHuzhao;

    [Header("皮肤界面灯光角度修改")]
    public Transform LightingTransf;

    /// <summary>
    /// Cloned once per role entry by CreateItem; the clone must carry a TypeBallBtn, or the
    /// GetComponent call returns null and the ballID assignment throws.
    /// </summary>
    [Header("生成的预制")]
    public GameObject BallTtem;

    /// <summary>
    /// Parents for the cloned buttons: index 0 gets ball IDs 0–10, then 1, 2 and 3 get twelve IDs
    /// each. OnEnable uses the child count of index 0 to tell whether the buttons already exist.
    /// </summary>
    [Header("生成的预制挂在的父类")]
    public List<Transform> LeveList;

    [Header("展示播放动画的球")]
    public Animation ShowPlayer;
    /// <summary>
    /// Update spins ShowPlayer while this is true; PlayAnim, PlayAnim2 and their animation
    /// callbacks switch it.
    /// </summary>
    [Header("展示的球是否旋转")]
    public bool isRotate;

    [Header("当前的页数")]
    public int pageIndex;

    [Header("随机球的显示")]
    public GameObject randomBall;

    [Header("场景中玩家球")]
    public GameObject PlayerBall;

    /// <summary>
    /// Holds the description text for attributes 1 to 4; it is hidden whenever attribute 0 is
    /// selected.
    /// </summary>
    [Header("皮肤属性显示说明")]
    public GameObject Patch;
    public Text patchT;

    [Header("看视频获取碎片按钮")]
    public Button GetSkinBtn1;

    [Header("碎片不够时提示UI")]
    public GameObject NoSkinTip;

    [Header("看视频得皮肤碎片按钮")]
    public Button GetSuipianBtn;

    [Header("看视频解锁皮肤按钮")]
    public Button GetSkinBtn;

    [Header("关闭提示按钮")]
    public Button CloseTipBtn;

    /// <summary>
    /// Shown only while a locked attribute is highlighted; its click listener is rebuilt each time
    /// a locked attribute is tapped.
    /// </summary>
    [Header("视频解锁属性按钮")]
    public Button WatchPatchBtn;

    /// <summary>
    /// chooseList, currentList and suoList are all indexed by attribute number 0–4, where 0 means
    /// no attribute; the code expects at least five entries in each list.
    /// </summary>
    [Header("选择的属性需要勾选")]
    public List<GameObject> chooseList;

    [Header("点击未解锁的属性按钮时改变框的颜色")]
    public List<Image> currentList;

    [Header("点击未解锁的属性按钮时显示锁")]
    public List<GameObject> suoList;

    [Header("属性界面进出动画")]
    public Animation bgAnima;

    /// <summary>
    /// Becomes true when outAnima finishes and false when backAnima finishes; while either
    /// animation plays, isOut keeps its old value and PatchBtn is disabled.
    /// </summary>
    [Header("属性界面是进是出---true已出---false已进")]
    public bool isOut;

    [Header("属界面动画播放无法点击按钮")]
    public Button PatchBtn;


    /// <summary>
    /// Runs before OnEnable, so _instance is already set when the first enable builds the screen.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Resets every selection widget first, so the saved attribute can then be marked on a clean
    /// screen. After that it builds the buttons if needed, starts the preview and re-applies the
    /// saved attribute.
    /// </summary>
    void OnEnable()
    {

        coin.SetActive(true);
        info.SetActive(false);
        foreach (var VARIABLE in currentList)
        {
            VARIABLE.color = Color.white;
        }

        foreach (var VARIABLE in suoList)
        {
            VARIABLE.SetActive(false);
        }

        foreach (var VARIABLE in chooseList)
        {
            VARIABLE.SetActive(false);
        }

        Patch.SetActive(false);
        NoSkinTip.SetActive(false);
        GetSkinBtn1.gameObject.SetActive(false);
        Patch.SetActive(false);
        // CreateItem puts 11 buttons under LeveList[0], so after the first build this check fails
        // on each later enable and no duplicate buttons are made.
        if (LeveList[0].transform.childCount < 2)
        {
            CreateItem();
        }

        isRotate = true;
        // OnDisable sets the light back to (90, 0, 0), so this tilt holds only while the screen is
        // open.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        // The preview starts from the chosen ball; PlayAnim reads currentBallID for its texture.
        UserData._instance.currentBallID = UserData._instance.chooseBallID;
        PlayAnim(true);
        myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
        myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
        chooseFeidie.SetActive(false);
        chooseHuzhao.SetActive(false);

        PayFeidieBtn.gameObject.SetActive(false);
        PayHuzhaoBtn.gameObject.SetActive(false);

        WatchFeidieBtn.gameObject.SetActive(false);
        WatchHuzhaoBtn.gameObject.SetActive(false);
        // Reads the saved attribute and writes the same value back to both UserData and GameData.
        // A stored value outside 0–4 matches no case, leaving no check mark and UserData.MyPatch
        // untouched.
        switch (GameData._instance.GetInt("MyPatch", 0))
        {
            case 0:
                Patch.SetActive(false);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[0].SetActive(true);
                UserData._instance.MyPatch = 0;
                GameData._instance.SetInt("MyPatch", 0);
                break;
            case 1:
                patchT.text = "附加属性：开始游戏自带一个护盾";
                Patch.SetActive(true);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[1].SetActive(true);
                UserData._instance.MyPatch = 1;
                GameData._instance.SetInt("MyPatch", 1);
                break;
            case 2:
                patchT.text = "附加属性：电池充能速度加快1/5";
                Patch.SetActive(true);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[2].SetActive(true);
                UserData._instance.MyPatch = 2;
                GameData._instance.SetInt("MyPatch", 2);
                break;
            case 3:
                patchT.text = "附加属性：按住加速速度变为2.5倍";
                Patch.SetActive(true);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[3].SetActive(true);
                UserData._instance.MyPatch = 3;
                GameData._instance.SetInt("MyPatch", 3);
                break;
            case 4:
                patchT.text = "附加属性：金币获取速度提升100%";
                Patch.SetActive(true);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[4].SetActive(true);
                UserData._instance.MyPatch = 4;
                GameData._instance.SetInt("MyPatch", 4);
                break;
        }

        // Runs last, after the preview texture and the attribute selection are set.
        ScrollRectHelper._instance.ShowNowPlayer();
    }

    /// <summary>
    /// The preview may have put another texture on the shared ball material, so this re-applies the
    /// texture at reallyBallID when the screen closes.
    /// </summary>
    void OnDisable()
    {
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the ball by 3 degrees about −Y each frame, so the speed depends on frame rate: at
        // 60 fps it turns 180 degrees a second.
        if (isRotate)
        {
            ShowPlayer.transform.Rotate(new Vector3(0, -1, 0) * 3f);
        }
    }


    /// <summary>
    /// Makes one button per RoleInfo entry, with ballID equal to its index and the config name as
    /// its GameObject name. The range checks put 11 buttons on the first page and 12 on each later
    /// one: for example i = 11 goes to LeveList[1] and i = 46 to LeveList[3].
    /// </summary>
    private void CreateItem()
    {
        RoleConfig RoleConfig = ConfigList._instance.RoleConfig;
        for (int i = 0; i < RoleConfig._RoleInfo.Count; i++)
        {
            GameObject ob = Instantiate(BallTtem);
            ob.GetComponent<TypeBallBtn>().ballID = i;
            ob.SetActive(true);
            ob.name = RoleConfig.GetInfo(i).Name;
            if (i < 11)
            {
                ob.transform.parent = LeveList[0];
            }
            else if (i >= 11 && i < 23)
            {
                ob.transform.parent = LeveList[1];
            }
            else if (i >= 23 && i < 35)
            {
                ob.transform.parent = LeveList[2];
            }
            else if (i >= 35 && i < 47)
            {
                ob.transform.parent = LeveList[3];
            }

            // Setting transform.parent keeps the world transform, so scale and position are reset
            // here to sit the button at its parent's origin at unit scale.
            ob.transform.localScale = new Vector3(1, 1, 1);
            ob.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// With animPlay, plays ShowPlayerIn and turns rotation on once AnimListener reports its end.
    /// Without it, snaps the ball to local (0, 540, 0) with no rotation and stops the spin.
    /// </summary>
    public void PlayAnim(bool animPlay = true)
    {
        ShowPlayer.GetComponent<Renderer>().material.mainTexture =
            UserData._instance.ballTexture[UserData._instance.currentBallID];
        if (animPlay)
        {
            ShowPlayer.Play("ShowPlayerIn");
            StartCoroutine(UserData._instance.AnimListener(ShowPlayer, "ShowPlayerIn", () => { isRotate = true; }));
        }
        else
        {
            ShowPlayer.transform.localPosition = new Vector3(0, 540, 0);
            ShowPlayer.transform.localRotation = Quaternion.identity;
            isRotate = false;
        }
    }

    /// <summary>
    /// An id of −1 stops the animation and the spin and leaves the texture alone. Any other id must
    /// be a valid ballTexture index; the spin then starts either after ShowPlayerIn ends or at
    /// once.
    /// </summary>
    public void PlayAnim2(int id, bool animPlay = true)
    {
        if (id == -1)
        {
            ShowPlayer.Stop();
            isRotate = false;
        }
        else
        {
            ShowPlayer.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[id];
            if (animPlay)
            {
                ShowPlayer.Play("ShowPlayerIn");
                StartCoroutine(UserData._instance.AnimListener(ShowPlayer, "ShowPlayerIn", () => { isRotate = true; }));
            }
            else
            {
                isRotate = true;
            }
        }
    }

    /// <summary>
    /// All effects happen in the ad callback: the ad counters are raised, MergeDlg refreshes, and
    /// OpenBoxTip is set up with addNum 1 and only its Skin icon visible. No fragment count is
    /// changed in this method itself.
    /// </summary>
    public void WatchedForSkin()
    {
        AudioManager._instance.PlayAudioEffect("Btn");

        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            {
                //开宝箱任务
                AppData.Instance.getADTimes_5 += 1;
                // Both ad counters are raised in the callback, around the two MergeDlg refresh
                // calls.
                MergeDlg._instance.RefreshDailyMaskNum();
                MergeDlg._instance.RefreshAchieveNum();
                AppData.Instance._GetADTimes += 1;


                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.getButtonShow.text = "领取";
                OpenBoxTip._instance.addNum = 1;
                OpenBoxTip._instance.RewardT.text = "皮肤碎片1";
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                OpenBoxTip._instance.Skin.SetActive(true);
                OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                OpenBoxTip._instance.Xin.SetActive(false);
                OpenBoxTip._instance.R_prop.SetActive(false);
                Debug.LogError("111111111");
            }
        });
    }

    /// <summary>
    /// Selects the Feidie item: shows its highlight and its coin and video buttons, and hides the
    /// Huzhao ones and HaveShow. GetHuzhao is the mirror.
    /// </summary>
    public void GetFeidie()
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        chooseFeidie.SetActive(true);
        chooseHuzhao.SetActive(false);

        PayFeidieBtn.gameObject.SetActive(true);
        PayHuzhaoBtn.gameObject.SetActive(false);

        WatchFeidieBtn.gameObject.SetActive(true);
        WatchHuzhaoBtn.gameObject.SetActive(false);
        HaveShow.SetActive(false);
    }

    public void GetHuzhao()
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        chooseFeidie.SetActive(false);
        chooseHuzhao.SetActive(true);

        PayHuzhaoBtn.gameObject.SetActive(true);
        PayFeidieBtn.gameObject.SetActive(false);

        WatchFeidieBtn.gameObject.SetActive(false);
        WatchHuzhaoBtn.gameObject.SetActive(true);
        HaveShow.SetActive(false);
    }

    /// <summary>
    /// The price is 500 × getSpeed / 2 in doubles, so getSpeed 3 costs 750 coins. The check and the
    /// deduction use the same expression, so a passed check never takes the balance below zero. The
    /// statistic is logged only after the check, so failed attempts are not counted.
    /// </summary>
    public void PayFeidie()
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        if (UserData._instance.CoinNum < 500d * AppData.Instance.getSpeed/2d)
        {
            Debug.Log("金币不足...");
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        SDKTool._instan.UMStatistics(71,"商店界面金币购买飞碟道具次数");
        UserData._instance.CoinNum -= 500d*AppData.Instance.getSpeed/2d;
        // Copies the new balance to AppData, so both coin fields hold the same value after a
        // purchase.
        AppData.Instance.CoinNum = UserData._instance.CoinNum;
        UserData._instance.FeidieNum += 1;
        GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
        myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
    }

    /// <summary>
    /// Both statistics are logged before the ad-removal check, so each tap counts whether or not a
    /// video is watched. With ads removed the item is granted at once and the ad counters stay
    /// unchanged.
    /// </summary>
    public void WatchForFeidie()
    {
        SDKTool._instan.UMStatistics(72,"商店界面广告购买飞碟道具次数");
        AudioManager._instance.PlayAudioEffect("Btn");
        SDKTool._instan.TrackStatistics("event_6");
        if (UserData._instance.isRemoveAD)
        {
            UserData._instance.FeidieNum += 1;
            GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
            myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
        }
        else
        {
            // Without ad removal, the item and the ad counters change only inside the ad callback.
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
            {
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;

                    UserData._instance.FeidieNum += 1;
                    GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
                    myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
                }
            });
        }
    }

    /// <summary>
    /// Same price rule and order as PayFeidie, but it counts Huzhao and saves it under the "Huzhao"
    /// key.
    /// </summary>
    public void PayHuzhao()
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        if (UserData._instance.CoinNum < 500d * AppData.Instance.getSpeed/2d)
        {
            Debug.Log("金币不足...");
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        SDKTool._instan.UMStatistics(69,"商店界面金币购买护盾道具次数");
        UserData._instance.CoinNum -= 500d*AppData.Instance.getSpeed/2d;
        AppData.Instance.CoinNum = UserData._instance.CoinNum;
        UserData._instance.HuzhaoNum += 1;
        GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
        myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
    }

    /// <summary>
    /// Mirrors WatchForFeidie for Huzhao, with the same grant path when ads are removed and the
    /// same counting of ad views.
    /// </summary>
    public void WatchForHuzhao()
    {
        SDKTool._instan.UMStatistics(70,"商店界面广告购买护盾道具次数");
        AudioManager._instance.PlayAudioEffect("Btn");
        SDKTool._instan.TrackStatistics("event_6");
        if (UserData._instance.isRemoveAD)
        {
            UserData._instance.HuzhaoNum += 1;
            GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
            myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
        }
        else
        {
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
            {
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;


                    UserData._instance.HuzhaoNum += 1;
                    GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
                    myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
                }
            });
        }
    }

    /// <summary>
    /// Does the same as the "PatchBtn" slide-out branch: the button stays disabled and isOut stays
    /// false until outAnima ends.
    /// </summary>
    void PlayPatchOut()
    {
        PatchBtn.enabled = false;
        isOut = false;
        bgAnima.Play("outAnima");
        StartCoroutine(UserData._instance.AnimListener(bgAnima, "outAnima", () =>
        {
            PatchBtn.enabled = true;
            isOut = true;
        }));
    }

    /// <summary>
    /// Dispatches on the GameObject name of the tapped button, so renaming a button in the scene
    /// stops its case from running. Unknown names only play the click sound.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (button.name)
        {
            case "ReturnBtn":
                UIControl._instance.ResetToggles();
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                break;
            case "PatchBtn":
                // Disabled until the animation callback runs, so a second tap cannot start the
                // opposite slide halfway; isOut picks the direction.
                PatchBtn.enabled = false;
                if (isOut)
                {
                    bgAnima.Play("backAnima");
                    StartCoroutine(UserData._instance.AnimListener(bgAnima, "backAnima", () =>
                    {
                        PatchBtn.enabled = true;
                        isOut = false;
                    }));
                }
                else
                {
                    bgAnima.Play("outAnima");
                    StartCoroutine(UserData._instance.AnimListener(bgAnima, "outAnima", () =>
                    {
                        PatchBtn.enabled = true;
                        isOut = true;
                    }));
                }
                break;
            // Attribute 0 needs no unlock, so this clears every red frame, lock icon and check
            // mark and saves 0 right away.
            case "NoPatchBtn":
                Patch.SetActive(false);
                WatchPatchBtn.gameObject.SetActive(false);
                foreach (var VARIABLE in chooseList)
                {
                    VARIABLE.SetActive(false);
                }

                chooseList[0].SetActive(true);
                foreach (var VARIABLE in currentList)
                {
                    VARIABLE.color = Color.white;
                }

                foreach (var VARIABLE in suoList)
                {
                    VARIABLE.SetActive(false);
                }

                UserData._instance.MyPatch = 0;
                GameData._instance.SetInt("MyPatch", 0);
                break;
            // Locked path: frames attribute 1 in red, shows its lock and the video button, and
            // leaves MyPatch unchanged until the ad completes. Unlocked path: selects and saves 1
            // at once.
            case "PatchBtn1":
                patchT.text = "附加属性：开始游戏自带一个护盾";
                Patch.SetActive(true);
                if (!GameData._instance.GetBool("Patch1", false))
                {
                    foreach (var VARIABLE in currentList)
                    {
                        VARIABLE.color = Color.white;
                    }

                    currentList[1].color = Color.red;
                    foreach (var VARIABLE in suoList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    suoList[1].SetActive(true);
                    WatchPatchBtn.gameObject.SetActive(true);
                    // Only this check mark is hidden; a check mark on the current selection stays,
                    // matching the MyPatch value, which has not changed.
                    chooseList[1].SetActive(false);


                    // RemoveAllListeners drops runtime listeners, so only the last tapped locked
                    // attribute gets unlocked; without it, tapping PatchBtn1 then PatchBtn2 would
                    // unlock both with one video. Listeners set in the Inspector are persistent
                    // and are not removed.
                    WatchPatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                   
                    WatchPatchBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            AppData.Instance.getADTimes_5 += 1;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            AppData.Instance._GetADTimes += 1;

                            Debug.LogError("视频解锁1...");
                            // Once Patch1 is saved as true, later taps take the else branch and
                            // select the attribute without a video.
                            GameData._instance.SetBool("Patch1", true);
                            UserData._instance.MyPatch = 1;
                            GameData._instance.SetInt("MyPatch", 1);
                            foreach (var VARIABLE in chooseList)
                            {
                                VARIABLE.SetActive(false);
                            }

                            chooseList[1].SetActive(true);
                            currentList[1].color = Color.white;
                            suoList[1].SetActive(false);
                            WatchPatchBtn.gameObject.SetActive(false);
                        });
                    });
                }
                else
                {
                    Debug.LogError("选择1...");
                    UserData._instance.MyPatch = 1;
                    GameData._instance.SetInt("MyPatch", 1);
                    foreach (var VARIABLE in chooseList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    chooseList[1].SetActive(true);
                }

                break;
            // Same flow as PatchBtn1, using index 2 and the "Patch2" unlock key.
            case "PatchBtn2":
                patchT.text = "附加属性：电池充能速度加快1/5";
                Patch.SetActive(true);
                if (!GameData._instance.GetBool("Patch2", false))
                {
                    foreach (var VARIABLE in currentList)
                    {
                        VARIABLE.color = Color.white;
                    }

                    currentList[2].color = Color.red;
                    foreach (var VARIABLE in suoList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    suoList[2].SetActive(true);
                    WatchPatchBtn.gameObject.SetActive(true);
                    chooseList[2].SetActive(false);


                    // Rebinding here replaces any listener left by another locked attribute.
                    WatchPatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                
                    WatchPatchBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            AppData.Instance.getADTimes_5 += 1;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            AppData.Instance._GetADTimes += 1;

                            Debug.LogError("视频解锁2...");
                            GameData._instance.SetBool("Patch2", true);
                            UserData._instance.MyPatch = 2;
                            GameData._instance.SetInt("MyPatch", 2);
                            foreach (var VARIABLE in chooseList)
                            {
                                VARIABLE.SetActive(false);
                            }

                            chooseList[2].SetActive(true);
                            currentList[2].color = Color.white;
                            suoList[2].SetActive(false);
                            WatchPatchBtn.gameObject.SetActive(false);
                        });
                    });
                }
                else
                {
                    Debug.LogError("选择2...");
                    UserData._instance.MyPatch = 2;
                    GameData._instance.SetInt("MyPatch", 2);
                    foreach (var VARIABLE in chooseList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    chooseList[2].SetActive(true);
                }

                break;
            // Same flow as PatchBtn1, using index 3 and the "Patch3" unlock key.
            case "PatchBtn3":
                patchT.text = "附加属性：按住加速速度变为2.5倍";
                Patch.SetActive(true);
                if (!GameData._instance.GetBool("Patch3", false))
                {
                    foreach (var VARIABLE in currentList)
                    {
                        VARIABLE.color = Color.white;
                    }

                    currentList[3].color = Color.red;
                    foreach (var VARIABLE in suoList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    suoList[3].SetActive(true);
                    WatchPatchBtn.gameObject.SetActive(true);
                    chooseList[3].SetActive(false);


                    // Rebinding here replaces any listener left by another locked attribute.
                    WatchPatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                 
                    WatchPatchBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            AppData.Instance.getADTimes_5 += 1;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            AppData.Instance._GetADTimes += 1;

                            Debug.LogError("视频解锁3...");
                            GameData._instance.SetBool("Patch3", true);
                            UserData._instance.MyPatch = 3;
                            GameData._instance.SetInt("MyPatch", 3);
                            foreach (var VARIABLE in chooseList)
                            {
                                VARIABLE.SetActive(false);
                            }

                            chooseList[3].SetActive(true);
                            currentList[3].color = Color.white;
                            suoList[3].SetActive(false);
                            WatchPatchBtn.gameObject.SetActive(false);
                        });
                    });
                }
                else
                {
                    Debug.LogError("选择3...");
                    UserData._instance.MyPatch = 3;
                    GameData._instance.SetInt("MyPatch", 3);
                    foreach (var VARIABLE in chooseList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    chooseList[3].SetActive(true);
                }

                break;
            // Same flow as PatchBtn1, using index 4 and the "Patch4" unlock key.
            case "PatchBtn4":
                patchT.text = "附加属性：金币获取速度提升100%";
                Patch.SetActive(true);
                if (!GameData._instance.GetBool("Patch4", false))
                {
                    foreach (var VARIABLE in currentList)
                    {
                        VARIABLE.color = Color.white;
                    }

                    currentList[4].color = Color.red;
                    foreach (var VARIABLE in suoList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    suoList[4].SetActive(true);
                    WatchPatchBtn.gameObject.SetActive(true);
                    chooseList[4].SetActive(false);


                    // Rebinding here replaces any listener left by another locked attribute.
                    WatchPatchBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                
                    WatchPatchBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                        {
                            AppData.Instance.getADTimes_5 += 1;
                            MergeDlg._instance.RefreshDailyMaskNum();
                            MergeDlg._instance.RefreshAchieveNum();
                            AppData.Instance._GetADTimes += 1;

                            Debug.LogError("视频解锁4...");
                            // Saving the key lets OnEnable and later taps treat attribute 4 as
                            // unlocked.
                            GameData._instance.SetBool("Patch4", true);
                            UserData._instance.MyPatch = 4;
                            GameData._instance.SetInt("MyPatch", 4);
                            foreach (var VARIABLE in chooseList)
                            {
                                VARIABLE.SetActive(false);
                            }

                            chooseList[4].SetActive(true);
                            currentList[4].color = Color.white;
                            suoList[4].SetActive(false);
                            WatchPatchBtn.gameObject.SetActive(false);
                        });
                    });
                }
                else
                {
                    Debug.LogError("选择4...");
                    UserData._instance.MyPatch = 4;
                    GameData._instance.SetInt("MyPatch", 4);
                    foreach (var VARIABLE in chooseList)
                    {
                        VARIABLE.SetActive(false);
                    }

                    chooseList[4].SetActive(true);
                }

                break;
        }
    }
}
