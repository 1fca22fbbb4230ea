/*
 * Runs when the ball's explosion object is enabled. After 1.5 seconds it either respawns the
 * player or opens a dialog, then disables itself. In war mode the player goes back to the last
 * passed revive point and the countdown object is shown. Other modes show the revive dialog for
 * the first two deaths and the result dialog after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBoomControl : MonoBehaviour
{
    public PlayerBoomControl() { }

    void OnEnable()
    {
        StartCoroutine(PlayBoom());
    }
    IEnumerator PlayBoom()
    {
        yield return new WaitForSeconds(1.5f);

        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            Vector3 nearPos = Player._instance.nearPos;
            // The root gets x 0 and sits 0.85 above the revive point. The revive point's x goes to
            // the slide object, so any sideways offset is kept there.
            Player._instance.gameObject.transform.localPosition = new Vector3(0, nearPos.y + 0.85f, nearPos.z);
            Player._instance.player._slideControlObj.localPosition = new Vector3(nearPos.x, 0, 0);  //有偏移就加上偏移，没偏移则为0
            Player._instance.player.transform.localPosition = Vector3.zero;
            Player._instance.player.gameObject.SetActive(true);
            Player._instance.daojishi.SetActive(true);

        }
        else
        {
            // reliveTimes 0 and 1 open the revive dialog and count up. At 2, the pass check,
            // result dialog and Refresh run instead.
            if (Player._instance.player.reliveTimes < 2)
            {
                UIControl._instance.ShowDlg(DlgId.reliveDlg);
                Player._instance.player.reliveTimes++;  //如果到2，则就到终点了
            }
            else
            {
                Player._instance.player.CheckPass();
                UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                Player._instance.player.Refresh();

            }
        }

        this.gameObject.SetActive(false);


    }

    /// <summary>
    /// Cancels the pending 1.5-second wait if the explosion is hidden early, so no respawn or
    /// dialog follows.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
