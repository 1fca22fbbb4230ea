/*
 * Snaps a horizontal ScrollRect to whole pages and keeps a row of page-indicator objects and
 * several TypeDlg buttons in step with the current page. Awake builds a table of normalized scroll
 * positions, one per page, from the child count of listItem. Drag release, the arrow buttons,
 * ShowNowPlayer and ToTarPage only choose m_targetPos, and Update eases the ScrollRect toward it
 * on every frame when no drag is in progress. Dragging is ignored while
 * RotaryTable.Instance.operation is true. The page chosen is also written to
 * TypeDlg._instance.pageIndex and drives which RotaryTable items and unlock buttons are shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 只能应用于pageview
/// </summary>
public class ScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set in Awake, so it refers to whichever instance ran Awake most recently.
    /// </summary>
    public static ScrollRectHelper _instance;

    /// <summary>
    /// Used as the Lerp factor in Update; normalSpeed at 60 fps gives t ≈ 0.083, so each frame
    /// covers about 8% of the remaining distance, while highSpeed pushes t above 1, which
    /// Mathf.Lerp clamps, so the view jumps straight to the target.
    /// </summary>
    float smooting = 0f; // 滑动速度系数
    readonly float normalSpeed = 5f; // 正常滑动速度
    readonly float highSpeed = 100f; // 快速滑动速度 (索引超过1个时)
    readonly int pageCount = 1; // 展示的是几个页面 (perview 为1/N + 1)
    /// <summary>
    /// Starts with 0 for the first page; ListPageValueInit appends one value per further page, so
    /// entry i is the horizontalNormalizedPosition of page i.
    /// </summary>
    readonly List<float> listPageValue = new List<float>() { 0 }; // 页面范围 : 一个页面即是横向一个滑动条范围
    float endDragPos; // 滑动结束时
    
    public GameObject listItem;                // 显示为 页码
    private ScrollRect sRect; // 可滑动物体 (子物体是要显示的Item)
    /// <summary>
    /// Highest page index (page count minus one), stored as a float so it can serve as the
    /// Mathf.Clamp bound and the divisor in ListPageValueInit.
    /// </summary>
    private float pageIndex; // n个页面
    private bool isDrag; // 是否拖拽中
    
    
    [Header("对应的页面的点")]
    public List<GameObject> PageList;

    public float m_targetPos;// 倒数第n个页面
    public int nowindex;
    private float beginDragPos;


    /// <summary>
    /// Two-page example, values 0 and 1: starting at 0 and releasing at 0.1 gives 0.1 + 0.5 = 0.6,
    /// nearest to 1, so the view moves to page 1.
    /// </summary>
    public float sensitivity = 0.5f; // 滑动灵敏度：灵敏度随便设，2个页面滑动时（当前索引为0）滑动超过1个单位时以索引为1计算，-1个单位时以索引为0计算

    RoleConfig RoleConfig;
    void Awake()
    {
        _instance = this;
        sRect = GetComponent<ScrollRect>();
        // Must run before any method that indexes listPageValue or clamps against pageIndex.
        ListPageValueInit();
        smooting = normalSpeed;
    }

    private void OnEnable()
    {
        // Reads the role configuration each time the object is enabled.
        RoleConfig = ConfigList._instance.RoleConfig;
        CheckInfo();
    }

    void ListPageValueInit()
    {
        // Integer division by pageCount; with 5 children pageIndex is 4, and the loop adds 1/4,
        // 2/4, 3/4 and 4/4, giving 0, 0.25, 0.5, 0.75, 1.
        pageIndex = (listItem.transform.childCount / pageCount) - 1;

        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add((float)i / pageIndex);
            }
        }
    }

    /// <summary>
    /// Meant to run as a coroutine: the high speed lasts a single frame before normalSpeed is
    /// restored.
    /// </summary>
    public IEnumerator ToTarPage(int tarIndex)
    {
        m_targetPos = tarIndex;
        smooting = highSpeed;

        yield return null;

        smooting = normalSpeed;
    }

    void Update()
    {
        if (!isDrag)
        {
            // Skipped during a drag so the user's movement isn't fought by the easing.
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }

    public void CheckInfo()
    {

       

    }


    public void OnBeginDrag(PointerEventData eventData)
    {

        // While the rotary table is busy the drag is not recorded, so isDrag stays false and
        // Update keeps holding the current target.
        if(RotaryTable.Instance.operation)
        {

            return;
        }
        isDrag = true;

        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    

    public void OnEndDrag(PointerEventData eventData)
    {
        if (RotaryTable.Instance.operation)
        {

            return;
        }
        isDrag = false;

        endDragPos = sRect.horizontalNormalizedPosition;

        //最好先做一次curPos和endPos相距多少的比较判断，如果相距小于一定距离，才进行+=sensitivity/-=sensitivity的操作
        //否则能滑动1个距离，也会直接跳2个（因为加上灵敏度的值了）
        //但是这额外的判断很多个间隔距离都要写不一样才好，为了简便，直接在灵敏度上做了处理
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;

        int index = 0;
        float offset = Mathf.Abs(listPageValue[index] - endDragPos); //获取偏移量
        // Linear search for the closest page value; the strict < keeps the lower index on a tie.
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float temp = Mathf.Abs(endDragPos - listPageValue[i]);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        m_targetPos = listPageValue[index];
        nowindex = index;
        Debug.Log("nowindex..." + nowindex);
        // Keeps TypeDlg's page index equal to the page this helper settled on.
        TypeDlg._instance.pageIndex = nowindex;

        RefreshPage();
    }

    // 左滑
    public void BtnLeftGo()
    {
        // Clamping to 0..pageIndex makes the arrow buttons do nothing past the first or last page;
        // these buttons change the target only and do not call RefreshPage.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0f, pageIndex);
        m_targetPos = listPageValue[System.Convert.ToInt32(nowindex)];
    }

    public void BtnRightGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0f, pageIndex);
        m_targetPos = listPageValue[System.Convert.ToInt32(nowindex)];
    }

    /// <summary>
    /// Shows only the indicator at nowindex, shows the RotaryTable for pages 0 to 3, and on those
    /// pages shows the Jiesuo and Watch buttons only when the saved flag "Player" + currentBallID
    /// is not set; the four Feidie and Huzhao buttons are hidden on every page.
    /// </summary>
    public void RefreshPage()
    {
        for(int i = 0;i < PageList.Count; i++)
        {
            if(i == nowindex)
            {
                PageList[i].SetActive(true);
            }
            else
            {
                PageList[i].SetActive(false);
            }
        }
        RotaryTable.Instance.gameObject.SetActive(nowindex <= 3);

        if(nowindex <= 3)
        {
            if (GameData._instance.GetBool("Player" + UserData._instance.currentBallID.ToString(), false))
            {
                TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(false);
                TypeDlg._instance.PayWatchBtn.gameObject.SetActive(false);
            }
            else
            {
                TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(true);
                TypeDlg._instance.PayWatchBtn.gameObject.SetActive(true);
            }


            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        }
        else
        {
            TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayWatchBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only acts on page 0: sets the current and chosen ball IDs to reallyBallID, and for IDs below
    /// 11 clicks the TypeBallBtn on child reallyBallID + 1 of that page's level list.
    /// </summary>
    public void DoitInTwo()
    {
        if(nowindex == 0)
        {
            UserData._instance.currentBallID = UserData._instance.reallyBallID;
            UserData._instance.chooseBallID = UserData._instance.reallyBallID;
            if(UserData._instance.reallyBallID < 11)
            {
                TypeBallBtn ballBtn = TypeDlg._instance.LeveList[nowindex].GetChild(UserData._instance.reallyBallID + 1).GetComponent<TypeBallBtn>();
                ballBtn.BtnClick();
            }
        }

    }

    /// <summary>
    /// Rebuilds RotaryTable's GoodsTransform from the current page's children, skipping any child
    /// with no TypeBallBtn and adding each button's current transform in child order.
    /// </summary>
    public void AddPos()
    {
        RotaryTable.Instance.GoodsTransform.Clear();
        RotaryTable.Instance.GoodsTransform = new List<Transform>();

        for(int i = 0; i < TypeDlg._instance.LeveList[nowindex].childCount; i++)
        {

            if(TypeDlg._instance.LeveList[nowindex].GetChild(i).GetComponent<TypeBallBtn>() == null)
            {
                continue;
            }
            RotaryTable.Instance.GoodsTransform.Add(TypeDlg._instance.LeveList[nowindex].GetChild(i).GetComponent<TypeBallBtn>().current.transform);
        }
    }

    /// <summary>
    /// Picks the page from chooseBallID: IDs below 11 go to page 0, then each block of 12 IDs moves
    /// one page on, and 47 or more go to page 4; for example ID 30 gives target 0.5 and page 2.
    /// </summary>
    public void ShowNowPlayer()
    {
        int ID = UserData._instance.chooseBallID;
        if(ID < 11)
        {
            m_targetPos = 0f;
            TypeDlg._instance.pageIndex = 0;
        }
        else if(ID >= 11 && ID < 23)
        {
            m_targetPos = 0.25f;
            TypeDlg._instance.pageIndex = 1;
        }
        else if(ID >= 23 && ID < 35)
        {
            m_targetPos = 0.5f;
            TypeDlg._instance.pageIndex = 2;
        }
        else if (ID >= 35 && ID < 47)
        {
            m_targetPos = 0.75f;
            TypeDlg._instance.pageIndex = 3;
        }
        else
        {
            m_targetPos = 1f;
            TypeDlg._instance.pageIndex = 4;
        }
        nowindex = TypeDlg._instance.pageIndex;
        // Called after nowindex is set so the indicator and buttons match the new page.
        RefreshPage();
        
    }

}
