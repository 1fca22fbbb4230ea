/*
 * Plays the countdown animation each time this object is enabled. When the animation ends, a
 * UserData.AnimListener coroutine runs one of three continuations. While UIControl.isStart is set,
 * it is the opening countdown: tips are hidden, the game starts and the pause button is set. If
 * the player is not playing, only the play flags are restored. Otherwise the run is revived:
 * Player state is reset at once, the run dialog is shown, and the ball and its tail are restored
 * after the animation. Each continuation deactivates the object, and OnDisable stops any listener
 * still pending.
 */
using UnityEngine;

public class DaojishiControl : MonoBehaviour
{
    [Header("倒计时动画")]
    public Animation daojishiAnima;

    void OnEnable()
    {
        // Stopping first makes Play start from the first frame even if the clip was still playing
        // from an earlier enable.
        daojishiAnima.Stop();
        daojishiAnima.Play("daojishi");
        // isStart is cleared inside this callback, so later enables take one of the two other
        // branches.
        if (UIControl._instance.isStart)
        {
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
            {
                // This branch tests for Checkpoint mode and sends every other mode to RunDlg; the
                // branches below test for WarMode instead.
                if (UIControl._instance.gameMode == GameMode.Checkpoint)
                {
                    CheckpointRunDlg._instance.Tips.SetActive(false);
                    CheckpointRunDlg._instance.timeGo.speed = 1;
                }
                else
                {
                    RunDlg._instance.Tips.SetActive(false);
                }
                // isMyEnd and isStart are cleared before StartGame runs.
                Player._instance.isMyEnd = false;
                UIControl._instance.isStart = false;
                UIControl._instance.StartGame();
                // The saucer background animation and the stars effect are shown only when
                // Player.isUse is set; the revive branch below hides both again.
                if (Player._instance.isUse)
                {
                    UIControl._instance.feidieBgAnima.gameObject.SetActive(true);
                    UIControl._instance.feidieBgAnima.Play("feidieBgAnima");
                    StartCoroutine(UserData._instance.AnimListener(UIControl._instance.feidieBgAnima, "feidieBgAnima", () => 
                    {
                        Debug.LogError("2222222222222222");
                        UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
                    }));
                    UIControl._instance.starsAnima.gameObject.SetActive(true);
                }
                // Checkpoint mode shows its pause button, while every other mode hides RunDlg's
                // pause button.
                if (UIControl._instance.gameMode == GameMode.Checkpoint)
                {
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                }
                else
                {
                    RunDlg._instance.PauseBtn.SetActive(false);
                }
                gameObject.SetActive(false);

            }));
        }
        else
        {
            // With isPlay false, the countdown only restores the play flags when it ends. With
            // isPlay true, the full revive reset below runs before the countdown.
            if (!Player._instance.isPlay)
            {
                StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
                {
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                        CheckpointRunDlg._instance.timeGo.speed = 1f;
                    }
                    
                    // Clearing des lets EffectManager.ShowEffect fire effects again.
                    Player._instance.des = false;
                    Player._instance.isPlay = true;
                    gameObject.SetActive(false);
                }));
            }
            else
            {
                // The revive reset runs immediately, before the countdown plays, so the reset
                // Player state is in place for the whole countdown. It clears power-up flags,
                // timers and movement or teaching flags.
                Player._instance.isDangong = false;
                Player._instance.isUse = false;
                UIControl._instance.starsAnima.gameObject.SetActive(false);
                UIControl._instance.feidieBgAnima.gameObject.SetActive(false);
                Player._instance.isGetMoshui = false;
                Player._instance.isGetQipao = false;
                Player._instance.stopTimer = 0;

                Player._instance._MoshuiAnima.gameObject.SetActive(false);
                Player._instance._JinggaoAnima.gameObject.SetActive(false);

                Player._instance.bigTimer = 0;
                Player._instance.isPlay = true;
                Player._instance.backTimer = 0;
                Player._instance._timer = 0;
                Player._instance._timer1 = 0;
                Player._instance._timer2 = 0;
                Player._instance.tTimer = 0;
                Player._instance.isSpeedUp = false;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver = false;
                Player._instance.isClickOnce = false;
                Player._instance.isJiasudaiSpeedUp = false;
                // The run speed returns to startSpeed; the jump, slide and springboard speeds
                // return to their Shezhi* configured values further down.
                Player._instance.moveSpeed = Player._instance.startSpeed;
                Player._instance.player.isPassInTeach = false;
                Player._instance.player.rotateSpeed = 20;
                Player._instance.player.obsV = new Vector3(0, 0, 0);
                Player._instance.player.praiseDis = 0;
                Player._instance.player.isInPraise = false;
                Player._instance.player.Niba_qiu.SetActive(false);
                Player._instance.player._qipao.SetActive(false);
                Player._instance.player.Feidie.gameObject.SetActive(false);
                Player._instance.player.jiasuEffect.SetActive(false);
                // Puts the ball back at its parent's local origin; obsV and praise state are
                // cleared alongside so no leftover push carries over.
                Player._instance.player.transform.localPosition = new Vector3(0, 0, 0);
                Player._instance.player.aliveDownSpeed = 0;
                Player._instance.player.deathDownSpeed = 0;
                Player._instance.player.aliveDown = false;
                Player._instance.player.deathDown = false;
                Player._instance.player.jump = false;
                Player._instance.player.down = false;
                Player._instance.player.isEndPos = false;
                Player._instance.player.isFnish = false;
                Player._instance.player.isOpenNext = false;
                Player._instance.player.isOff = false;
                Player._instance.player.isInTiaoban = false;
                Player._instance.player.isInEndpos = false;
                Player._instance.player.isTiaobanJump = false;
                Player._instance.player.isTiaobanDown = false;
                Player._instance.player.isLeftTeach = false;
                Player._instance.player.isRightTeach = false;
                Player._instance.player.isPushTeach = false;
                Player._instance.player.isTrrigerTeach = false;
                Player._instance.player.isJiasudaiTeach = false;
                Player._instance.player.isFnishJiasudai = false;
                Player._instance.player.tiaobanSpeed = Player._instance.player.shezhiTiaobanSpeed;
                Player._instance.player.slideLeft = false;
                Player._instance.player.slideRight = false;
                Player._instance.player.isStop = false;
                Player._instance.player.sTimer = 0;
                Player._instance.player.isEndShow = false;
                Player._instance.player.jumpSpeed = Player._instance.player.ShezhiJumpSpeed;
                Player._instance.player.slideSpeed = Player._instance.player.ShezhiSlideSpeed;

                // Any mode other than WarMode gets the checkpoint dialog here, which differs from
                // the Checkpoint test used in the first branch.
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    UIControl._instance.ShowDlg(DlgId.runDlg);
                }
                else
                {
                    UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                }
                StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
                {
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                    }
                    else
                    {
                        CheckpointRunDlg._instance.timeGo.speed = 1f;
                        CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                    }
                    
                    Player._instance.des = false;
                    Player._instance._timer = 0;
                    // Hides the explosion object and re-enables the rotating ball once the
                    // countdown has ended.
                    Player._instance.player.ballBoom.SetActive(false);
                    Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                    // LoadTailing turns the tail object on 0.1 s later rather than in this frame.
                    Invoke("LoadTailing", 0.1f);
                    gameObject.SetActive(false);
                }));
            }
        }
    }

    void LoadTailing()
    {
        Player._instance.player.tailObj.SetActive(true);
    }

    /// <summary>
    /// Stops any pending AnimListener, so a countdown that is hidden before its animation ends
    /// never runs its continuation.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
    void Update()
    {

    }

    /// <summary>
    /// These voice cues go through AudioManager, so the Sound switch mutes them.
    /// </summary>
    public void PlayThreeSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_3");
    }
    public void PlayTwoSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_2");
    }
    public void PlayGoSound()
    {
        AudioManager._instance.PlayAudioEffect("VO_Go");
    }
}
