/*
 * Runs the revive-in-place dialog. On enable it shows coins and hearts, computes the percentage
 * still left to the goal for the current mode, and starts an 8-step countdown. Update drives the
 * countdown, the draining ring and the delayed skip button, and calls Close, which opens the
 * result dialog, when the count runs past zero. Pressing the reborn button spends a heart, or
 * grants one and flags isClickRelive when none are left. mVideoAdBack then revives the ball in a
 * way that depends on the mode and hides the dialog. Time.timeScale is set to 1 on enable, to 0
 * while the revive is handled, and back to 1 afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 在原地复活的界面
/// </summary>
public class InSituReviveDlg : MonoBehaviour
{
    public PlayerCollision playerCollision;
    [Header("复活界面复活爱心数量显示")]
    public Text xinNumT;
    [Header("复活界面当前获得金币数量显示")]
    public Text coinNumT;
    [Header("倒数圆环")]
    public Image slider;
    [Header("复活显示与终点距离")]
    public Text toEnd;
    /// <summary>
    /// Frame-equivalent counter (deltaTime*60); every 60 units is one second of countdown.
    /// </summary>
    private float secondFrames;
    /// <summary>
    /// Same units; at 120, which is 2 seconds, the skip button appears.
    /// </summary>
    private float skipFrames;
    public Text numText;
    public Animation CountDownAnim;
    [Header("跳过按钮")]
    public GameObject CloseBtn;
    private int percent;
    /// <summary>
    /// Ring length in frame units: 540 is 9 seconds. That matches the countdown, which shows 8 down
    /// to 0 and closes on the ninth second when the count reaches -1.
    /// </summary>
    private float ringFrames = 540;
    private bool startCountDown = true;
    private int countDown = 8;

    private void OnEnable()
    {
        coinNumT.text = UserData._instance.SetNumGUI(UserData._instance.getCoinNumOnce);
        xinNumT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        UserData._instance.isClickRelive = false;
        Time.timeScale = 1;
        ringFrames = 540;
        slider.fillAmount = 1;
        switch (UIControl._instance.gameMode)
        {
            case GameMode.EndlessGame:
                SDKTool._instan.UMStatistics(148, "疯狂左右滑球复活界面展示次数");
                break;
            case GameMode.JumpGame:
                SDKTool._instan.UMStatistics(156, "高空弹球复活界面展示次数");
                // Integer-truncated progress. Example: jumpNum 3 of jumpAllNum 8 gives 37, so the
                // text shows 63% remaining.
                percent = (int)(((float)(RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum) / (float)(RunIngDlg2._instance.RunIngCheckpointInfo.jumpAllNum)) * 100);
                toEnd.text = "还差" + (100 - percent) + "%到达终点";
                break;
            case GameMode.SameBallGame:
                SDKTool._instan.UMStatistics(160, "撞击保龄球复活界面展示次数");
                percent = (int)(((float)(RunIngDlg2._instance.collectHaveNum) / (float)(ConfigList._instance.CollectRoadNameConfig._collectRoadNameInfo[UserData._instance.sameBallCheckPointId].Num)) * 100);
                toEnd.text = "还差" + (100 - percent) + "%到达终点";
                break;
            case GameMode.WordGame:
                SDKTool._instan.UMStatistics(164, "滑球记单词复活界面展示次数");
                percent = (int)(((float)(RunIngDlg2._instance.allWord.Length) / (float)(RunIngDlg2._instance.words.Count)) * 100);
                Debug.LogError(percent);
                toEnd.text = "还差" + (100 - percent) + "%到达终点";
                break;
        }
        CloseBtn.SetActive(false);
        countDown = 8;
        secondFrames = 0;
        skipFrames = 0;
        numText.text = countDown + "";
        startCountDown = true;
        CountDownAnim.Play("CountDown2");
    }
    IEnumerator LoadCloseBtn()
    {
        yield return new WaitForSeconds(3f);
        CloseBtn.SetActive(true);
    }
    private void Update()
    {
        // Nothing counts down while the game is paused or slowed, because timeScale must be
        // exactly 1.
        if (Time.timeScale == 1 && startCountDown)
        {
            // Multiplying by 60 turns seconds into 60-fps frame units, so the thresholds below do
            // not depend on the real frame rate.
            skipFrames += Time.deltaTime * 60;
            if (skipFrames >= 120)
            {
                CloseBtn.SetActive(true);
            }
            secondFrames += Time.deltaTime * 60;
            ringFrames -= Time.deltaTime * 60;
            slider.fillAmount = ringFrames / 540f;
            if (secondFrames >= 60)
            {
                countDown -= 1;
                secondFrames = 0;
                // Counts 7 down to 0 each replay the tick animation and sound. The step that
                // reaches -1 clamps the count to 0 and closes the dialog.
                if (countDown >= 0)
                {
                    CountDownAnim.Play("CountDown2");
                    numText.text = countDown + "";
                    AudioManager._instance.PlayAudioEffect("daojishi", false);
                }               
                if (countDown < 0)
                {
                    secondFrames = 0;
                    countDown = 0;
                    Close();
                }
            }
        }
    }

    public void onBtnLisenter(Button btn)
    {
        // Dispatch goes by the clicked button's GameObject name, so the cases must match the scene
        // object names exactly.
        switch (btn.name)
        {
            case "AdRebornBtn":
                switch (UIControl._instance.gameMode)
                {
                    case GameMode.EndlessGame:
                        SDKTool._instan.UMStatistics(9, "疯狂左右滑球复活");
                        SDKTool._instan.UMStatistics(149, "疯狂左右滑球复活界面复活次数");
                        RunIngDlg2._instance.R_propNum.text = AppData.Instance.R_propNum.ToString();
                        break;
                    case GameMode.JumpGame:
                        SDKTool._instan.UMStatistics(10, "高空弹球复活");
                        SDKTool._instan.UMStatistics(157, "高空弹球复活界面复活次数");
                        break;
                    case GameMode.SameBallGame:
                        SDKTool._instan.UMStatistics(11, "撞击保龄球复活");
                        SDKTool._instan.UMStatistics(161, "撞击保龄球复活界面复活次数");
                        break;
                    case GameMode.WordGame:
                        SDKTool._instan.UMStatistics(12, "滑球记单词复活");
                        SDKTool._instan.UMStatistics(165, "滑球记单词复活界面复活次数");
                        break;
                }
                
                // Time is frozen while the heart is settled; mVideoAdBack restores timeScale 1 at
                // its end.
                Time.timeScale = 0;
                // A revive happens either way. With hearts left, one is spent. With none, the tip
                // and isClickRelive flag are set and the heart count becomes 1.
                if (UserData._instance._xinNum > 0)
                {
                    UserData._instance._xinNum -= 1;
                    Debug.LogError("爱心足够。。。");
                }
                else
                {
                    SDKTool._instan.UMStatistics(145, "所有玩法游戏中无爱心复活次数");
                    Debug.LogError("爱心不够，结算观看视频...");
                    UserData._instance.isClickRelive = true;
                    RunIngDlg2._instance.noXinReliveTip.SetActive(true);
                    UserData._instance._xinNum = 1;
                }

                xinNumT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
                // AppData keeps its own heart count, which is synced here after the change.
                AppData.Instance._xinNum = UserData._instance._xinNum;
                mVideoAdBack();
                RunIngDlg2._instance.PauseBtn.SetActive(true);
                break;
            case "CloseBtn":
                Close();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Restores play: the JumpGame mode goes through JumpBallInfo.Revive, which rebuilds the jump,
    /// while the other three modes re-enable Ball. ReviveTime is lowered but never below 0.
    /// Deactivating the dialog also stops its Update countdown.
    /// </summary>
    private void mVideoAdBack()
    {
        UserData._instance.isPlaying = true;
        UserData._instance.inSituRevive = true;
        if (UIControl._instance.gameMode == GameMode.EndlessGame || UIControl._instance.gameMode == GameMode.WordGame || UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            PlayerControl._instance.Ball.SetActive(true);
        }
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            JumpBallInfo._instance.Revive();
        }

        if (UserData._instance.ReviveTime > 0)
        {
            UserData._instance.ReviveTime--;
        }
        gameObject.SetActive(false);
        playerCollision.Hide();
        AudioManager._instance.PlayBg();
        RunIngDlg2._instance.daojishi.gameObject.SetActive(true);
        Time.timeScale = 1;
    }

    private void Close()
    {
        // Time is restored before the result dialog opens, in case the dialog closes while
        // timeScale is not 1.
        Time.timeScale = 1;
        gameObject.SetActive(false);
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
    }
}
