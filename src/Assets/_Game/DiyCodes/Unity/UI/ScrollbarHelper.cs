/*
 * Lets the player pick a level for RankingsDlg by dragging a scrollbar handle, showing the level
 * number during the drag and loading that level's rankings on release. OnEnable copies the current
 * and highest level from RankingsDlg and places the scrollbar at the matching step. While isDrag
 * is set by OnBeginDrag, Drag converts the handle's local x position into a level from 1 to 20,
 * capped at maxPointID, and updates the label. OnEndDrag repeats the conversion, writes the level
 * back to RankingsDlg, requests its rankings, saves it in GameData under "currentPointID" and
 * snaps the scrollbar to the level's step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollbarHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [Header("排行榜")]
    public RankingsDlg rankingsDlg;

    [Header("拖拽位置")]
    public Transform barPos;

    public Scrollbar scrollbar;

    [Header("拖拽中的关卡显示")]
    public Text pointShow;

    /// <summary>
    /// Level shown on the label; starts from RankingsDlg each time the object is enabled.
    /// </summary>
    private int currentPointID;
    /// <summary>
    /// Upper cap for currentPointID, copied from RankingsDlg on enable.
    /// </summary>
    private int maxPointID;

    bool isDrag;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        currentPointID = rankingsDlg.currentPointID;
        maxPointID = rankingsDlg.maxPointID;

        pointShow.text = "第" + currentPointID + "关";

        // Each level is a step of 0.05, so level 1 gives 0 and level 20 gives 0.95.
        scrollbar.value = (currentPointID - 1) * 0.05f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Has an effect only between OnBeginDrag and OnEndDrag.
    /// </summary>
    public void Drag()
    {
        if(isDrag)
        {
            
            float x = barPos.localPosition.x;
            // The span -330 to 330 is cut into 20 bands 33 units wide, lower edge included and
            // only the last upper edge included; for example x = -10 falls in -33 to 0 and gives
            // level 10. An x outside the span matches no band and leaves the level unchanged.
            if(x >= -330 && x < -297)
            {
                currentPointID = 1;
            }
            else if(x >= -297 && x < -264)
            {
                currentPointID = 2;
            }
            else if (x >= -264 && x < -231)
            {
                currentPointID = 3;
            }
            else if (x >= -231 && x < -198)
            {
                currentPointID = 4;
            }
            else if (x >= -198 && x < -165)
            {
                currentPointID = 5;
            }
            else if (x >= -165 && x < -132)
            {
                currentPointID = 6;
            }
            else if (x >= -132 && x < -99)
            {
                currentPointID = 7;
            }
            else if (x >= -99 && x < -66)
            {
                currentPointID = 8;
            }
            else if (x >= -66 && x < -33)
            {
                currentPointID = 9;
            }
            else if (x >= -33 && x < 0)
            {
                currentPointID = 10;
            }
            else if (x >= 0 && x < 33)
            {
                currentPointID = 11;
            }
            else if (x >= 33 && x < 66)
            {
                currentPointID = 12;
            }
            else if (x >= 66 && x < 99)
            {
                currentPointID = 13;
            }
            else if (x >= 99 && x < 132)
            {
                currentPointID = 14;
            }
            else if (x >= 132 && x < 165)
            {
                currentPointID = 15;
            }
            else if (x >= 165 && x < 198)
            {
                currentPointID = 16;
            }
            else if (x >= 198 && x < 231)
            {
                currentPointID = 17;
            }
            else if (x >= 231 && x < 264)
            {
                currentPointID = 18;
            }
            else if (x >= 264 && x < 297)
            {
                currentPointID = 19;
            }
            else if (x >= 297 && x <= 330)
            {
                currentPointID = 20;
            }

            // Caps the level at maxPointID, so a handle dragged past the highest level shows that
            // highest level.
            if (currentPointID >= maxPointID)
            {
                currentPointID = maxPointID;
            }

            pointShow.text = "第" + currentPointID + "关";
        }
    }
    

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.LogError("拖拽开始...");
        isDrag = true;

    }
    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.LogError("拖拽结束...");
        isDrag = false;
        // Same 20-band mapping as in Drag, read once more at release so the final handle position
        // decides the level.
        float x = barPos.localPosition.x;
        if (x >= -330 && x < -297)
        {
            currentPointID = 1;
        }
        else if (x >= -297 && x < -264)
        {
            currentPointID = 2;
        }
        else if (x >= -264 && x < -231)
        {
            currentPointID = 3;
        }
        else if (x >= -231 && x < -198)
        {
            currentPointID = 4;
        }
        else if (x >= -198 && x < -165)
        {
            currentPointID = 5;
        }
        else if (x >= -165 && x < -132)
        {
            currentPointID = 6;
        }
        else if (x >= -132 && x < -99)
        {
            currentPointID = 7;
        }
        else if (x >= -99 && x < -66)
        {
            currentPointID = 8;
        }
        else if (x >= -66 && x < -33)
        {
            currentPointID = 9;
        }
        else if (x >= -33 && x < 0)
        {
            currentPointID = 10;
        }
        else if (x >= 0 && x < 33)
        {
            currentPointID = 11;
        }
        else if (x >= 33 && x < 66)
        {
            currentPointID = 12;
        }
        else if (x >= 66 && x < 99)
        {
            currentPointID = 13;
        }
        else if (x >= 99 && x < 132)
        {
            currentPointID = 14;
        }
        else if (x >= 132 && x < 165)
        {
            currentPointID = 15;
        }
        else if (x >= 165 && x < 198)
        {
            currentPointID = 16;
        }
        else if (x >= 198 && x < 231)
        {
            currentPointID = 17;
        }
        else if (x >= 231 && x < 264)
        {
            currentPointID = 18;
        }
        else if (x >= 264 && x < 297)
        {
            currentPointID = 19;
        }
        else if (x >= 297 && x <= 330)
        {
            currentPointID = 20;
        }

        if (currentPointID >= maxPointID)
        {
            currentPointID = maxPointID;
        }

        pointShow.text = "第" + currentPointID + "关";
        // Writes the level back before asking RankingsDlg for entries 0 to 20 of that level.
        rankingsDlg.currentPointID = currentPointID;
        rankingsDlg.GetloadRank(0, 20, currentPointID);
        if (currentPointID <= maxPointID)
        {
            GameData._instance.SetInt("currentPointID", currentPointID);
        }

        // Moves the scrollbar to the exact step of the chosen level, so the handle lands on the
        // level that was loaded.
        scrollbar.value = (currentPointID - 1) * 0.05f;
    }
}
