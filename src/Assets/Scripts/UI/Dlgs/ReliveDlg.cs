/*
 * Runs the revive dialog shown during a run. OnEnable fills in hearts, best record and progress
 * percentage, chooses Again or Relive by checkpoint, and resets a frame-based countdown. Update
 * drains the ring over 540 frames while timeScale is 1, then calls Close, which stops the AI
 * players, runs CheckPass and opens ResultDlg2; Skip does the same immediately. Relive spends a
 * heart, moves the player to nearPos and reopens the run dialog for the current mode. Again
 * rebuilds the checkpoint road and resets its timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReliveDlg : MonoBehaviour
{
    [Header("复活界面复活爱心数量显示")]
    public Text xinNumT;
    [Header("倒数圆环")]
    public Image slider;
    [Header("延迟5秒显示跳过按钮")]
    public Button SkipBtn;
    [Header("复活按钮")]
    public GameObject reliveBtn;
    [Header("重来按钮")]
    public GameObject againBtn;
    [Header("当前使用时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;
    [Header("显示与终点的距离百分比")]
    public Text disToEnd;
    [Header("复活倒计时显示")]
    public Text timeText;
    [Header("倒计时缩放动画")]
    public Animation daojishiAnima;

    float distance;

    /// <summary>
    /// Ring fill counter; 540 frames equal nine 60-frame ticks of countDown from 8 to past 0.
    /// </summary>
    int ringFrames = 540;
    int _reliveTime = 5;
    public GameObject Coin;
    int secondFrames;
    int skipFrames;
    bool startCountDown = true;
    int countDown = 8;
    int num;
    // Use this for initialization
    void OnEnable()
    {
        SDKTool._instan.UMStatistics(152, "球球向前冲复活界面展示次数");
        
        UserData._instance.isClickRelive = false;
        xinNumT.text = UserData._instance._xinNum.ToString();

        slider.fillAmount = 1;
        ringFrames = 540;
        // The remaining-time text is filled in below, but its object stays hidden.
        currentUseTimes.gameObject.SetActive(false);
       
		SkipBtn.gameObject.SetActive(false);
		
        Coin.SetActive(false);


        //测试时间
        int currentPointIndex = GameData._instance.GetInt("currentPointID", 0);
        // TimeLimits is indexed by the saved checkpoint id; the label shows that limit minus the
        // player's used time.
        float maxTimes = UserData._instance.TimeLimits[currentPointIndex];
        Debug.Log("maxTimes:" + maxTimes);
        Debug.Log("Player._instance.myUseTimes:" + Player._instance.myUseTimes);
        currentUseTimes.text = (maxTimes - Player._instance.myUseTimes).ToString()+ "秒";

        // Checkpoint 0 offers only Again; every other checkpoint offers only Relive.
        if (currentPointIndex == 0)
        {
            againBtn.SetActive(true);
            reliveBtn.SetActive(false);
        }
        else
        {
            againBtn.SetActive(false);
            reliveBtn.SetActive(true);
        }

        string pointKey = "point_" + currentPointIndex;
        // 10000 is the fallback when no record has been saved for this checkpoint.
        float maxRecord = GameData._instance.GetFloat(pointKey, 10000);
        currentPointTimes.text = maxRecord.ToString()+ "`S";


        //百分比进度
        distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        disToEnd.text = "本关已完成" + ((int)(Player._instance.transform.localPosition.z / distance * 100)).ToString() + "%";

        _reliveTime = 5;
        timeText.text = _reliveTime.ToString();
        countDown = 8;
        skipFrames = 0;
        startCountDown = true;


    }
    // Update is called once per frame
    void Update()
    {
        // The countdown pauses whenever timeScale is not 1, such as after ReliveBtn sets it to 0.
        if (Time.timeScale == 1 && startCountDown)
        {
            skipFrames++;
            // First true at frame 120, so the skip button appears about two seconds in at 60 fps.
            if (skipFrames % 120 == 0)
            {
                //显示跳过按钮
                SkipBtn.gameObject.SetActive(true);
            }

            secondFrames++;
            ringFrames--;
            slider.fillAmount = ringFrames / 540.0f;
            if (secondFrames % 60 == 0)
            {

                countDown--;
                secondFrames = 0;
                // The tick sound plays for countDown 7 through 0, eight ticks in all; the ninth
                // tick brings it to -1 and calls Close.
                if (countDown >= 0)
                {
                    AudioManager._instance.PlayAudioEffect("CountDown2", false);
                }
                if (countDown < 0)
                {
                    secondFrames = 0;
                    countDown = 0;
                    //结算界面
                    Close();

                }
            }




        }
    }
      
    /// <summary>
    /// Ends the run: marks the game stopped, sets des on each AI player, re-enables the rotate
    /// ball, then runs CheckPass before showing ResultDlg2 and Refresh after it.
    /// </summary>
    void Close()
    {
        UIControl._instance.isGame = false;
        //停止AI
        for (int k = 0; k < UIControl._instance.AIPlayers.Count; k++)
        {
            UIControl._instance.AIPlayers[k].des = true;
        }
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);

        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Player._instance.player.Refresh();
    }
	IEnumerator ShowSkipBtn(){
	
		yield return new WaitForSeconds (3);
		 
		SkipBtn.gameObject.SetActive(true);
		 
	}



    IEnumerator LoadReliveTime()
    {
        while (_reliveTime > 0)
        {
            yield return new WaitForSeconds(1f);

			//增加倒数动画
			daojishiAnima.Play("CountDown2");
            AudioManager._instance.PlayAudioEffect("relive", false);
            _reliveTime--;

            timeText.text = _reliveTime.ToString();
        }

        UIControl._instance.isGame = false;
        //停止AI
        for (int k = 0; k < UIControl._instance.AIPlayers.Count; k++)
        {
            UIControl._instance.AIPlayers[k].des = true;
        }

        Player._instance.player.CheckPass();
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
        Player._instance.player.Refresh();

    }


    /// <summary>
    /// Shows Coin again, which OnEnable hid, and stops this component's coroutines.
    /// </summary>
    void OnDisable()
    {
        Coin.SetActive(true);
        _reliveTime = 10;
        StopAllCoroutines();
    }


  public void  onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "AgainBtn":
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.ResetToggles();
                //全局变量赋值
                UIControl._instance.gameMode = GameMode.Checkpoint;

                // Rebuilds the road in order: destroy all road objects, reinitialise UIControl,
                // then create the start, checkpoint and end.
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
			  
			    RoadControl._instance.CreateStart ();
			    RoadControl._instance.CreateCheckpoint ();
			    RoadControl._instance.CreateEnd ();
             


                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                // Resets CheckpointRunDlg's timer fields and clock text so the new attempt starts
                // from 00:00.
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.seconds = 0;
                CheckpointRunDlg._instance.useTime = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                UIControl._instance.HideAIPlayer();
                break;
            case "ReliveBtn":
				//发送统计
				SDKTool._instan.UMStatistics(153, "球球向前冲复活界面复活次数");
				// Time stays frozen until Relive sets timeScale back to 1, which also holds
				// Update's countdown in the meantime.
				Time.timeScale = 0;
				SDKTool._instan.UMStatistics(8, "球球向前冲复活");
				SDKTool._instan.TrackStatistics("event_3");
                AudioManager._instance.PlayAudioEffect("Btn", false);


                // With hearts left, one is spent; with none, isClickRelive is set and the count
                // becomes 1. Either way the result is displayed and copied to AppData before
                // Relive runs.
                if (UserData._instance._xinNum > 0)
                {
                    UserData._instance._xinNum--;

                    UnityEngine.Debug.LogError("爱心足够。。。");

                }
                else
                {

                    UnityEngine.Debug.LogError("爱心不够，结算观看视频...");

                    UserData._instance.isClickRelive = true;
                    UserData._instance._xinNum = 1;


                }


                xinNumT.text = UserData._instance._xinNum.ToString();

                AppData.Instance._xinNum = UserData._instance._xinNum;
                {
                    Relive();
                }

                break;
            //跳过按钮
            case "SkipBtn":
                //关闭

                UIControl._instance.isGame = false;
                //停止AI
                for (int k = 0; k < UIControl._instance.AIPlayers.Count; k++)
                {
                    UIControl._instance.AIPlayers[k].des = true;
                }
                Player._instance.player._rotateControlBall.gameObject.SetActive(true);

                Player._instance.player.CheckPass();
                UIControl._instance.ShowDlg(DlgId.ResultDlg2);
                Player._instance.player.Refresh();
                break;
        }


    }
    #region 点击复活
    /// <summary>
    /// Places the root at x 0, with y 0.85 above nearPos.y and z from nearPos. The slide control
    /// carries nearPos.x instead, and the inner player's local position is zeroed. Then _timer is
    /// cleared and daojishi shown before the run dialog for the current mode opens.
    /// </summary>
    void Relive()
    {
        Vector3 oldPos = Player._instance.transform.position;
        Vector3 tmpPos = Player._instance.nearPos;
        Player._instance.transform.localPosition = new Vector3(0, tmpPos.y + 0.85f, tmpPos.z);
        Player._instance.player._slideControlObj.localPosition = new Vector3(tmpPos.x, 0, 0);
        Player._instance.player.transform.localPosition = Vector3.zero;
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
        Player._instance._timer = 0;
        Player._instance.daojishi.SetActive(true);
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
        else

        {
            UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
        }
        Time.timeScale = 1;

    }
    #endregion

}
