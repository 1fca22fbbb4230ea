/*
 * Level picker on a horizontal ScrollRect. Each level is a stop at a normalized position in
 * listPageValue, and when the view is not dragged Update eases it toward m_targetPos. When a drag
 * ends, the view snaps to the nearest stop if that level is unlocked according to MaxPointID. It
 * then updates the labels, saves currentPointID and shows that level's best time. OnEnable and
 * ShowNowPoint restore the saved selection, and the side buttons step one stop at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectPointControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [Header("当前选择关卡的最佳纪录")]
    public Text currentPointTimes;
    [Header("选择教学或不同关卡时开始按钮显示")]
    public Text btnShowT;
    [Header("显示当前选择关卡")]
    public Text currentPointT;

    [Header("如果当前选择的是教学关卡则无法查看排行")]
    public GameObject NoRankBtn;

    private string pointName;
    private int pointID;

    private float smooting;
    private float normalSpeed;
    private float highSpeed;
    //每页Item数量
    private int pageCount;
    //scrollview 内容
    public GameObject listItem;
    //Scroll组件
    private ScrollRect sRect;
    //total Page
    private float pageIndex;
    //拖拽判断
    private bool isDrag;
    //存储目标页和拖拽终点相近的点
    private List<float> listPageValue;

    public float m_targetPos;

    public float sensitivity;

    public int nowindex;



    private float beginDragPos;
    private float endDragPos;

    /// <summary>
    /// Unity applies serialized inspector values after the constructor, so sensitivity here is only
    /// a default; the list starts with stop 0 for level 0.
    /// </summary>
    public ScrollRectPointControl() {
        this.normalSpeed = 5;
        this.highSpeed = 100;
        this.pageCount = 1;
        List<float> list = new List<float>();
        list.Add(0);
        this.listPageValue = list;
        this.sensitivity = 0.05f;
    }

    void Awake()
    {
        sRect = this.GetComponent<ScrollRect>();
        ListPageValueInit();
        smooting = normalSpeed;
    }

    void OnEnable() {
        int currentPointID1 = GameData._instance.GetInt("currentPointID" , 0);
        if (currentPointID1 == 0)
        {
            NoRankBtn.SetActive(true);
        }
        else
        {
            NoRankBtn.SetActive(false);
        }
        ShowNowPoint();
    }

    //初始化页面
    private void ListPageValueInit()
    {
        // Integer division runs before conversion to float; with 22 children and pageCount 1 this
        // gives 19, so the stops go 0, 1/19, … , 19/19 = 1.
        pageIndex = (listItem.transform.childCount - 2) / this.pageCount - 1; ;
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }

    public IEnumerator ToTarPage(int tarIndex)
    {
        this.m_targetPos = tarIndex;
        this.smooting = highSpeed;
        // Smoothing is high for one frame only; at 60 fps the Lerp factor 100 × 0.016 is over 1
        // and is clamped, so the view jumps to the target in that frame.
        yield return null;
        this.smooting = normalSpeed;
    }

    void Update()
    {
        // An exponential ease: each frame covers deltaTime × smooting of the remaining gap, e.g.
        // about 8% at 60 fps with speed 5.
        if (isDrag == false)
        {
            //不拖拽滑动的时候自动匀速滑动到目标点
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, this.m_targetPos, Time.deltaTime * this.smooting);

        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    //计算并获得滑动结束离那页更近
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;
        // Pushes the end point a further sensitivity in the drag direction, so a drag from 0.30 to
        // 0.32 is judged at 0.37 and leans toward the next stop.
        this.endDragPos = (this.endDragPos > this.beginDragPos) ? (this.endDragPos + this.sensitivity) : (this.endDragPos - this.sensitivity);
        int index = 0;
        float offset = Mathf.Abs(this.listPageValue[index] - this.endDragPos);
        for (int i = 1; i < this.listPageValue.Count; i++)
        {
            float offsetTemp = Mathf.Abs(this.endDragPos - this.listPageValue[i]);
            // Strict less-than keeps the earlier stop when two are equally close.
            if (offsetTemp < offset)
            {
                index = i;
                offset = offsetTemp;
            }
        }

        // A locked level leaves m_targetPos unchanged, so with isDrag cleared Update eases the
        // view back to the previous stop.
        if (index > GameData._instance.GetInt("MaxPointID", 0))
        {
            return;
        }

        m_targetPos = listPageValue[index];
        nowindex = index;

        if (nowindex == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第" + nowindex.ToString() + "关";
        }
        GameData._instance.SetInt("currentPointID", nowindex);

        pointName = "point_" + nowindex.ToString();

        // A stored time of 10000 or more, or no stored time at all, counts as not yet cleared.
        if (GameData._instance.GetFloat(pointName , 10000) >= 10000)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 10000).ToString() + "秒";
        }

        // Level 0 hides the best-time label, and NoRankBtn is shown only for level 0.
        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }

        AudioManager._instance.PlayAudioEffect("qiehuanguanqia" , false);

        int currentPointID1 = GameData._instance.GetInt("currentPointID" , 0);
        int MaxPointID1 = GameData._instance.GetInt("MaxPointID" , 0);
        if (currentPointID1 == 0)
        {
            NoRankBtn.SetActive(true);
        }else
        {
            NoRankBtn.SetActive(false);
        }
    }

    //两边的按钮事件
    public void BtnLeftGo()
    {
        // The buttons only move the view; they neither check MaxPointID nor change the labels or
        // the saved currentPointID.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        this.m_targetPos = this.listPageValue[nowindex];
    }
    public void BtnRightGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        this.m_targetPos = this.listPageValue[nowindex];
    }

    public void ShowNowPoint()
    {
        int currentPointID = GameData._instance.GetInt("currentPointID" , 0);
        if (currentPointID == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第" + currentPointID.ToString() + "关";
        }
        int MaxPointID = GameData._instance.GetInt("MaxPointID" , 0);
        // The target is the level id times 0.05, e.g. level 4 gives 0.2.
        m_targetPos = currentPointID * 0.05f;
        nowindex = currentPointID;

        pointName = "point_" + currentPointID.ToString();

        if (GameData._instance.GetFloat(pointName , 10000) >= 10000)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 10000).ToString() + "秒";
        }

        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }
    }
}
