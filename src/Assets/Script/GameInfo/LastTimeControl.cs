/*
 * Runs a five-second on-screen countdown that ends the round. Each enable resets the state and
 * shows 5. Update advances timer while Player._instance.des is false, changes the digit every
 * second and plays "daojishi" once per digit. Between 5 and 5.5 seconds it ends the round once: it
 * sets des, shows the ball explosion and starts LoadResult. LoadResult waits 1.5 s, shows
 * ResultDlg2 and disables this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LastTimeControl : MonoBehaviour
{
    public Text lastTime;
    /// <summary>
    /// Latches the time-up handling so it runs only once per enable.
    /// </summary>
    private bool isEnd = false;
    private float timer = 0;
    private bool isPlay = false;
    private bool isChange = false;
    // Use this for initialization
    void OnEnable()
    {
        isEnd = false;
        isPlay = false;
        isChange = false;
        timer = 0;
        lastTime.text = "5";
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While des is set the timer does not advance, so the countdown pauses.
        if (Player._instance.des)
        {
            return;
        }
        timer += Time.deltaTime;
        // Each one-second band clears one flag on every frame: odd bands clear isPlay and even
        // bands clear isChange. The previous band always left the other flag false. So the sound
        // fires on the band's first frame and never again within it; for example, in the 1–2 s
        // band isPlay is still true from its first frame, which blocks repeats.
        if (timer <= 1)
        {
            isPlay = false;
            lastTime.text = "5";
            if (!isPlay && !isChange)
            {
                AudioManager._instance.PlayAudioEffect("daojishi", false);
                isChange = true;
                isPlay = true;
            }

        }
        else if (timer <= 2)
        {
            isChange = false;
            lastTime.text = "4";
            if (!isPlay && !isChange)
            {
                AudioManager._instance.PlayAudioEffect("daojishi", false);
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 3)
        {
            isPlay = false;
            lastTime.text = "3";
            if (!isPlay && !isChange)
            {
                AudioManager._instance.PlayAudioEffect("daojishi", false);
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 4)
        {
            isChange = false;
            lastTime.text = "2";
            if (!isPlay && !isChange)
            {
                AudioManager._instance.PlayAudioEffect("daojishi", false);
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 5)
        {
            isPlay = false;
            lastTime.text = "1";
            if (!isPlay && !isChange)
            {
                AudioManager._instance.PlayAudioEffect("daojishi", false);
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 5.5f)
        {
            // After 5.5 s no band matches, so Update changes nothing more.
            lastTime.text = "时间到";
            if (!isEnd)
            {
                isEnd = true;
                if(Player._instance.des)
                {
                    Player._instance.player.CheckPass();
                    UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                    Player._instance.player.Refresh();
                    gameObject.SetActive(false);
                }
                else
                {
                    // Setting des stops the timer and the countdown sound while the explosion
                    // plays.
                    Player._instance.des = true;
                    if (UIControl._instance.gameMode == GameMode.Checkpoint)
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }
                    Player._instance.player._rotateControlBall.gameObject.SetActive(false);
                    Player._instance.player.ballBoom.SetActive(true);
                    // The 1.5 s wait lets the explosion show before the result dialog opens.
                    StartCoroutine(LoadResult());
                }
               
            }
        }

    }
    /// <summary>
    /// Hides the explosion, shows the result and brings back the rotate-control ball that was
    /// hidden above. It then disables this countdown, so the next enable starts again from 5.
    /// </summary>
    IEnumerator LoadResult()
    {
        yield return new WaitForSeconds(1.5f);
        Player._instance.player.ballBoom.SetActive(false);
        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Player._instance.player.Refresh();
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
