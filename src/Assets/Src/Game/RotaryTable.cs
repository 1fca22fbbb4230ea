/*
 * Runs a prize wheel. Move_Marquee locks input and starts StarMove, which steps a marker over
 * GoodsTransform with waits that lengthen near the end, then reads where the marker stopped. When
 * the Twinkle animation finishes, AnimListener's callback grants that slot's ball through
 * AddPlayer, hides the marker and unlocks input. Number keeps the marker's slot between spins, so
 * each spin continues from where the last one stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RotaryTable : MonoBehaviour
{

    public static RotaryTable Instance;
    public List<Transform> GoodsTransform;       //存储 商品Transform
    public Transform Marquee;                 //选中标记
    public int Index;                         //中奖下标
    public int OldNum; //老数字

    [Header("随后闪烁的动画")]
    public Animation Twinkle;
    [Header("是否禁止操作")]
    public bool operation;
    private int Number = -1;                    //旋转次数
    public int Number_Turns = 33;               //转盘固定旋转圈数
    private int NumRandom = 1;

    void Awake()
    {
        Instance = this;
    }


    void OnEnable()
    {
        operation = false;
        Marquee.gameObject.SetActive(false);
    }

    void Start()
    {
        OldNum = 0;
    }

    public void Move_Marquee(int _index)
    {

        Debug.LogError("随机角色..." + _index);
        operation = true;//禁止操作
        // C# remainder keeps the sign, so a negative index stays negative after this.
        _index %= 12;
        Index = _index;
        Number_Turns += Index;

        Debug.LogError(Number_Turns + "==========");
        StartCoroutine(StarMove(0.05f));
    }

    IEnumerator StarMove(float time)
    {
        Marquee.gameObject.SetActive(true);
        // Runs Number_Turns + 1 steps; for Move_Marquee(5) on a first spin that is 39 steps: 0–27
        // wait 0.05 s, 28–32 wait 0.15 s, 33–35 wait 0.2 s, and 36–38 wait 0.3 s.
        for (int i = 0; i <= Number_Turns; i++)
        {
            if (i >= Number_Turns - 10)
            {
                time = 0.15f;
            }
            if (i >= Number_Turns - 5)
            {
                time = 0.2f;
            }
            if (i >= Number_Turns - 2)
            {
                time = 0.3f;
            }
            yield return new WaitForSeconds(time);
            Number++;
            // Wraps to the first slot; Number starts at -1, so the very first step lands on slot
            // 0.
            if (Number >= GoodsTransform.Count)
            {
                Number = 0;
            }
            Marquee.transform.position = GoodsTransform[Number].position;
        }
        for (int i = 0; i < GoodsTransform.Count; i++)
        {
            if (Marquee.transform.position == GoodsTransform[i].position)
            {
                Index = i;
            }
        }

        Debug.LogError("移动完..." + Index);
        OldNum = Index;
        // Sets the base count for the next spin from where this one stopped, e.g. stopping on slot
        // 3 gives 33 + 7 = 40.
        Number_Turns = 33 + (10 - OldNum);

        Twinkle.Play("Twinkle");
        StartCoroutine(AnimListener(Twinkle, "Twinkle", () =>
        {
            AddPlayer(GoodsTransform[Index].GetComponentInParent<TypeBallBtn>().ballID);
            Marquee.gameObject.SetActive(false);
            operation = false;
        }));
    }

    public void AddPlayer(int id)
    {

        // Adds half of 1800 times the speed factor as coins, e.g. 900 at speed 1, then mirrors the
        // total to AppData.
        UserData._instance.CoinNum += (1800d * AppData.Instance.getSpeed)/2d;
        AppData.Instance.CoinNum = UserData._instance.CoinNum;
        // Marks the ball as owned and makes it the chosen, real and current ball, saving all three
        // ids.
        GameData._instance.SetBool("Player" + id, true);
        UserData._instance.chooseBallID = id;
        UserData._instance.reallyBallID = id;
        UserData._instance.currentBallID = id;
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        TypeDlg._instance.PlayAnim(true);

        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        ConfigList._instance.RoleConfig.SaveData();
        ScrollRectHelper._instance.CheckInfo();
    }
    public void handOnBack()
    {
    }


    IEnumerator AnimListener(Animation _ShowAnim, string animName, Action act = null)
    {
        while (true)
        {
            // Checks once per frame and calls act only after the animation stops playing; act may
            // be null.
            if (_ShowAnim.IsPlaying(animName)) yield return 0;
            else
            {
                if (act != null) act();
                yield break;
            }
        }
    }

    public void AddPlayerBack()
    {
    }
}
