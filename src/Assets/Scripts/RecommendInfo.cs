/*
 * Shows a rotating panel of recommended games from Net._Instance.tJGame. Show builds one RecItem
 * per entry the first time it runs and shows only the first tile. Update switches to the next tile
 * each time a frame counter reaches that entry's showTime. Tiles are matched to tJGame entries by
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecommendInfo : MonoBehaviour
{
    public static RecommendInfo _instan;

    public GameObject obj;
    public GameObject item;
    public Transform mParent;
    Vector3 ve3 = new Vector3(0, 9, 0);
    private Vector3 v1 = new Vector3(1, 1, 1);
    public List<RecItem> recItemList;
    private int time = 0;
    public int showID;
    public int showTime = 240;
    //自定义界面动画
    public Animation anim;
   
    private void Awake()
    {
        _instan = this;
    }
    private void OnEnable()
    {
        Show();
    }

    // Update is called once per frame
    void Update()
    {   
        //轮播效果
        if (recItemList.Count!=0&&recItemList.Count>1)
        {
            // Rotation runs only with two or more tiles. time counts frames, so an entry showTime
            // of 4 gives 240 frames, which is 4 seconds at 60 frames per second.
            time++;
            if (time >= showTime)
            {
                time = 0;
                showID++;
                // Wraps past the last tile back to 0, keeps only the chosen tile active, and takes
                // the next wait from that tile's entry.
                if (showID >= recItemList.Count)
                {
                    showID = 0;
                }
                for(int i = 0; i < recItemList.Count; i++)
                {
                    if (i == showID)
                    {
                        showTime = Net._Instance.tJGame[i].showTime * 60;
                        recItemList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        recItemList[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    public void Show()
    {
        if (Net._Instance.tJGame.Count!=0)
        {
            obj.SetActive(true);
            //实例化
            if (recItemList.Count == 0)
            {
                // Tiles are created only while the list is empty, so enabling the panel again
                // reuses them. Each tile is placed at (0, 9, 0) under mParent at unit scale.
                for (int i = 0; i < Net._Instance.tJGame.Count; i++)
                {
                    GameObject it = GameObject.Instantiate(item);
                    it.SetActive(true);
                    it.transform.parent = mParent;
                    it.transform.localPosition = ve3;
                    it.transform.localScale = v1;
                    recItemList.Add(it.GetComponent<RecItem>());
                    it.GetComponent<RecItem>().Info(Net._Instance.tJGame[i].smallimages, Net._Instance.tJGame[i].gemeURL);
                }
            }
               
        }
        else
        {
            obj.SetActive(false);
        }
        //轮播效果
        showID = 0;
        // Every call restarts the rotation at the first tile, using that tile's own display time.
        if (recItemList.Count != 0)
        {
            for (int i = 0; i < recItemList.Count; i++)
            {
                if (i == showID)
                {
                    showTime = Net._Instance.tJGame[i].showTime * 60;
                    recItemList[i].gameObject.SetActive(true);
                }
                else
                {
                    recItemList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
