/*
 * Handles countdown events: three voice cues and Go, which ends the countdown. Go resumes the jump
 * ball in JumpGame and revives the player in place in the other modes, adds a shield in
 * EndlessGame, restores Time.timeScale to 1 and hides this object.
 */
using UnityEngine;

public class DojishiEvent : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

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

    public void Go()
    {
        if (UIControl._instance.gameMode == GameMode.JumpGame)
        {
            // Only JumpGame skips the in-place revive; if no JumpBallInfo exists, Go still
            // restores time and hides the object.
            if(JumpBallInfo._instance != null)
            {
                JumpBallInfo._instance.die = false;
                JumpBallInfo._instance.moveUpDown = false;
                JumpBallInfo._instance.up = false;
                JumpBallInfo._instance.down = false;
                JumpBallInfo._instance.jumpIng = true;
            }
        }
        else
        {
            PlayerControl._instance.InSituRevive();
            RunIngDlg2._instance.noXinReliveTip.SetActive(false);
        }

        // EndlessGame has also taken the revive branch above. Here it additionally resets
        // InvincibleTime and shows the shield.
        if(UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            PlayerControl._instance.InvincibleTime = 0;
            PlayerControl._instance.huzhao.SetActive(true);
        }
        // Sets normal game speed whatever timeScale was before, so scaled-time updates resume.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
