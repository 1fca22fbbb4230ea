/*
 * Flies one collected letter along a precomputed Bezier curve, stepping through its vertices by
 * elapsed time. On arrival it writes the letter into the word cell that sits exactly at the end
 * point. Nothing moves until Info has built the curve and set isMove.
 */
using AndrewBox.Pool;
using UnityEngine;

//单词模式：收集到的字母沿贝塞尔曲线（起点→头顶的点→字母格）飞到它的格子里，到达后填上格子并回收
public class WordsMove : Pooled_BehaviorUnit
{
    [Header("飞行中显示的字母")]
    public WordItem wordItem;
    [Header("飞行时间")]
    public float moveTime = 0.6f;
    [Header("曲线上的点数")]
    public int vertexCount = 30;

    private Bezier bezier;
    private string letter;
    private Vector3 endPos;
    private float timer;
    private bool isMove;

    protected override void OnInitFirst()
    {
        isMove = false;
    }

    protected override void OnInitSecond()
    {
        timer = 0;
    }

    protected override void OnUpdate()
    {
        if (!isMove)
            return;
        timer += Time.deltaTime;
        // The index is the elapsed fraction of moveTime scaled to the vertex count. With moveTime
        // 0.6, 30 vertices and timer 0.3, this gives index 15. Once timer reaches moveTime, the
        // index is past the end and the letter snaps to endPos.
        int index = (int)(timer / moveTime * bezier.vertexs.Count);
        if (index < bezier.vertexs.Count)
        {
            transform.position = bezier.vertexs[index];
            return;
        }
        transform.position = endPos;
        isMove = false;
        //到达的格子显示字母
        foreach (GameObject item in RunIngDlg2._instance.RunIngCheckpointInfo.wordsList)
        {
            // The cell is found by exact Vector3 equality with endPos. If no cell matches, no
            // letter is written, but restore still runs.
            if (item.transform.position == endPos)
            {
                item.GetComponent<WordItem>().info(letter);
                break;
            }
        }
        restore();
    }

    public void Info(string str, Vector3 from, Vector3 to, Vector3 top)
    {
        letter = str;
        endPos = to;
        timer = 0;
        // The curve runs from `from` through `top` to `to`.
        bezier = new Bezier(from, top, to, vertexCount);
        wordItem.info(str);
        transform.position = from;
        isMove = true;
    }
}
