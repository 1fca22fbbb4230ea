/*
 * Spawns pooled word animations and tracks them for bulk return. OnInitFirst publishes the
 * instance statically; Create takes a unit from a named pool, places it and starts its flight to
 * the checkpoint word slot picked by id; DesAll restores each tracked unit.
 */
using AndrewBox.Comp;
using AndrewBox.Pool;
using System.Collections.Generic;
using UnityEngine;

public class WordAnimPool : BaseBehavior
{
    public static WordAnimPool _instance;

    [Tooltip("组件对象池")]
    Pool_Comp m_compPool;

    [Header("单词的预制")]
    public GameObject wordsMove;

    [Header("头顶的点")]
    public Transform topPoint;

    [Header("生成的列表")]
    public List<WordsMove> wordsMoveList;

    [Header("对应的下表列表")]
    public int id = 0;

    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1f, 1f, 1f);

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
      

    }

    protected override void OnUpdate()
    {
    }

    void OnEnable()
    {
       
    }

    public void DesAll()
    {
        for (int i = 0; i < wordsMoveList.Count;i++)
        {
            wordsMoveList[i].restore();
        }

        // Replaced rather than cleared, so earlier references to the old list keep the restored
        // units.
        wordsMoveList = new List<WordsMove>();
    }

    public void Create(string str,Vector3 v3)
    {
        m_compPool = Singletons.Get<Pool_Comp>("Pool_WordsMove");
        m_compPool.getList<WordsMove>().setTemplate(this.wordsMove);
        m_compPool.transform.parent = transform;


        var wordsMove = m_compPool.takeUnit<WordsMove >();
        // Moves the origin from the screen corner to its centre; on 1920x1080, (960,540) becomes
        // (0,0).
        v3.x -= Screen.width / 2;
        v3.y -= Screen.height / 2;
        wordsMove.transform.localPosition = v3;
        wordsMoveList.Add(wordsMove);
        m_compPool.transform.localPosition = position;
        m_compPool.transform.localScale = scale;
        wordsMove.transform.localScale = scale;
        
        // id picks the target slot in the checkpoint's wordsList; it must be a valid index there
        // or this throws.
        Vector3 end = RunIngDlg2._instance.RunIngCheckpointInfo.wordsList[id].transform.position;
        Vector3 lastPos = wordsMove.transform.position;
        wordsMove.GetComponent<WordsMove>().Info(str, lastPos, end, topPoint.position);
    }
}
