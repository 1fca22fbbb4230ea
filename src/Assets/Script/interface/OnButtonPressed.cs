/*
 * Starts play on pointer down. It first shrinks and then hides the heart button. Then, based on
 * the current game mode, it swaps the back button for the pause button, hides the teaching info
 * and prepares that mode. All shared state lives on singletons such as RunIngDlg2, UserData,
 * PlayerControl, JumpBallInfo and AppData, so these must exist before any press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class OnButtonPressed : MonoBehaviour, IPointerDownHandler

{
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// Implements IPointerDownHandler, so this runs on press, not on release.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {


        //播放缩小动画隐藏收藏
        RunIngDlg2._instance.XinBtn.Play("XinOutAnima");
        // AnimListener runs as a coroutine on this component, so the heart button is hidden only
        // after XinOutAnima finishes, and only while this object stays active.
        StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.XinBtn, "XinOutAnima", () =>
        {
            RunIngDlg2._instance.XinBtn.gameObject.SetActive(false);
        }));


        switch (UIControl._instance.gameMode)
        {
            // Jump mode calls RangeBg on the audio manager, sets jumpNum to 1 and turns on
            // jumpIng; it animates no task panel.
            case GameMode.JumpGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                AudioManager._instance.RangeBg();
                RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum = 1;
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                JumpBallInfo._instance.jumpIng = true;
                break;
            case GameMode.EndlessGame:
                // Endless mode marks the game as playing. isGetR becomes true only when the
                // R_propNum count is zero or below; for example, 0 gives true and 2 gives false.
                // The current count is then written to the label.
                UserData._instance.isPlaying = true;//游戏中初始模式不变
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                if (AppData.Instance.R_propNum <= 0)
                {
                    RunIngDlg2._instance.isGetR = true;
                }
                else
                {
                    RunIngDlg2._instance.isGetR = false;
                }
                RunIngDlg2._instance.R_propNum.text = AppData.Instance.R_propNum.ToString();
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                // The endless task panel is hidden only after Passtips finishes outAnima, so the
                // panel stays visible during the slide-out.
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_endless.SetActive(false);
                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                // death is reset so the player starts the round alive.
                PlayerControl._instance.death = false;
                break;
            // Word and same-ball modes follow the endless pattern but hide their own task panel
            // and skip the prop count.
            case GameMode.WordGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_word.SetActive(false);

                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                PlayerControl._instance.death = false;

                break;
            case GameMode.SameBallGame:
                RunIngDlg2._instance.BackMainBtn.gameObject.SetActive(false);
                RunIngDlg2._instance.PauseBtn.gameObject.SetActive(true);
                RunIngDlg2._instance.Passtips.Play("outAnima");
                AudioManager._instance.PlayAudioEffect("UiOut", false);
                StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.Passtips, "outAnima", () =>
                {
                    RunIngDlg2._instance.renwu_ball.SetActive(false);
                }));
                RunIngDlg2._instance.RunIngCheckpointInfo.teachInfo.SetActive(false);
                PlayerControl._instance.death = false;
                break;
            // Any other mode, including Checkpoint, only gets the heart-button animation above.
            default:
                break;
        }
    }
}
