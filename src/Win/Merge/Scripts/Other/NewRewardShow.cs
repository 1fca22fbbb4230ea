/*
 * Runs a shop screen for ball trail effects. It shows one trail at a time on a moving preview,
 * lets the player page left and right through Tails, picks or buys a trail, and offers a video ad
 * when diamonds run short. The previewed _index is checked against AppData's equipped _tailIndex
 * and owned flags _gotTailIndex to decide whether Pay, Choose or the chosen marker shows. OnEnable
 * and the paging methods call Init to send the preview back to startPos; Update then slides it to
 * endPos and sways it sideways while this object drifts forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewRewardShow : MonoBehaviour
{
    [Header("拖尾名字")]
    public Text tailName;
    [Header("钻石不足界面")]
    public GameObject NoDiamondUI;
    [Header("钻石领取上线UI提示")]
    public GameObject FullTip;
    /// <summary>
    /// Seconds FullTip has been showing, counted in scaled time.
    /// </summary>
    [Header("提示计时器")]
    public float timer;
    [Header("钻石获取位置")]
    public Transform diaPos;
    /// <summary>
    /// Their lifetime is set to 0 while the preview jumps and back to 1 afterwards.
    /// </summary>
    [Header("更换修改时间")]
    public List<TrailRenderer> trailRenderers;
    public List<GameObject> Players;
    [Header("拖尾")]
    public List<GameObject> Tails;
    [Header("解锁按钮")]
    public GameObject PayBtn;
    [Header("选择按钮")]
    public GameObject ChooseBtn;
    [Header("已经选择")]
    public GameObject Yixuan;
    /// <summary>
    /// Index of the trail being previewed, which may differ from the equipped one.
    /// </summary>
    [Header("当前选择下标")]
    public int _index;
   [Header("左滑")] public Button Left;
   [Header("右滑")]public Button Right;
    public Transform showBall;
    public Transform showParent;
    public Transform startPos;
    public Transform endPos;
    /// <summary>
    /// Phase of the sideways sway, advancing by speed / 100 each frame.
    /// </summary>
    float radian;
    /// <summary>
    /// Growing Lerp factor for the slide-in, in unscaled seconds.
    /// </summary>
    float time;
    bool isMoveIn = true;
    float speed =7;
    /// <summary>
    /// Sway amplitude in local x around endPos.
    /// </summary>
    float dis=2.5f;
    private void OnEnable()
    {
        tailName.text = UserData._instance.TailName[AppData.Instance._tailIndex];
        FullTip.SetActive(false);
        timer = 0;
        NoDiamondUI.SetActive(false);
        showParent.gameObject.SetActive(true);
        for(int i=0;i< trailRenderers.Count; i++)
        {
            trailRenderers[i].time = 0;
        }
        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);
        // curTank is one-based: tank 1 shows Players[0].
        for (int i = 0; i < Players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                Players[i].SetActive(true);
            }
            else
            {
                Players[i].SetActive(false);
            }
        }
        for (int i = 0; i < trailRenderers.Count; i++)
        {
            trailRenderers[i].time = 1;
        }
        _index = AppData.Instance._tailIndex;
        // Left is hidden on the first trail and Right on the last; with a single trail, index 0
        // matches the first case, so Right still shows.
        if(_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if(_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        for (int i = 0; i < Tails.Count; i++)
        {
            if (i == AppData.Instance._tailIndex)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }


        Init();
    }

    public void Init()
    {
        // Resets the forward drift of this object and puts the preview back at startPos, ready for
        // the slide-in.
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;

    }

    private void OnDisable()
    {
        // Same reset as Init, so the screen reopens from the start position.
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        // Spins 5 degrees a frame about x, so the spin rate follows the frame rate.
        showBall.Rotate(new Vector3(1, 0, 0) * 5);
        if (isMoveIn)
        {
            // time grows every frame and is the Lerp factor, which Lerp clamps to 1, so each frame
            // covers a growing share of the remaining gap: at 0.5 s in, it closes half the gap,
            // and once time reaches 1 it lands on endPos.
            float slerpValue = time += Time.unscaledDeltaTime;
            showParent.localPosition = new Vector3(Mathf.Lerp(showParent.localPosition.x, endPos.localPosition.x, slerpValue), Mathf.Lerp(showParent.localPosition.y, endPos.localPosition.y, slerpValue), Mathf.Lerp(showParent.localPosition.z, endPos.localPosition.z, slerpValue));
            if (Vector3.Distance(showParent.localPosition, endPos.localPosition) <= 0.1f)
            {
                // Snapping removes the last small gap before the sway begins.
                isMoveIn = false;
                showParent.localPosition = endPos.localPosition;
            }
        }
        else
        {
            // Sway phase: this object drifts forward 10 units per unscaled second while the
            // preview swings in x.
            transform.Translate(Vector3.forward * 10 * Time.unscaledDeltaTime);
            radian += speed / 100;
            // Example: radian rises by 0.07 a frame, so x = 2.5 * sin(radian) spans ±2.5, one full
            // cycle taking about 90 frames.
            float x = Mathf.Sin(radian)*dis;
            if (speed <= 0)
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x - x,showParent.transform.localPosition.y,showParent.transform.localPosition.z);
            }
            else
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x + x,showParent.transform.localPosition.y,showParent.transform.localPosition.z);
            }

        }

        if(FullTip.activeInHierarchy)
        {
            // Uses scaled time, unlike the preview, so the tip closes after one scaled second.
            timer += Time.deltaTime;
            if(timer >= 1)
            {
                timer = 0;
                FullTip.SetActive(false);
            }
        }
    }

    public void GoLeft()
    {
        // The Left button is hidden at index 0, which keeps _index from going below 0.
        _index--;
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if(_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        // All tails are hidden and trails cut to zero lifetime now; WaitOne turns the new one on a
        // frame later, after Init has moved the preview back, so no trail is drawn along that
        // jump.
        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        for (int i = 0; i < trailRenderers.Count; i++)
        {
            trailRenderers[i].time = 0;
        }
        Init();

        StartCoroutine(WaitOne());
        // Equipped shows the chosen marker, owned but not equipped shows Choose, and anything else
        // shows Pay.
        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            if (AppData.Instance._gotTailIndex[_index] == 1)
            {
                PayBtn.SetActive(false);
                ChooseBtn.SetActive(true);
                Yixuan.SetActive(false);
            }
            else
            {
                PayBtn.SetActive(true);
                ChooseBtn.SetActive(false);
                Yixuan.SetActive(false);
            }
        }
    }

    IEnumerator WaitOne()
    {
        // Waiting one frame lets the position reset from Init take effect before the trail is
        // shown.
        yield return null;
        for (int i = 0; i < Tails.Count; i++)
        {
            if(i == _index)
            {
                Tails[i].SetActive(true);
            }
            else
            {
                Tails[i].SetActive(false);
            }
        }

        for (int i = 0; i < trailRenderers.Count; i++)
        {
            trailRenderers[i].time = 1;
        }
    }
    public void GoRight()
    {
        // Mirror of GoLeft; Right is hidden on the last index, which keeps _index in range.
        _index++;
        tailName.text = UserData._instance.TailName[_index];
        if (_index == 0)
        {
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(true);
        }
        else if (_index == Tails.Count - 1)
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(false);
        }
        else
        {
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
        }

        for (int i = 0; i < Tails.Count; i++)
        {
            Tails[i].SetActive(false);
        }
        for (int i = 0; i < trailRenderers.Count; i++)
        {
            trailRenderers[i].time = 0;
        }
        Init();

        StartCoroutine(WaitOne());
        if (_index == AppData.Instance._tailIndex)
        {
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
        else
        {
            if (AppData.Instance._gotTailIndex[_index] == 1)
            {
                PayBtn.SetActive(false);
                ChooseBtn.SetActive(true);
                Yixuan.SetActive(false);
            }
            else
            {
                PayBtn.SetActive(true);
                ChooseBtn.SetActive(false);
                Yixuan.SetActive(false);
            }
        }
    }
    public void Choose()
    {
        // Ownership is not checked here; in the paging methods the Choose button shows only for
        // owned trails.
        AppData.Instance._tailIndex = _index;
        PayBtn.SetActive(false);
        ChooseBtn.SetActive(false);
        Yixuan.SetActive(true);
    }
    public void Pay()
    {
        // These analytics events are sent whether or not the purchase then succeeds.
        switch (_index)
        {
            case 0:
                break;
            case 1:
                SDKTool._instan.UMStatistics(138, "星空拖尾解锁");
                break;
            case 2:
                SDKTool._instan.UMStatistics(139, "火焰拖尾解锁");
                break;

        }

        // Every trail costs 100 diamonds; a short balance hides the preview and opens the
        // no-diamond panel instead.
        if (UserData._instance.DiamondNum < 100)
        {
            showParent.gameObject.SetActive(false);
            NoDiamondUI.SetActive(true);

            SDKTool._instan.UMStatistics(146, "钻石不足界面展示次数");
        }
        else
        {
            // On success the new balance is copied to AppData, and the trail is both equipped and
            // marked owned.
            UserData._instance.DiamondNum -= 100;
            AppData.Instance.DiamondNum = UserData._instance.DiamondNum;
            AppData.Instance._tailIndex = _index;
            AppData.Instance._gotTailIndex[_index] = 1;
            PayBtn.SetActive(false);
            ChooseBtn.SetActive(false);
            Yixuan.SetActive(true);
        }
    }
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // The button stays disabled while its action runs and is re-enabled at the end.
        btn.enabled = false;
        // Actions are chosen by the button GameObject's name; an unmatched name only plays the
        // click sound.
        switch (btn.name)
        {
            case "LastBtn":
                GoLeft();
                break;
            case "NextBtn":
                GoRight();
                break;
            case "ChooseBtn":
                Choose();
                break;
            case "PayBtn":
                Pay();
                break;
            case "CloseDiamondUIBtn":
                showParent.gameObject.SetActive(true);
                NoDiamondUI.SetActive(false);
                break;
            case "FreeDiamondBtn":
                SDKTool._instan.UMStatistics(147, "钻石不足广告获取次数");
                SDKTool._instan.UMStatistics(140, "拖尾商店广告获取钻石点击次数");
                // Three ad rewards is the cap: at or above it the full tip shows, with its timer
                // restarted only if the tip was hidden, and no ad is requested.
                if (AppData.Instance.getDiamondNum>=3)
                {
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);
                    if (FullTip.activeInHierarchy == false)
                    {
                        FullTip.SetActive(true);
                        timer = 0;
                    }
                    btn.enabled = true;
                    return;
                }
                // The counters, panel refreshes and diamond fly-in run in the delegate passed to
                // ShowAd, not at the click itself.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    AppData.Instance.getDiamondNum = AppData.Instance.getDiamondNum + 1;

                    // Plays the diamond collect effect from diaPos toward UIControl's diamondEnd.
                    UIControl._instance.CollectCoin(diaPos, UIControl._instance.diamondEnd, 10, 20, 1);
                    showParent.gameObject.SetActive(true);
                    NoDiamondUI.SetActive(false);

                });
                break;
        }
        // Reached in every case except the capped ad branch, which re-enables the button itself
        // and returns early.
        btn.enabled = true;

    }
}
