/*
 * Runs the pre-race matchmaking screen: each time the dialog is enabled it fills in entry cost and
 * reward texts, shows the player's ball skin, and prepares two opponents taken from UIControl's
 * AIPlayers. An opponent flagged isAgain keeps its previous level, name, avatar and ball, and any
 * other opponent gets freshly randomized ones. A countdown coroutine then reveals the opponents on
 * a timer and opens runDlg, while a second coroutine builds the road. OnDisable undoes the
 * per-match state so the next OnEnable starts clean.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchDlg : MonoBehaviour
{
    [Header("球球皮肤组")]
    public List<GameObject> _players;
    [Header("AI1皮肤球球组")]
    public List<GameObject> _players1;
    [Header("AI2皮肤球球组")]
    public List<GameObject> _players2;
    [Header("门票消耗显示")]
    public Text UseCoin;
    [Header("第一名奖励")]
    public Text _FirstCoin;
    [Header("第二名奖励")]
    public Text _SecondCoin;
    [Header("第三名奖励")]
    public Text _ThirdCoin;
    [Header("变换场景灯")]
    public Transform LightingTransf;
    [Header("场景中AI1球材质")]
    public Material AI1ball;
    [Header("场景中AI2球材质")]
    public Material AI2ball;
    [Header("玩家自己的球的昵称")]
    public Text PlayerName;
    [Header("玩家自己的球的头像")]
    public Image PlayerTouxiang;
    [Header("玩家段位框")]
    public Image PlayerKuang;
    [Header("AI1球的昵称")]
    public Text AI1Name;
    [Header("AI1球的头像")]
    public Image AI1Touxiang;
    [Header("AI1段位框")]
    public Image AI1Kuang;
    [Header("AI2球的昵称")]
    public Text AI2Name;
    [Header("AI2球的头像")]
    public Image AI2Touxiang;
    [Header("AI2段位框")]
    public Image AI2Kuang;
    [Header("匹配中角色显示")]
    public GameObject LoadAI1;
    public GameObject LoadAI2;
    [Header("匹配成功角色显示")]
    public GameObject AIInfo1;
    public GameObject AIInfo2;
    [Header("匹配时间显示")]
    public GameObject MatchTimeShow;
    [Header("匹配成功显示")]
    public GameObject MatchSucess;
    [Header("显示数字变化")]
    public Image NumImage;
    [Header("数字变换贴图")]
    public List<Sprite> NumSprites;
    [Header("数字下标")]
    public int index;
    [Header("随机匹配时间")]
    public int matchTime;

    /// <summary>
    /// Cached references to AIPlayers[0] and AIPlayers[1], set in OnEnable and read by LoadTime.
    /// </summary>
    AIPlayer AI1;
    AIPlayer AI2;
    

    void OnEnable()
    {
        // Costs and rewards scale with getSpeed, e.g. getSpeed 2 gives 200 * 2 / 2 = 200 for the
        // ticket and 300 for first place. Second and third place are shown as losses.
        UseCoin.text = UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2)+"金币";

        _FirstCoin.text = "+" + UserData._instance.SetNumGUI(300 * AppData.Instance.getSpeed / 2)+"金币";

        _SecondCoin.text ="-" + UserData._instance.SetNumGUI(100 * AppData.Instance.getSpeed / 2)+"金币";

        _ThirdCoin.text = "-" + UserData._instance.SetNumGUI(200 * AppData.Instance.getSpeed / 2)+"金币";

        for (int i = 0; i < _players.Count; i++)
        {
            // curTank is 1-based, so curTank 1 activates _players[0] and hides every other skin.
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }

        // Tilts the scene light for the match screen. OnDisable puts it back to (90, 0, 0).
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));

        //玩家段位框 
        PlayerKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];

        AI1 = UIControl._instance.AIPlayers[0];

        AI2 = UIControl._instance.AIPlayers[1];

        // When only the second opponent is being kept, its level, name, avatar and ball are copied
        // into the first slot and the flags are swapped. The kept opponent then sits in slot 1,
        // and slot 2 is regenerated below. This also means LoadTime never sees AI1 unflagged with
        // AI2 flagged.
        if (!AI1.isAgain && AI2.isAgain)
        {
            AI1._AIInfo._BallID = AI2._AIInfo._BallID;
            AI1._AIInfo._IDIndex = AI2._AIInfo._IDIndex;
            AI1._AIInfo._LevelIndex = AI2._AIInfo._LevelIndex;
            AI1._AIInfo._TouxiangIndex = AI2._AIInfo._TouxiangIndex;
            for (int i = 0; i < _players1.Count; i++)
            {
                _players1[i].SetActive(i == AI1._AIInfo._BallID);
            }
            // The explosion particle color follows the chosen ball ID, so ballBoomColors must have
            // an entry for every index of _players1.
            AI1.AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[AI1._AIInfo._BallID];
            AI1.isAgain = true;
            AI2.isAgain = false;
        }

        if (!AI1.isAgain)
        {
            int index;

            // Random.Range with int bounds excludes the maximum. At LevelIndex 0 this gives 0 or
            // 1. At the highest level L in _LevelInfoList it gives L-1 or L, and for L = 3 in
            // between it gives 2, 3 or 4. The opponent stays within one rank of the player and
            // inside the valid rank range.
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }

            AI1._dIndex = index;
            AI1._AIInfo._LevelIndex = index;

            //随机赋予ID
            int ballid1 = Random.Range(0, _players1.Count);
            // The ball ID is written to both AIreallyBallID and _AIInfo._BallID. The display code
            // further down reads only _AIInfo.
            UIControl._instance.AIPlayers[0].AIreallyBallID = ballid1;
            for (int i = 0; i < _players1.Count; i++)
            {
                if (i == ballid1)
                {
                    _players1[i].SetActive(true);
                }
                else
                {
                    _players1[i].SetActive(false);
                }
            }

            UIControl._instance.AIPlayers[0].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[ballid1];
            UIControl._instance.AIPlayers[0]._AIInfo._BallID = ballid1;

            int namelist = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            // Rerolls until the name differs from the player's own ID. This needs at least one
            // list entry whose Name is not PlayerID, or the loop cannot exit.
            while (UserData._instance._rankingNameInfoList[namelist].Name == Player._instance.PlayerID)
            {
                namelist = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[0].AIPlayerID = namelist;
            UIControl._instance.AIPlayers[0]._AIInfo._IDIndex = namelist;

            //随机头像
            int IDTouxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            // Rerolls until the avatar differs from the player's current TouxiangID, so
            // _touxiangSprites needs at least two entries.
            while (IDTouxiang == Player._instance.TouxiangID)
            {
                IDTouxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[0].AITouxiangID = IDTouxiang;
            UIControl._instance.AIPlayers[0]._AIInfo._TouxiangIndex = IDTouxiang;
        }


        if (!AI2.isAgain)
        {
            int index;

            // Uses the same rank window as the first opponent, picked independently, so both
            // opponents may share a rank.
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                index = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }

            UIControl._instance.AIPlayers[1]._dIndex = index;
            UIControl._instance.AIPlayers[1]._AIInfo._LevelIndex = index;

            //随机赋予ID
            int ballid2 = Random.Range(0, _players2.Count);
            UIControl._instance.AIPlayers[1].AIreallyBallID = ballid2;
            for (int i = 0; i < _players2.Count; i++)
            {
                if (i == ballid2)
                {
                    _players2[i].SetActive(true);
                }
                else
                {
                    _players2[i].SetActive(false);
                }
            }

            UIControl._instance.AIPlayers[1].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[ballid2];
            UIControl._instance.AIPlayers[1]._AIInfo._BallID = ballid2;

            // Reloads the player's avatar from saved data before the avatar exclusion check below,
            // and before PlayerTouxiang is set.
            Player._instance.TouxiangID = GameData._instance.GetInt("TouxiangID", 0);

            int namelist = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            // Besides the player's ID, this also excludes the name index stored in
            // AIPlayers[0].AIPlayerID, so the two opponents are meant to have different names.
            while (UserData._instance._rankingNameInfoList[namelist].Name == Player._instance.PlayerID
                || namelist == UIControl._instance.AIPlayers[0].AIPlayerID)
            {
                namelist = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[1].AIPlayerID = namelist;
            UIControl._instance.AIPlayers[1]._AIInfo._IDIndex = namelist;

            //随机头像
            int IDTouxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            // Excludes both the player's avatar and AIPlayers[0].AITouxiangID, so at least three
            // avatar sprites are needed for the loop to end.
            while (IDTouxiang == Player._instance.TouxiangID || IDTouxiang == UIControl._instance.AIPlayers[0].AITouxiangID)
            {
                IDTouxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[1].AITouxiangID = IDTouxiang;
            UIControl._instance.AIPlayers[1]._AIInfo._TouxiangIndex = IDTouxiang;
        }

        PlayerName.text = GameData._instance.GetString("PlayerID", string.Empty);
        PlayerTouxiang.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];

        // All UI below reads from the _AIInfo fields, so it covers both kept and newly generated
        // opponents.
        AI1Name.text = UserData._instance._rankingNameInfoList[AI1._AIInfo._IDIndex].Name;

        AI1Touxiang.sprite = UserData._instance._touxiangSprites[AI1._AIInfo._TouxiangIndex];

        AI1Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._AIInfo._LevelIndex];

        // These are shared scene materials, so changing mainTexture reskins every object that uses
        // them.
        AI1ball.mainTexture = UserData._instance.ballTexture[AI1._AIInfo._BallID];


        AI2Name.text = UserData._instance._rankingNameInfoList[AI2._AIInfo._IDIndex].Name;

        AI2Touxiang.sprite = UserData._instance._touxiangSprites[AI2._AIInfo._TouxiangIndex];

        AI2Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._AIInfo._LevelIndex];

        AI2ball.mainTexture = UserData._instance.ballTexture[AI2._AIInfo._BallID];

        // Both opponents start as loading placeholders, and LoadTime swaps in their info panels.
        LoadAI1.SetActive(true);
        LoadAI2.SetActive(true);
        AIInfo1.SetActive(false);
        AIInfo2.SetActive(false);
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);

        index = 0;
  
        // The int overload excludes 10, so the countdown lasts 3 to 9 seconds.
        matchTime = Random.Range(3, 10);

        NumImage.sprite = NumSprites[index];

        // Road building and the countdown run in parallel. OnDisable stops both if the dialog
        // closes early.
        StartCoroutine(LoadRoad());

        StartCoroutine(LoadTime());

    }

    IEnumerator LoadTime()
    {
        // With two new opponents, a matchTime of 5 reveals AI1 at second 3 and AI2 at second 5,
        // and opens runDlg at second 7. If both opponents are flagged isAgain, neither branch runs
        // and the dialog does not advance on its own.
        if (!AI1.isAgain && !AI2.isAgain)
        {
            while (index < matchTime)
            {
                yield return new WaitForSeconds(1);
                index++;
                // Runs after the increment, so the sprite shown is the one for the new second, up
                // to NumSprites[matchTime].
                NumImage.sprite = NumSprites[index];

                if (index == matchTime - 2)
                {
                    LoadAI1.SetActive(false);
                    AIInfo1.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("macth", false);
                }
            }

            MatchTimeShow.SetActive(false);
            MatchSucess.SetActive(true);

            //匹配结束
            LoadAI2.SetActive(false);
            AIInfo2.SetActive(true);
            AudioManager._instance.PlayAudioEffect("matchsuccess", false);
            yield return new WaitForSeconds(2f);
            // Sets the UIControl flags before switching to runDlg, so the next dialog sees a
            // started, not-ended match.
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);

        }
        else if (AI1.isAgain && !AI2.isAgain)
        {
            // The kept opponent is known already, so it is shown at once and only the new one is
            // waited for. With matchTime 5 the count stops at 3, AI2 appears then, and runDlg
            // opens at second 5.
            LoadAI1.SetActive(false);
            AIInfo1.SetActive(true);
            AudioManager._instance.PlayAudioEffect("macth", false);
            while (index < matchTime - 2)
            {
                yield return new WaitForSeconds(1);
                index++;
                NumImage.sprite = NumSprites[index];
                // Reveals the second opponent inside the loop on its last pass. The loop exit is
                // the same condition, so this runs exactly once.
                if (index == matchTime - 2)
                {
                    MatchTimeShow.SetActive(false);
                    MatchSucess.SetActive(true);

                    //匹配结束
                    LoadAI2.SetActive(false);
                    AIInfo2.SetActive(true);

                    AudioManager._instance.PlayAudioEffect("matchsuccess", false);
                }
            }
            yield return new WaitForSeconds(2f);
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);

        }

    }

    IEnumerator LoadRoad()
    {
        // Waits 0.1 seconds before building, then creates the start, war-mode section and end, in
        // that order.
        yield return new WaitForSeconds(0.1f);
        RoadControl._instance.CreateStart();
        RoadControl._instance.CreateWarMode();
        RoadControl._instance.CreateEnd();

    }



    void OnDisable()
    {
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));

        // Clears both keep flags, so an opponent is only reused if some other code sets isAgain
        // again before the next enable.
        UIControl._instance.AIPlayers[0].isAgain = false;
        UIControl._instance.AIPlayers[1].isAgain = false;

        // Stops LoadTime before it can reach ShowDlg. Without this, a closed match screen could
        // still launch the race later.
        StopAllCoroutines(); 
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);
        index = 0;
        NumImage.sprite = NumSprites[index];
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }




}
