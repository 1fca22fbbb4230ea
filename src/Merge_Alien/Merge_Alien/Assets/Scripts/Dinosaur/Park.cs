/*
 * Lays out the active Park objects in a grid of at most three rows with 180-unit cells, filling
 * each row left to right and centering it on x = 0. Awake publishes the instance and Start runs
 * RefreshLayout once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LayoutPark : MonoBehaviour//控制每一个进程的prefab的显示
{
    public static LayoutPark _instance;
    public List<Park> parks;//存放进程的list

    float w = 180;
    float h = 180;


    int maxCol;
    int maxRow;
    int row;
    int col;
    float x;
    float y;

    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        RefreshLayout();
    }

    public void RefreshLayout()
    {
        List<Park> parks_active = parks.Where(item => item.gameObject.activeSelf).ToList();//获得已被激活的进程
        //获得最大列数
        maxCol = parks_active.Count / 3 + (parks_active.Count % 3 == 0 ? 0 : 1);//预定义摆放3行显示
        if (maxCol != 0)
        {
            maxRow = parks_active.Count / maxCol + (parks_active.Count % maxCol == 0 ? 0 : 1);
        }
        for (int i = 0; i < parks_active.Count; i++)
        {
            row = i / maxCol;
            col = i % maxCol;

            // A partial last row centers on its own count: with 7 parks, full rows sit at -180, 0,
            // 180 and the single park in row 2 sits at 0.
            x = col * w - 0.5f * w * (row == maxRow - 1 && parks_active.Count % maxCol != 0 ? parks_active.Count % maxCol : maxCol) + 0.5f * w;
            y = -row * h;
            parks_active[i].transform.localPosition =
                new Vector2(x, y);//改变当前间隔

        }
    }
}
