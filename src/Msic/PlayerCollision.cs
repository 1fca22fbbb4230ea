/*
 * Routes the player ball's trigger contacts by tag to the game's singletons. The R prop starts a
 * power mode with its own speed, effects, camera and overlay. Jump items and big jump boards
 * launch the ball. Obstacles are destroyed in power mode, or otherwise kill the player unless
 * invincible or shielded. Gold eggs, same balls and letters give rewards, sounds and pooled
 * effects. A big jump also schedules DelayTime, which moves to the next speed gear. Hide clears
 * obstacles, collectibles and letters near the ball on every loaded road.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PlayerCollision : MonoBehaviour
{
    public Transform ObjParent;
    public Transform Obj;
    private int id;

    [Header("撞击到相同球的声音")]
    List<string> toHitSound = new List<string>
    {
      "ToHit1" ,"ToHit2","ToHit3","ToHit4"
    };
    [Header("飞走的声音")]
    List<string> flySound = new List<string>
    {
      "Fly1" ,"Fly2","Fly3","Fly4","Fly5"
    };

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // A collider has one tag, so at most one branch below runs per contact.
        if (other.gameObject.tag == "Prop_R")
        {
            AudioManager._instance.PlayAudioEffect("R_prop");
            RunIngDlg2._instance.R_propAnima.gameObject.SetActive(true);
			RunIngDlg2._instance.R_propAnima.Play("R_propAnima");
            // The callback given to AnimListener stops the animation and hides its object again.
            StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.R_propAnima, "R_propAnima", () =>
            {
                RunIngDlg2._instance.R_propAnima.Stop();
                RunIngDlg2._instance.R_propAnima.gameObject.SetActive(false);
            }));
            // Power mode sets speed to 50 and resets _rTimer to zero so its duration starts over.
            // The overlay is made fully transparent before it is shown.
            PlayerControl._instance.playerSpeed = 50;
            PlayerControl._instance._isR = true;
            PlayerControl._instance.PropCollision.SetActive(true);
            PlayerControl._instance.R_Effect.transform.localPosition = Vector3.zero;
            PlayerControl._instance.R_Effect.SetActive(true);
            PlayerControl._instance.R_suduxian.SetActive(true);
            PlayerControl._instance._rTimer = 0;
            Debug.Log("触发大招。。。");
            PlayerControl._instance.R_camera.gameObject.SetActive(true);
            RunIngDlg2._instance.Mengban.color = new Color(0, 0, 0, 0);
            RunIngDlg2._instance.Mengban.gameObject.SetActive(true);
        }
        if (other.gameObject.tag == "Item_Jump")
        {
            //发射跳板
            SDKTool._instan.Vibrations(50);
            AudioManager._instance.PlayAudioEffect("jump");
            // Clearing the big jump flag makes this launch a normal jump.
            PlayerControl._instance.daTiaoInfo.daTiao = false;
            if (other.gameObject.GetComponent<Animation>() != null)
            {
                other.gameObject.GetComponent<Animation>().Play("Item_JumpAnim");
            }

            PlayerControl._instance.BallJump2();

        }
        if (other.gameObject.tag == "Item_Obs")
        {
            // The obstacle's Rebound reacts even when the player is invincible.
            if (other.gameObject.GetComponent<Rebound>() != null)
            {
                other.gameObject.GetComponent<Rebound>().change();
            }
            if (!PlayerControl._instance.invincible)
            {
                // The obstacle that was hit and its parent are stored in the public fields before
                // the outcome is decided.
                ObjParent = other.transform.parent;
                Obj = other.transform;
                if (PlayerControl._instance._isR)
                {
					AudioManager._instance.PlayAudioEffect("R_des");
                    Effecttem item = EffectControl._instance.CreateOne(other.transform, 5);
                    // In power mode the whole obstacle group is hidden when the grandparent is
                    // also an obstacle; the collider itself is hidden in every case.
                    if (other.transform.parent.parent.tag =="Item_Obs")
                    {
                        other.transform.parent.parent.gameObject.SetActive(false);
                    }
                    other.gameObject.SetActive(false);
                }
                else
                {
                    // An active shield absorbs the hit, and nothing else happens.
                    if (PlayerControl._instance.huzhao.activeInHierarchy)
                    {
                        return;
                    }
                    PlayerControl._instance.Death();
                }              
            }                  
        }
        if (other.gameObject.tag == "jindan")
        {
			AppData.Instance.getGoldeggNum_100 ++;
            SDKTool._instan.Vibrations(50);
            // Same reward as in JumpTrigger: a getSpeed of 4.2 gives (5 * 4) / 2 = 10 coins.
            UserData._instance.getCoinNumOnce += 5 * (int)AppData.Instance.getSpeed/2;
            AudioManager._instance.PlayAudioEffect("jindan");
            // The egg here must carry an OtherItem, because it goes back to the pool instead of
            // being deactivated.
            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(6, other.gameObject.transform);
        }
        if (other.gameObject.tag == "IncreaseSpeed")
        {//加速
            PlayerControl._instance.IncreaseSpeed2();
        }
        if (other.gameObject.tag == "DaTiaoBan")
        {//大跳板
            // The board's decline is added to downNum, and its sign picks the direction: -3 and 0
            // mean down, 2 means up.
            float daTiaoNum = other.transform.parent.parent.gameObject.GetComponent<RoadPerfad>().decline;
            PlayerControl._instance.daTiaoInfo.downNum += daTiaoNum;
            if (daTiaoNum < 0 || daTiaoNum == 0)
            {
                PlayerControl._instance.daTiaoInfo.DaTiaoUpOrDown = false;
            }
            if (daTiaoNum > 0)
            {
                PlayerControl._instance.daTiaoInfo.DaTiaoUpOrDown = true;
            }
            PlayerControl._instance.daTiaoInfo.daTiao = true;
            
            // Speed and acceleration always come from the first config entry.
            PlayerControl._instance.jumpSpeed1 = ConfigList._instance.DaTiaoBan._daTiaoInfo[0].SpeedVal;
            PlayerControl._instance.acceleration = ConfigList._instance.DaTiaoBan._daTiaoInfo[0].CollisionVal;
            PlayerControl._instance.btnJum();
            StartCoroutine(DelayTime());
        }
        if (other.gameObject.tag == "SamePlayerObj")
        {//相同球
            // Spawns pool id 3 at the player. moveOut makes the hit ball fly off until OtherItem
            // returns it to the pool.
            OtherPool._instance.Create(3, this.transform);
            SDKTool._instan.Vibrations(50);
            // Random.Range with int bounds excludes the upper bound, so the index is one of the
            // four sounds.
            AudioManager._instance.PlayAudioEffect(toHitSound[Random.Range(0, toHitSound.Count)]);
            StartCoroutine(PlayFlySound());
            RunIngDlg2._instance.collectHaveNum++;
            RunIngDlg2._instance.RunIngCheckpointInfo.collectHaveNum.GetComponent<Animation>().Play("numChange");
            if (other.GetComponent<OtherItem>()!=null)
            {
                other.GetComponent<OtherItem>().moveOut = true;
            }
        }
        if (other.gameObject.tag == "LvSe")
        {//绿色字母 绿色
            OtherPool._instance.Create(4, this.transform);
            SDKTool._instan.Vibrations(50);
            AudioManager._instance.PlayAudioEffect("Same");
            // The letter's string goes to the dialog before the letter object is hidden.
            string word = other.gameObject.GetComponent<LetterNum>().letterNum;
            RunIngDlg2._instance.AddWords(word);
            other.gameObject.SetActive(false);
        }
        if (other.gameObject.tag == "TiaoBan")
        {//跳板
        }
    }
    IEnumerator PlayFlySound()
    {
        yield return new WaitForSeconds(0.1f);
        AudioManager._instance.PlayAudioEffect(flySound[Random.Range(0, flySound.Count)]);
    }
    IEnumerator DelayAddDiamonds()
    {
        yield return new WaitForSeconds(0.1f);

    }
    /// <summary>
    /// Half a second after a big jump board, starts the colour change and sets the next gear
    /// distance. It uses the index from before the increment: with gearIndex 4 and speedId 1,
    /// gearPosition becomes entry 4's Distance1 and gearIndex becomes 5. A speedId outside 0 to 2
    /// leaves gearPosition unchanged. From index 13 on, entry 12's Distance2 is used whatever the
    /// speedId.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerControl._instance.ChangeColourIng2();
        PlayerControl._instance.changeIng = true;
        IncreaseSpeedConfig dt = ConfigList._instance.IncreaseSpeedConfig;
        int index = PlayerControl._instance.gearIndex;
        PlayerControl._instance.gearIndex++;
        if (index < 13)
        {
            switch (UserData._instance.speedId)
            {
                case 0:
                    PlayerControl._instance.gearPosition = dt.GetInfo(index).Distance;
                    break;
                case 1:
                    PlayerControl._instance.gearPosition = dt.GetInfo(index).Distance1;
                    break;
                case 2:
                    PlayerControl._instance.gearPosition = dt.GetInfo(index).Distance2;
                    break;
                default:
                    break;
            }
        }
        else
        {
            PlayerControl._instance.gearPosition = dt.GetInfo(12).Distance2;
        }
    }
    /// <summary>
    /// Deactivates, across road5List and roadList, every Item_Obs obstacle and every collectible or
    /// letter whose z is within 50 of the ball on either side. With the ball at z 100, a child at
    /// 140 is hidden and one at 160 is kept. Nothing happens while roadList is empty, even if
    /// road5List has roads.
    /// </summary>
    public void Hide()
    {
        if (Road.Instance != null && Road.Instance.roadList.Count != 0)
        {
            List<GameObject> roadList = new List<GameObject>();

            roadList.AddRange(Road.Instance.road5List);

            for (int i = 0; i < Road.Instance.roadList.Count; i++)
            {
                roadList.Add(Road.Instance.roadList[i]);
            }

            for (int i = 0; i < roadList.Count; i++)
            {
                // Every road needs a RoadPerfad with Obstacles set; collectObj and letters are
                // optional and skipped when null.
                Transform obstacles = roadList[i].GetComponent<RoadPerfad>().Obstacles;

                for (int j = 0; j < obstacles.childCount; j++)
                {
                    float col_z = obstacles.GetChild(j).position.z;
                    float ball_z = PlayerControl._instance.Ball.transform.position.z;

                    float z = col_z - ball_z;

                    if (Mathf.Abs(z) <= 50 && obstacles.GetChild(j).gameObject.tag == "Item_Obs")
                    {
                        obstacles.GetChild(j).gameObject.SetActive(false);
                    }
                }

                if (roadList[i].GetComponent<RoadPerfad>().collectObj != null)
                {
                    Transform collectObj = roadList[i].GetComponent<RoadPerfad>().collectObj;
                    for (int k = 0; k < collectObj.childCount; k++)
                    {
                        float col_z = collectObj.GetChild(k).position.z;
                        float ball_z = PlayerControl._instance.Ball.transform.position.z;

                        float z = col_z - ball_z;

                        if (Mathf.Abs(z) <= 50)
                        {
                            collectObj.GetChild(k).gameObject.SetActive(false);
                        }
                    }
                }
                if (roadList[i].GetComponent<RoadPerfad>().letters != null)
                {
                    Transform letters = roadList[i].GetComponent<RoadPerfad>().letters;
                    for (int j = 0; j < letters.childCount; j++)
                    {
                        float col_z = letters.GetChild(j).position.z;
                        float ball_z = PlayerControl._instance.Ball.transform.position.z;

                        float z = col_z - ball_z;

                        if (Mathf.Abs(z) <= 50)
                        {
                            letters.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
