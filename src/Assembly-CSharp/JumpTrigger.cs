/*
 * Reacts to the ball's trigger contacts during the jump stage. Gold eggs add coins. Centre marks
 * build a hit streak that turns the particle red. Jump boards advance Road.jumpPointList and give
 * JumpBallInfo the next start and end points. The centre and egg flags set between two boards are
 * read and cleared when the next board is touched. On the final board the level is marked passed,
 * and End unlocks the next level and opens the result dialog two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpTrigger : MonoBehaviour
{
    int time1;
    [Header("是否触发中心点")]
    public bool isCenter = false;
    [Header("连续击中中心次数")]
    public int _Num = 0;
    [Header("连击特效颜色更换")]
    public ParticleSystem particle;

    private bool isJindan = false;

    private bool onffo = true;
    /// <summary>
    /// Resets the streak, the flags and the particle colour whenever the object is enabled, so each
    /// run starts white with zero hits.
    /// </summary>
    private void OnEnable()
    {
        isJindan = false;
        particle.startColor = Color.white;
        _Num = 0;
        isCenter = false;
        time1 = 0;
        onffo = true;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!onffo)
        {
            time1++;
            // While onffo is false, time1 counts frames up from zero, and the flag turns back on
            // at the 20th frame.
            if (time1 % 20 == 0)
            {
                time1 = 0;
                onffo = true;
            }
        }
    }

    //碰撞检测
    private void OnTriggerEnter(Collider other)
    {
        SDKTool._instan.Vibrations(50);
        if (other.gameObject.tag == "jindan")
        {
			AppData.Instance.getGoldeggNum_100 ++;
            isJindan = true;
            // The integer math runs left to right: a getSpeed of 3.7 casts to 3, 5 * 3 = 15, and
            // 15 / 2 adds 7 coins.
            UserData._instance.getCoinNumOnce += 5 * (int)AppData.Instance.getSpeed / 2;
            AudioManager._instance.PlayAudioEffect("jindan");
            other.gameObject.SetActive(false);

            OtherPool._instance.Create(8, other.transform);
        }

        //触发中心点
        if (other.gameObject.tag == "jump_xin")
        {
            isCenter = true;
            _Num++;
            if (_Num >= 2)
            {
                particle.startColor = Color.red;
            }
            other.gameObject.GetComponent<Animation>().Play("guangboAnima");
            // The centre effect is skipped if a gold egg was hit since the last board.
            if (!isJindan)
            {
                EffectControl._instance.CreateOne(other.transform, 3);
            }
        }

        // 调板
        if (other.gameObject.tag == "TiaoBan")
        {
            JumpBallInfo._instance.player2_Z = PlayerControl._instance.transform.position.z;
            if (isJindan)
            {
                isJindan = false;
            }
            // Reaching a board without a centre hit since the previous board breaks the streak and
            // puts the colour back to white.
            if (!isCenter)
            {
                _Num = 0;
                particle.startColor = Color.white;
            }
            if (isCenter)
            {
                isCenter = false;
            }
            AudioManager._instance.PlayAudioEffect("Down");
            RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum++;
            RunIngDlg2._instance.RunIngCheckpointInfo.jumpNumT.GetComponent<Animation>().Play("numChange");
            // Points are used in order. The first two become the next jump, and the first plays
            // its animation before it is removed. With only one point left, this was the final
            // board.
            if (Road.Instance.jumpPointList.Count > 1) // 判断是否还有未完成的跳板
            {
                JumpBallInfo._instance.StartPoint = Road.Instance.jumpPointList[0];
                JumpBallInfo._instance.endPoint = Road.Instance.jumpPointList[1];

                JumpBallInfo._instance.Info();

                Road.Instance.jumpPointList[0].GetComponent<JumpObj>().PlayAnim();
                Road.Instance.jumpPointList.Remove(Road.Instance.jumpPointList[0]); // 移除一个已经跳过(经过)的跳板点

                Road.Instance.JumpCreateNext(); // 创建出下一组

            }
            else
            {

                UserData._instance.isPass = true;
                JumpBallInfo._instance.jumpIng = false;
                // The fireworks belong to the JumpObj two levels above the board collider, if
                // there is one.
                if (other.transform.parent.parent.gameObject.GetComponent<JumpObj>() != null)
                {
                    other.transform.parent.parent.gameObject.GetComponent<JumpObj>().yanhua.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("caidai");
                }

                StartCoroutine(End());
            }

        }
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(2f);
        // Only replaying the highest unlocked level raises the cap. With 10 configured levels, a
        // jumpMaxID of 8 becomes 9 and is saved, while 9 stays as it is. The result dialog opens
        // either way.
        if (UserData._instance.jumpCheckpointId == UserData._instance.jumpMaxID)
        {
            if (UserData._instance.jumpMaxID < ConfigList._instance.JumpConfig._JumpInfo.Count - 1)
            {
                UserData._instance.jumpMaxID++;
                GameData._instance.SetInt("JumpMaxID", UserData._instance.jumpMaxID);
                Debug.Log("解锁下一关...");
                UserData._instance.isJiesuo = true;
            }
            else
            {
                Debug.Log("当前已是最大关卡...");
            }
        }
        UIControl._instance.ShowDlg(DlgId.ResultDlg2);

    }
}
