/*
 * Runs the main mode-selection screen. Each time it is shown, it refreshes the prop count and skin
 * name, builds or updates the row of 30 ball skins, and sets the lock state of five game modes. A
 * mode unlocks when the highest ball level reaches its threshold (5, 8, 11, 12 or 13) or after a
 * video ad. Its state is stored under the keys Jiesuo1 to Jiesuo5, with 0 for locked and 1 for
 * unlocked. Refresh plays the unlock animation only while the stored flag is still 0, then sets it
 * to 1. The two private fields carry the clicked ad button's key and lock index into the ad
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainDlg : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake to the latest instance.
    /// </summary>
    public static MainDlg _instance;

    //爱心的起始位置
    [Header("爱心获取位置")]
    public Transform startXinPos;
    //无敌大招显示
    [Header("主界面大招数量显示")]
    public Text R_propNum;
    //皮肤信息
    [Header("皮肤预制")]
    public GameObject skinInfo;
    //存储皮肤的父节点
    [Header("创建皮肤父节点")]
    public Transform skinParent;
    //创建偏移量的游戏对象
    [Header("第一个与最后一个创建的空对象")]
    public GameObject kongSkin;
    //皮肤集合
    [Header("存储创建的皮肤预制")]
    public List<GameObject> skinInfoList;
    //隐藏金币
    public GameObject CoinObj;
    //隐藏下面组件
    public GameObject info;
    //第一次进入游戏加引导界面
    [Header("第一次进入游戏教学")]
    public GameObject TeachUI;
    //主界面解锁动画
    [Header("主界面锁")]
    public List<Animation> _suo;
    //主界面解锁特效
    [Header("主界面解锁特效")]
    public List<GameObject> openEffect;
    //主界面皮肤名显示
    [Header("主界面皮肤名字显示")]
    public Text skinName;

    //视频解锁按钮预制
    [Header("视频按钮")]
    public List<GameObject> adListBtn;

    /// <summary>
    /// These are read inside the ad callback at the time it runs, so a second click before the
    /// first ad returns replaces the values the first callback will use.
    /// </summary>
    string adUnlockKey = "";
    int adUnlockIndex = 0;

    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        //第一次进入游戏时显示教学动画
        if (GameData._instance.GetInt("GameTimes", 0) != 1)
        {
            TeachUI.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the pressed button's name to its unlock key and lock index and logs a statistic. If the
    /// name matches none of the five, the fields keep whatever an earlier click set, and the ad is
    /// shown either way.
    /// </summary>
    public void BtnClickList(GameObject obj)
    {
        if (obj.name == "AdBtn1")
        {
            adUnlockKey = "Jiesuo1";
            adUnlockIndex = 0;
            SDKTool._instan.UMStatistics(174, "高空弹球广告解锁次数");
        }
        if (obj.name == "AdBtn2")
        {
            adUnlockKey = "Jiesuo2";
            adUnlockIndex = 1;
            SDKTool._instan.UMStatistics(175, "球球向前冲广告解锁次数");
        }
        if (obj.name == "AdBtn3")
        {
            adUnlockKey = "Jiesuo3";
            adUnlockIndex = 2;
            SDKTool._instan.UMStatistics(176, "球球休闲对战广告解锁次数");
        }
        if (obj.name == "AdBtn4")
        {
            adUnlockKey = "Jiesuo4";
            adUnlockIndex = 3;
            SDKTool._instan.UMStatistics(177, "撞击保龄球广告解锁次数");
        }
        if (obj.name == "AdBtn5")
        {
            adUnlockKey = "Jiesuo5";
            adUnlockIndex = 4;
            SDKTool._instan.UMStatistics(178, "滑球记单词广告解锁次数");
        }
        // The ad callback bumps the shared ad counters and refreshes MergeDlg's counters before
        // opening the lock through AdBack.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            AppData.Instance.getADTimes_5++;
            MergeDlg._instance.RefreshDailyMaskNum();
            MergeDlg._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;
            AdBack(adUnlockKey, adUnlockIndex);
        });
    }

    /// <summary>
    /// Passes straight through to Refresh, which animates only if the mode is still stored as
    /// locked.
    /// </summary>
    private void AdBack(string _name, int _id) {
        Refresh(_name,_id);
    }

    private void OnEnable()
    {
        SDKTool._instan.HideAd(AdType.Banner.ToString(), "0");
        R_propNum.text = AppData.Instance.R_propNum.ToString();
        foreach (GameObject obj in openEffect)
        {
            obj.SetActive(false);
        }
        // curTank is 1-based here: curTank 1 shows ballInfoNames[0].
        skinName.text = UserData._instance.ballInfoNames[AppData.Instance.curTank-1];
        CreateOrFreshSkin();
        UserData._instance.Restore();
        UserData._instance.isPass = false;
        CoinObj.SetActive(true);
        info.SetActive(true);

        if (AudioManager._instance != null)
        {
            AudioManager._instance.PlayBGAudio("Main");
        }
        if (UserData._instance != null)
        {
            UserData._instance.RandomType();
            UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        }
        if (Road.Instance != null)
            Road.Instance.desAll();

        UIControl._instance.isStart = true;
        UIControl._instance.isEnd = false;
        CoinObj.SetActive(true);

        //解锁部分相关
        if (AppData.Instance.MaxBallLv >= 5)
        {
            // Each of the five locks is handled the same way. Reaching the level threshold routes
            // through Refresh, which animates once and afterwards just hides the lock. Below the
            // threshold, a stored 0 shows the ad button and lock, and a stored 1 from an earlier
            // ad unlock hides both. With MaxBallLv 9, locks 0 and 1 go through Refresh and locks 2
            // to 4 depend on their stored flags.
            Refresh("Jiesuo1", 0);
        }
        else if (GameData._instance.GetInt("Jiesuo1", 0) == 0)
        {
            adListBtn[0].SetActive(true);
            _suo[0].gameObject.SetActive(true);
        }
        else
        {
            adListBtn[0].SetActive(false);
            _suo[0].gameObject.SetActive(false);
        }



        if (AppData.Instance.MaxBallLv >= 8)
        {
            Refresh("Jiesuo2", 1);
        }
        else if (GameData._instance.GetInt("Jiesuo2", 0) == 0)
        {
            adListBtn[1].SetActive(true);
            _suo[1].gameObject.SetActive(true);
        }
        else
        {
            adListBtn[1].SetActive(false);
            _suo[1].gameObject.SetActive(false);
        }

        if (AppData.Instance.MaxBallLv >= 11)
        {
            Refresh("Jiesuo3", 2);
        }
        else if (GameData._instance.GetInt("Jiesuo3", 0) == 0)
        {
            adListBtn[2].SetActive(true);
            _suo[2].gameObject.SetActive(true);
        }
        else
        {
            adListBtn[2].SetActive(false);
            _suo[2].gameObject.SetActive(false);
        }

        if (AppData.Instance.MaxBallLv >= 12)
        {
            Refresh("Jiesuo4", 3);
        }
        else if (GameData._instance.GetInt("Jiesuo4", 0) == 0)
        {
            adListBtn[3].SetActive(true);
            _suo[3].gameObject.SetActive(true);
        }
        else
        {
            adListBtn[3].SetActive(false);
            _suo[3].gameObject.SetActive(false);
        }



        if (AppData.Instance.MaxBallLv >= 13)
        {
            Refresh("Jiesuo5", 4);
        }
        else if (GameData._instance.GetInt("Jiesuo5", 0) == 0)
        {
            adListBtn[4].SetActive(true);
            _suo[4].gameObject.SetActive(true);
        }
        else
        {
            adListBtn[4].SetActive(false);
            _suo[4].gameObject.SetActive(false);
        }


    }

    //方法
    public void Refresh(string _name,int _id)
    {
        //判断是否解锁
        if (GameData._instance.GetInt(_name, 0) == 0)
        {
            // The flag is written before the animation starts. If the screen is disabled
            // mid-animation, OnDisable stops the coroutine, and the next enable takes the else
            // branch: it hides the lock and ad button without replaying the animation or showing
            // the effect.
            GameData._instance.SetInt(_name, 1);
            //恢复父节点
            _suo[_id].gameObject.SetActive(true);
            //播放动画
            _suo[_id].Play("mainJiesuo");

            //缓存挂载节点以防unisener出现异常
            GameObject go = _suo[_id].gameObject;

            AudioManager._instance.PlayAudioEffect("jiesuo", false);
            //判断动画执行情况
            StartCoroutine(UserData._instance.AnimListener(_suo[_id], "mainJiesuo", () =>
            {
                //显示父节点
                openEffect[_id].SetActive(true);
                // On completion the effect for this mode is shown and both the ad button and the
                // lock object are hidden; go is the lock object captured before the coroutine
                // started.
                adListBtn[_id].SetActive(false);
                go.gameObject.SetActive(false);
            }));
        }
        else
        {
            // Already unlocked, so there is no animation or effect; the ad button and the lock are
            // simply hidden.
            adListBtn[_id].SetActive(false);
            _suo[_id].gameObject.SetActive(false);
        }
}


    /// <summary>
    /// 协程
    /// </summary>
    private IEnumerator Out1(int _id)
    {
        // Waits one second and then shows the unlock effect at the given index.
        yield return new WaitForSeconds(1f);
        openEffect[_id].SetActive(true);
    }

    /// <summary>
    /// 创建皮肤信息
    /// </summary>
    public void CreateOrFreshSkin()
    {
        // An empty parent means the list has not been built yet. It is built as one spacer, 30
        // skins and a closing spacer, so skinInfoList holds 32 entries with skin k (0-based) at
        // index k+1. Later calls only restyle the existing entries.
        if (skinParent.childCount == 0)
        {
            //重置列表
            skinInfoList.Clear();
            skinInfoList = new List<GameObject>();

            //前偏移量
            GameObject kongBeg = Instantiate(kongSkin, skinParent);
            skinInfoList.Add(kongBeg);

            //循环产生皮肤列表
            for (int i = 0; i < 30; i++)
            {
                // Skin i (0-based) uses sprite i. It is unlocked when MaxBallLv is at least i+1,
                // and it is enlarged to 1.6 and marked chosen when curTank equals i+1.
                GameObject obj = Instantiate(skinInfo, skinParent);
                SkinInfo _skinInfo = obj.GetComponent<SkinInfo>();

                //先重置状态
                //缩放
                _skinInfo.info.localScale = new Vector3(1, 1, 1);
                //颜色
                _skinInfo.skin.sprite = UserData._instance.ballInfoSprites[i];
                _skinInfo.skin.color = Color.white;
                //锁
                _skinInfo.suo.SetActive(false);
                //选中状态
                _skinInfo.choose.SetActive(false);

                //进行判断
                //是否解锁
                if (AppData.Instance.MaxBallLv >= i+1)
                {
                    _skinInfo.skin.color = Color.white;
                    _skinInfo.suo.SetActive(false);
                }
                else
                {
                    _skinInfo.skin.color = Color.black;
                    _skinInfo.suo.SetActive(true);
                }

                //是否选中
                if (AppData.Instance.curTank == i+1)
                {
                    _skinInfo.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    _skinInfo.choose.SetActive(true);
                }

                skinInfoList.Add(obj);
            }

            //后偏移量
            GameObject kongLast = Instantiate(kongSkin, skinParent);
            skinInfoList.Add(kongLast);
        }
        else
        {
            // The spacers at index 0 and at the last index are skipped. Here the list index i is
            // itself the 1-based skin number, so the sprite is i-1 and the checks compare
            // MaxBallLv and curTank with i. For example, with MaxBallLv 4, index 5 is drawn black
            // with its lock shown.
            for (int i = 1; i < skinInfoList.Count-1; i++)
            {
                SkinInfo _skinInfo = skinInfoList[i].GetComponent<SkinInfo>();

                //先重置状态
                //缩放
                _skinInfo.info.localScale = new Vector3(1, 1, 1);
                //颜色
                _skinInfo.skin.sprite = UserData._instance.ballInfoSprites[i - 1];
                // Each entry is reset to normal scale and the white, unlocked look before the
                // checks, so a skin chosen on an earlier visit loses its enlarged look.
                _skinInfo.skin.color = Color.white;

                //锁
                _skinInfo.suo.SetActive(false);
                //选中状态
                _skinInfo.choose.SetActive(false);

                //进行判断
                //是否解锁
                if (AppData.Instance.MaxBallLv >= i)
                {
                    _skinInfo.skin.color = Color.white;
                    _skinInfo.suo.SetActive(false);
                }
                else
                {
                    _skinInfo.skin.color = Color.black;
                    _skinInfo.suo.SetActive(true);
                }

                //是否选中
                if (AppData.Instance.curTank == i)
                {
                    _skinInfo.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    _skinInfo.choose.SetActive(true);
                }
            }
        }

    }

    private void OnDisable()
    {
        // Stops pending unlock-animation callbacks and hides every unlock effect, so effects are
        // seen only right after an unlock.
        StopAllCoroutines();
        for (int i = 0; i < openEffect.Count; i++)
        {
            openEffect[i].SetActive(false);
        }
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
        // Buttons are told apart by their GameObject names; an unmatched name only plays the click
        // sound.
        switch (btn.name)
        {
            case "XinBtn":
                //埋点
                SDKTool._instan.UMStatistics(135, "玩法选择爱心广告点击次数");
                // After the ad, heart rewards fly from startXinPos to the UI target and the
                // free-heart achievement counter goes up.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UIControl._instance.CollectCoin(startXinPos, UIControl._instance.xinEnd, 2, 2, 2);
                    //获得成就——免费爱心，次数++
                    AppData.Instance.getXinNum++;
                });
                break;
            case "SkyBtn":
                //埋点
                SDKTool._instan.UMStatistics(137, "拖尾商店界面展示次数");
                UIControl._instance.ShowTips(TipsId.SkinTip);
                break;
            case "R_propBtn":
                //埋点
                SDKTool._instan.UMStatistics(136, "玩法选择无敌大招广告点击次数");
                // After the ad, the shared reward tip is set up for one invincible-move prop. Only
                // R_prop and R_obj are shown, and every other reward object and OtherObj entry is
                // hidden.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "领取";
                    OpenBoxTip._instance.addNum = 1;
                    OpenBoxTip._instance.isThreeShow = true;
                    OpenBoxTip._instance.RewardT.text = "无敌大招1";
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(true);
                    OpenBoxTip._instance.R_obj.SetActive(true);
                    foreach (GameObject obj in OpenBoxTip._instance.OtherObj)
                    {
                        obj.SetActive(false);
                    }
                });
                break;
        }
    }
}
