/*
 * Drives one level button on the level-select screen. Info sets the button's label, sprite, lock
 * and clickability from the game mode and from the unlocked and current level ids held by
 * ChoosePointDlg. It also registers unlocked buttons in ChoosePointDlg.points. ChoosePoint checks
 * the per-mode level limits, marks this button as selected, saves the id, reports a statistic and
 * enters the level. Info has to run first so that the points list is filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointInfo : MonoBehaviour
{
    [Header("当前选中时播放扫光动画")]
    public Animation guang;
    [Header("是否选中")]
    public Image chooseImage;
    [Header("关卡数字显示")]
    public Text pointIDT;
    [Header("关卡ID")]
    public int pointID;
    [Header("锁")]
    public Animation suo;

    [Header("解锁关卡粒子特效")]
    public GameObject JiesuoShow;

    /// <summary>
    /// Hides the sweep animation and the unlock effect each time the button is enabled; Info turns
    /// the sweep back on only for the current level.
    /// </summary>
    private void OnEnable()
    {
        guang.gameObject.SetActive(false);
        JiesuoShow.SetActive(false);
    }
    public void Info()
    {
        // Checkpoint mode shows the id as it is, except that id 0 gets a fixed text label; the
        // other modes show id + 1, so id 0 reads 1.
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            if (pointID == 0)
            {
                pointIDT.text = "教学";
            }
            else
            {
                pointIDT.text = pointID.ToString();
            }
        }
        else
        {
            pointIDT.text = (pointID+1).ToString();
        }

        // Ids above the highest unlocked id get the locked sprite, a disabled button and the lock
        // icon. Only unlocked buttons are added to points, the list that ChoosePoint resets.
        if (pointID > ChoosePointDlg._intance._maxPointID)
        {
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[0];
            GetComponent<Button>().enabled = false;
            pointIDT.gameObject.SetActive(false);
            suo.gameObject.SetActive(true);
        }
        else
        {
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[1];
            GetComponent<Button>().enabled = true;
            pointIDT.gameObject.SetActive(true);
            suo.gameObject.SetActive(false);

            ChoosePointDlg._intance.points.Add(this.gameObject);
        }

        // This runs after the lock check, so the current level is always shown selected, clickable
        // and with the sweep, even if its id is above the unlocked maximum.
        if(pointID == ChoosePointDlg._intance._currentPointID)
        {
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[2];
            GetComponent<Button>().enabled = true;
            pointIDT.gameObject.SetActive(true);
            suo.gameObject.SetActive(false);
            guang.gameObject.SetActive(true);
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChoosePoint()
    {
        switch (UIControl._instance.gameMode)
        {
            case GameMode.Checkpoint:
                break;
            // Jump mode accepts ids 0 to 11, and the ball and word modes accept 0 to 5. A higher
            // id shows pointTip and returns before any selection changes.
            case GameMode.JumpGame:
                if (pointID > 11)
                {
                    ChoosePointDlg._intance.pointTip.SetActive(true);
                    return;
                }
                break;
            case GameMode.SameBallGame:
                if (pointID > 5)//小球模式共6关
                {
                    ChoosePointDlg._intance.pointTip.SetActive(true);
                    return;
                }
                break;
            case GameMode.WordGame:
                if (pointID > 5)
                {
                    ChoosePointDlg._intance.pointTip.SetActive(true);
                    return;
                }
                break;
            default:
                break;
        }

        ChoosePointDlg._intance._currentPointID = pointID;

        // Every registered button goes back to the unselected sprite, and then this button alone
        // gets the selected sprite.
        for (int i = 0; i < ChoosePointDlg._intance.points.Count; i++)
        {
            ChoosePointDlg._intance.points[i].GetComponent<PointInfo>().chooseImage.sprite = ChoosePointDlg._intance.Sprites[1];
        }

        chooseImage.sprite = ChoosePointDlg._intance.Sprites[2];
        
        // Each mode stores the id in its own UserData field and GameData key. It then sends a
        // statistic whose id is a mode offset plus the level id, so jump level 3 gives 35 + 3 =
        // 38.
        switch (UIControl._instance.gameMode)
        {
            case GameMode.Checkpoint://普通游戏模式

                UserData._instance.currentBallID = pointID;
                GameData._instance.SetInt("currentPointID", pointID);

                SDKTool._instan.UMStatistics(13 + pointID, "球球向前冲第" + pointID + "关开始次数"); //第一个参数是id，第二个参数是内容

                ChoosePointDlg._intance.GoInCheckpoint();
                break;
            case GameMode.JumpGame://弹球跳
                UserData._instance.jumpCheckpointId = pointID;
                GameData._instance.SetInt("JumpCurrentID", pointID);

                SDKTool._instan.UMStatistics(35 + pointID, "高空弹球第" + pointID + "关开始次数"); //第一个参数是id，第二个参数是内容

                ChoosePointDlg._intance.GoInJumppoint();
                break;
            case GameMode.SameBallGame://相同小球
                UserData._instance.sameBallCheckPointId = pointID;
                GameData._instance.SetInt("SameBallCurrentID", pointID);

                SDKTool._instan.UMStatistics(47 + pointID, "球球向前冲第" + pointID + "关开始次数"); //第一个参数是id，第二个参数是内容

                ChoosePointDlg._intance.GoInSameBallpoint();
                break;
            case GameMode.WordGame://单词模式
                UserData._instance.wordGameCheckPointId = pointID;
                GameData._instance.SetInt("WordGameCurrentID", pointID);

                SDKTool._instan.UMStatistics(53 + pointID, "滑球记单词第" + pointID + "关开始次数"); //第一个参数是id，第二个参数是内容

                ChoosePointDlg._intance.GoInWordgamepoint();
                break;
        }
    }
}
