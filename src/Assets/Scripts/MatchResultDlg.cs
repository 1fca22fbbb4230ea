/*
 * Shows the end-of-race result screen for a three-way race between the player and two AI racers.
 * It ranks them by speed, fills the podium and info panels, and handles the reward, penalty, ad
 * and rematch buttons. OnEnable resets the shared state, picks one of six speed orderings, and
 * points each racer's reply bubble at the podium slot they took; the button handler and coroutines
 * later read those bubbles and MyRankNum, so OnEnable must run first. Settling buttons commit a
 * stored level snapshot, save it, upload the score, settle coins and start InvitaPlayer, which may
 * have the AIs offer a rematch. Player-initiated rematches (AgainBtn, wait, WaitAI) and
 * AI-initiated ones (InvitaPlayer, load, AcceptBtn) are kept apart by isMyInvitation and
 * isAIInvitation, and both share the waitAItime countdown and the isWait stop flag.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component whose public fields are wired in the Unity inspector; every handler reads and writes
/// the game's other singletons (UIControl, UserData, AppData, Player, RoadControl) directly instead
/// of keeping its own copy of coins or level data.
/// </summary>
public class MatchResultDlg : MonoBehaviour
{
    /// <summary>
    /// Static handle filled in Awake; if more than one instance wakes, the last one to run Awake is
    /// the one stored.
    /// </summary>
    public static MatchResultDlg _instance;
    [Header("延迟2秒显示不看广告按钮")]
    public Button PayFailedBtn;
    public Button GetSuccessBtn;  
    /// <summary>
    /// Each list holds one model per ball id for a podium place; the settling code activates only
    /// the entry whose index matches the occupant's ball and deactivates the rest.
    /// </summary>
    public List<GameObject> FirstBall;
    public List<GameObject> SecondBall;
    public List<GameObject> ThirdBall;

    [Header("第一名奖励")]
    public Text _FirstCoin;
    [Header("第二名奖励")]
    public Text _SecondCoin;
    [Header("第三名奖励")]
    public Text _ThirdCoin;


    [Header("金币收集位置")]
    public Transform startCoinPos;
    [Header("邀请再战等待AI接受计时")]
    public int waitAItime=30;
    [HideInInspector]
    public AIPlayer AI1;
    [HideInInspector]
    public AIPlayer AI2;
    [Header("结算奖惩UI")]
    public GameObject ResultUI;
    [Header("结算成功按钮组")]
    public GameObject ButtonSuccess;
    [Header("结算失败按钮组")]
    public GameObject ButtonFailed;
    [Header("失败结算按钮组中的两个按钮在播放金币减少的动画时禁用，播完动画再开启")]
    public List<Button> failedButtons;
    [Header("玩家名次显示")]
    public Image MyRankImage;
    [Header("排名贴图数组")]
    public List<Sprite> rankSprites;
    [Header("结算金币奖惩显示")]
    public Text CoinNumT;
    [Header("结算分数奖惩显示")]
    public Text ScoreNumT;
    [Header("玩家名次")]
    public int MyRankNum = 0;
    [Header("邀请再战按钮")]
    public Button AgainBtn;
    [Header("邀请再战按钮文字显示")]
    public Text againBtnText;
    [Header("玩家是否接受AI邀请的按钮")]
    public Button acceptBtn;
    [Header("玩家是否接受AI邀请计时")]
    public Text acceptBtnText;
    [Header("压暗的颜色")]
    public Color _color;
    /// <summary>
    /// Stop flag for the wait and load loops; WaitAI sets it once the second AI has answered, which
    /// ends the player-side countdown early.
    /// </summary>
    bool isWait;
    [Header("玩家是否发出邀请")]
    public bool isMyInvitation=false;
    [Header("AI是否发出邀请")]
    public bool isAIInvitation = false;

    [Header("变换场景灯")]
    public Transform LightingTransf;
    [Header("领奖台名次信息显示")]
    public Text First_ID;
    public Text Second_ID, Third_ID;
    /// <summary>
    /// The mainTexture of each material is replaced with the ball texture of whoever holds that
    /// place, so the podium balls show the right skins.
    /// </summary>
    public Material First, Second, Third;
    [Header("三个名次的回复显示、显示内容、ID、头像、时速、段位框等属性")]
    public GameObject FirstReply;
    public Text FirstReplyText,FirstID;
    public Image FirstTouxiangID;
    public Text FirstSpeed;
    public Image FirstTouxiangKuang;
    public GameObject SecondReply;
    public Text SecondReplyText, SecondID;
    public Image SecondTouxiangID;
    public Text SecondSpeed;
    public Image SecondTouxiangKuang;
    public GameObject ThirdReply;
    public Text ThirdReplyText, ThirdID;
    public Image ThirdTouxiangID;
    public Text ThirdSpeed;
    public Image ThirdTouxiangKuang;
    [Header("玩家自己排名信息背景加亮")]
    public Image FirstImage;
    public Image SecondImage;
    public Image ThirdImage;
    [Header("信息背景贴图")]
    public Sprite AIsprite;
    public Sprite Mysprite;
    void Awake()
    {
        // Runs before OnEnable in the same activation, so _instance is already set when the result
        // screen first shows.
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Delays the two settling buttons by two seconds; OnEnable hides them and then starts this
    /// coroutine.
    /// </summary>
    IEnumerator Load2()
    {
        yield return new WaitForSeconds(2f);
        PayFailedBtn.gameObject.SetActive(true);
        GetSuccessBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs each time the result dialog is shown. It resets every piece of per-match state first,
    /// because the object is reused across races and stale invitation flags or countdown values
    /// would otherwise leak into the next result.
    /// </summary>
    private void OnEnable()
    {
        // Shows at most one interstitial ad once playTime reaches 100. isAD is set before the ad
        // call, so later enables skip the ad for as long as the flag stays true.
        if (UIControl._instance.playTime >= 100 && !UIControl._instance.isAD)
        {
            UIControl._instance.isAD = true;
            SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "1", () =>
            {
            });
        }

        PayFailedBtn.gameObject.SetActive(false);
        GetSuccessBtn.gameObject.SetActive(false);
        StartCoroutine(Load2());
        // Labels for each place's coin change, all scaled by getSpeed / 2. With getSpeed 4: first
        // +600, second -200, third -400 (300, 100 and 200 times 4 / 2).
        _FirstCoin.text = "+" + UserData._instance.SetNumGUI(300d * AppData.Instance.getSpeed / 2d);
        _SecondCoin.text = "-" + UserData._instance.SetNumGUI(100d * AppData.Instance.getSpeed / 2d);
        _ThirdCoin.text = "-" + UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d);

        // Every podium ball is hidden first; the ranking branch below then turns on exactly one
        // ball per place.
        for (int i = 0; i < FirstBall.Count; i++)
        {
            FirstBall[i].SetActive(false);
        }
        for (int i = 0; i < SecondBall.Count; i++)
        {
            SecondBall[i].SetActive(false);
        }
        for (int i = 0; i < ThirdBall.Count; i++)
        {
            ThirdBall[i].SetActive(false);
        }
        ScoreNumT.gameObject.SetActive(false);
        ResultUI.SetActive(false);
        ButtonFailed.SetActive(false);
        ButtonSuccess.SetActive(false);
        // Back to the neutral state: no rank, accept button hidden and re-enabled with white text,
        // countdown at 30, rematch label reset, both invitation flags cleared.
        MyRankNum = 0;
        acceptBtnText.color = new Color(1, 1, 1, 1);
        acceptBtn.enabled = true;
        acceptBtn.gameObject.SetActive(false);
        isWait = false;
        againBtnText.text = "邀请再战";
        waitAItime = 30;
        FirstReply.SetActive(false);
        SecondReply.SetActive(false);
        ThirdReply.SetActive(false);
        // Requires UIControl.AIPlayers to hold at least two entries; everything below reads their
        // speeds, balls, names and reply fields.
        AI1 = UIControl._instance.AIPlayers[0];
        AI2 =UIControl._instance.AIPlayers[1];
        isMyInvitation = false;
        isAIInvitation = false;
        AgainBtn.enabled = true;
        // Turns the scene light to the result-screen angle; OnDisable turns it back to (90, 0, 0).
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50f,-30f, 0));
        AudioManager._instance.PlayBGAudio("BG_result");
        // Clears the in-race flag before ranking so the result screen is not treated as part of a
        // running game.
        UIControl._instance.isGame = false;
        // Six branches cover the six orderings of the three speeds; the last is a bare else for
        // AI2 ahead of AI1 ahead of the player. All tests use >= and the player-first tests come
        // first, so ties go to the player: player 5, AI1 5, AI2 3 takes this branch and ranks the
        // player first.
        if (Player._instance.MySpeed >= AI1.AISpeed && AI1.AISpeed >= AI2.AISpeed)
        {
            //球球休闲对战胜利展示次数
            SDKTool._instan.UMStatistics(170, "球球休闲对战胜利展示次数");
            // A win: rank 1, first-place sprite and the +300 * getSpeed / 2 coin label; a few
            // lines below, the success button group is shown because of this value.
            MyRankNum = 1;
            MyRankImage.sprite = rankSprites[0];
            CoinNumT.text = "+" + UserData._instance.SetNumGUI(300d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = Mysprite;
            // The first-place material takes the texture of the player's own ball.
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                // The player's ball index is curTank minus one, while AI balls are matched
                // directly by AIreallyBallID. With curTank 3, FirstBall[2] is the one shown.
                if (i == (AppData.Instance.curTank - 1))
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            // Replace turns each 't' in the joined string into a newline, which puts the stored
            // PlayerID on the line below the self tag.
            First_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            FirstID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            // Avatar and frame come from UserData sprite tables, indexed by the player's
            // TouxiangID and current LevelIndex.
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            // Points the player's reply bubble at the first-place panel. WaitAI writes "再战"
            // through these references, so it appears above the slot the player actually took.
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                // The AI's ball is matched on AIreallyBallID with no offset, unlike the player's
                // curTank - 1.
                if (i == AI1.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            // AI display names come from _rankingNameInfoList indexed by AIPlayerID; the podium
            // label and the info panel get the same name.
            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            // The AI's avatar frame is indexed by its _dIndex, just as the player's frame uses
            // LevelIndex.
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            // AI1's reply bubble now belongs to the second-place panel; InvitaPlayer and WaitAI
            // show accept or refuse text through AI_reply and AI_replyText.
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if (Player._instance.MySpeed >= AI2.AISpeed && AI2.AISpeed >= AI1.AISpeed)
        {
            SDKTool._instan.UMStatistics(170, "球球休闲对战胜利展示次数");
            MyRankNum = 1;
            MyRankImage.sprite = rankSprites[0];
            CoinNumT.text = "+" + UserData._instance.SetNumGUI(300d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = Mysprite;
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == (AppData.Instance.curTank - 1))
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            First_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            FirstID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            for(int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else if (AI1.AISpeed >= AI2.AISpeed && AI2.AISpeed >= Player._instance.MySpeed)
        {
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;
            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == (AppData.Instance.curTank - 1))
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            ThirdID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }
        else if (AI1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI2.AISpeed)
        {
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(100d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;
            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == (AppData.Instance.curTank - 1))
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            Second_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            SecondID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if (AI2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI1.AISpeed)
        {
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(100d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;
            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == (AppData.Instance.curTank - 1))
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            Second_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            SecondID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;
            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            for(int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else
        {
            SDKTool._instan.UMStatistics(172, "球球休闲对战失败展示次数");
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            CoinNumT.text = "-" + UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d);
            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            for (int i = 0; i < FirstBall.Count; i++)
            {
                if (i == AI2.AIreallyBallID)
                {
                    FirstBall[i].SetActive(true);
                }
                else
                {
                    FirstBall[i].SetActive(false);
                }
            }
            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;
            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            for (int i = 0; i < SecondBall.Count; i++)
            {
                if (i == AI1.AIreallyBallID)
                {
                    SecondBall[i].SetActive(true);
                }
                else
                {
                    SecondBall[i].SetActive(false);
                }
            }
            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;
            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            for (int i = 0; i < ThirdBall.Count; i++)
            {
                if (i == (AppData.Instance.curTank - 1))
                {
                    ThirdBall[i].SetActive(true);
                }
                else
                {
                    ThirdBall[i].SetActive(false);
                }
            }
            Third_ID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            ThirdID.text = ("(我自己)t" + GameData._instance.GetString("PlayerID", string.Empty)).Replace('t', '\n');
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }
        // Logs the race score through the error channel.
        Debug.LogError("我的得分：" + Player._instance.lastScore);
        // The score line is only shown when the race lost points; zero or gains leave it hidden as
        // OnEnable set it.
        if (Player._instance.lastScore<0)
        {
            ScoreNumT.text = "积分：" + Player._instance.lastScore.ToString();
            ScoreNumT.gameObject.SetActive(true);
        }
        // Rank 1 gets the success button group (double by ad or plain collect); ranks 2 and 3 get
        // the failed group (ad to skip the penalty or pay it).
        if (MyRankNum == 1)
        {
            ButtonSuccess.SetActive(true);
            ButtonFailed.SetActive(false);
        }
        else
        {
            ButtonSuccess.SetActive(false);
            ButtonFailed.SetActive(true);
        }
        // The result panel is turned on last, after every text, sprite and button group is set.
        ResultUI.SetActive(true);
    }
    /// <summary>
    /// Undoes the scene changes made on enable: rematch button usable again, light back to its
    /// gameplay angle, main background music.
    /// </summary>
    private void OnDisable()
    {
        AgainBtn.enabled = true;
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90f, 0, 0));
        AudioManager._instance.PlayBGAudio("Main");
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Waits half a second and then hides the result panel.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.5f);
        //金币动画播放完毕，隐藏奖惩界面
        ResultUI.SetActive(false);
    }

    /// <summary>
    /// Single click handler for every button in the dialog; it dispatches on the clicked Button's
    /// GameObject name, so renaming a button in the scene silently drops it into the default case.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        // The click sound plays before the switch, so it also plays for names that do nothing.
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            // Failed result, skip the penalty by watching a video. It commits the "...1" set of
            // stored level values instead of the plain set PayFailedBtn commits, and takes no
            // coins.
            case "WatchFailedBtn":
                SDKTool._instan.UMStatistics(173, "球球休闲对战失败广告避免惩罚次数");//球球休闲对战失败广告避免惩罚
                SDKTool._instan.UMStatistics(64, "竞技模式失败后广告取消惩罚");
                // With ads removed the same commit runs at once and returns, skipping the ShowAd
                // call below.
                if (UserData._instance.isRemoveAD)
                {
                    ResultUI.SetActive(false);
                    // Copies score, level index, star count and level name from the stored ...1
                    // fields into MyLevelInfo before anything is saved.
                    UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore1;
                    UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel1;
                    UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum1;
                    UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName1;
                    // Order matters: MyLevelInfo is filled first, then written through
                    // LevelConfig.SaveData and LocalData.ChangeLocalData, then uploaded, so all
                    // three see the same values.
                    ConfigList._instance.LevelConfig.SaveData();

                    LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex,
                UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);

                    Net._Instance.UploadScore();
                    // After settling, the AIs may offer a rematch after a random 3 to 6 seconds.
                    StartCoroutine(InvitaPlayer());
                    return;
                }
                // Everything in this callback waits for SDKTool to call it back; nothing is
                // committed and the panel stays open until then.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    // Bumps the ad-watch counters and refreshes the daily and achievement counts
                    // in MergeDlg before committing the result.
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    ResultUI.SetActive(false);
                    UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore1;
                    UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel1;
                    UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum1;
                    UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName1;
                    ConfigList._instance.LevelConfig.SaveData();

                    LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex,
                UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);

                    Net._Instance.UploadScore();
                    StartCoroutine(InvitaPlayer());
                });
                break;
            // Failed result, accept the penalty. It commits the plain set of stored level values
            // and uploads them, then removes coins according to rank.
            case "PayFailedBtn":
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                
             LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex,
                UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);

                Net._Instance.UploadScore();
                // Second place loses 100 * getSpeed / 2 coins and third place 200 * getSpeed / 2.
                // A rank of 1 matches neither branch, so the panel stays open and InvitaPlayer
                // does not start.
                if (MyRankNum == 2)
                {
                    // The balance is clamped at zero instead of going negative. With getSpeed 4
                    // the rank-2 penalty is 200, so a balance of 150 becomes 0 and a balance of
                    // 500 becomes 300.
                    if(UserData._instance.CoinNum< 100d * AppData.Instance.getSpeed / 2d)
                    {
                        UserData._instance.CoinNum = 0;
                        // AppData's coin count is kept equal to UserData's after every change in
                        // this class.
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;

                    }
                    else
                    {
                        UserData._instance.CoinNum -= 100d * AppData.Instance.getSpeed / 2d;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;

                    }
                    
                    // Hides UIControl's coin-loss animation object along with the result panel
                    // before the rematch roll starts.
                    UIControl._instance.reduceCoinAnima.gameObject.SetActive(false);
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                }
                else if (MyRankNum == 3)
                {
                    if (UserData._instance.CoinNum < 200d * AppData.Instance.getSpeed / 2d)
                    {
                        UserData._instance.CoinNum = 0;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;

                    }
                    else
                    {
                        UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                        AppData.Instance.CoinNum = UserData._instance.CoinNum;

                    }
                   
                    UIControl._instance.reduceCoinAnima.gameObject.SetActive(false);
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                }
                break;
            // Won and chose to double by video: commits the plain stored level values at once,
            // before the ad, then pays 600 * getSpeed / 2 coins, twice GetSuccessBtn's amount.
            case "WatchSuccessBtn":
                SDKTool._instan.UMStatistics(171, "球球休闲对战胜利广告翻倍次数");//球球休闲对战胜利广告翻倍
                SDKTool._instan.UMStatistics(63, "竞技模式获胜后广告翻倍");
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex,
                UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);
                Net._Instance.UploadScore();
                if (UserData._instance.isRemoveAD)
                {
                    // CollectCoin gets the start transform, UIControl.coinEnd, 10 and the coin
                    // amount.
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, 600d * AppData.Instance.getSpeed / 2d);
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                    return;
                }
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    AppData.Instance.getADTimes_5++;
                    MergeDlg._instance.RefreshDailyMaskNum();
                    MergeDlg._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes++;
                    UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, 600d * AppData.Instance.getSpeed / 2d);
                    ResultUI.SetActive(false);
                    StartCoroutine(InvitaPlayer());
                });
                break;
            // Won and took the normal reward: commits the plain stored level values, uploads, then
            // pays 300 * getSpeed / 2 through CollectCoin.
            case "GetSuccessBtn":
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();

                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex,
                UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);

                Net._Instance.UploadScore();
                UIControl._instance.CollectCoin(startCoinPos, UIControl._instance.coinEnd, 10, 300d * AppData.Instance.getSpeed / 2d);
                ResultUI.SetActive(false);
                StartCoroutine(InvitaPlayer());
                break;
            // Leaves to the main dialog. UIControl is reset, the AI racers hidden, and the road
            // rebuilt with start, checkpoint and end pieces before mainDlg is shown.
            case "ReturnBtn":
                UIControl._instance.Init();
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.clickTimes = 1;//模拟箭头指向

                UIControl._instance.ShowDlg(DlgId.mainDlg);
                break;
            // New match through the match dialog. Both AI rematch flags are cleared first, so this
            // path never reuses an earlier acceptance.
            case "RestartBtn":
                AI1.isAgain = false;
                AI2.isAgain = false;
                // Needs at least 200 * getSpeed / 2 coins (400 when getSpeed is 4). With fewer it
                // shows the coin tip and returns before anything changes.
                if (UserData._instance.CoinNum < 200d * AppData.Instance.getSpeed / 2d)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    return;
                }
                // The entry cost is taken only after the check passes, so the balance cannot go
                // below zero here.
                UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                RoadControl._instance.DesObjAll();
                UIControl._instance.ShowDlg(DlgId.matchDlg);
                break;
            // Player invites the AIs to a rematch. The coin check comes first; then the button is
            // disabled so repeated taps cannot start more countdowns.
            case "AgainBtn":
                if (UserData._instance.CoinNum < 200d * AppData.Instance.getSpeed / 2d)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    return;
                }
                AgainBtn.enabled = false;                
                // An AI invitation is already pending, so the player's own invitation is dropped
                // and the button stays disabled.
                if (isAIInvitation)
                {                    
                    return;
                }
                // Marks the invitation as the player's, so a pending InvitaPlayer delay ends
                // without inviting, and clears isWait so the countdown loop can run.
                isMyInvitation = true;
                isWait = false;
                againBtnText.text = (waitAItime + "秒t等待接受").Replace('t','\n');                
                // The countdown and the AI replies run side by side: wait updates the label each
                // second, and WaitAI ends it by setting isWait.
                StartCoroutine(wait());
                StartCoroutine(WaitAI());
                break;
            // CloseBtn and RefuseBtn take no action in this handler apart from the click sound.
            case "CloseBtn":
                break;
            // Player accepts an AI invitation. The coin check is repeated because the balance may
            // have changed since the invitation appeared.
            case "AcceptBtn":
                if (UserData._instance.CoinNum < 200d * AppData.Instance.getSpeed / 2d)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    return;
                }
                AgainBtn.enabled = false;
                // Both AIs agreed: charge the entry cost, switch to war mode, rebuild the road
                // with start, war-mode and end pieces, clear the acceptance flags and go straight
                // to the run dialog with the race started.
                if (AI1.isAgain && AI2.isAgain)
                {
                    UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateWarMode();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.clickTimes = 1;//模拟箭头指向                   
                    AI1.isAgain = false;
                    AI2.isAgain = false;
                    UIControl._instance.isStart = true;
                    UIControl._instance.isEnd = false;
                    UIControl._instance.ShowDlg(DlgId.runDlg);
                }
                else if (AI1.isAgain == true && AI2.isAgain == false)
                {
                    UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.clickTimes = 1;//模拟箭头指向
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                }
                else if (AI1.isAgain == false && AI2.isAgain == true)
                {
                    UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                    AppData.Instance.CoinNum = UserData._instance.CoinNum;
                    UIControl._instance.Init();
                    UIControl._instance.gameMode = GameMode.WarMode;
                    UIControl._instance.ShowAIPlayer();
                    RoadControl._instance.DesObjAll();
                    UIControl._instance.clickTimes = 1;//模拟箭头指向
                    UIControl._instance.ShowDlg(DlgId.matchDlg);

                }
                break;
            case "RefuseBtn":
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Player-side countdown on the rematch button label: it ticks once a second until isWait is
    /// set or waitAItime reaches 0.
    /// </summary>
    IEnumerator wait()
    {
        // The loop is only checked after each one-second wait. WaitAI sets isWait about five
        // seconds in, so from 30 the label stops near 25.
        while (!isWait&&waitAItime>0)
        {
            yield return new WaitForSeconds(1);
            waitAItime--;
            againBtnText.text = (waitAItime + "秒t等待接受").Replace('t', '\n');
        }
        // Runs however the loop ended: the counter goes back to 30 and the label reads "对方拒绝",
        // whether the AIs accepted or not.
        waitAItime = 30;
        againBtnText.text ="对方拒绝" ;
    }
    /// <summary>
    /// Simulates the two AIs answering the player's invitation: the player's bubble shows "再战",
    /// then after 3 seconds AI1 decides and after 2 more seconds AI2 decides, each on a coin flip.
    /// </summary>
    IEnumerator WaitAI()
    {
        // Uses the reply bubble OnEnable assigned to the player's podium slot.
        Player._instance.My_reply.SetActive(true);
        Player._instance.My_replyText.text = "再战";
        yield return new WaitForSeconds(3f);
        // Random.Range with int bounds excludes the upper bound, so this is 0 or 1 with equal
        // odds. Both AIs accept with chance 1/4, exactly one with 1/2, neither with 1/4.
        int num = UnityEngine.Random.Range(0, 2);
        if (num == 0)
        {
            AI1.isAgain = true;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "再战";
            yield return new WaitForSeconds(2f);
            num = UnityEngine.Random.Range(0, 2);
            if (num == 0)
            {
                // Setting isWait first stops the wait countdown before the one-second pause that
                // follows.
                isWait = true;
                Debug.LogError("都再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                yield return new WaitForSeconds(1f);
                // Both accepted: after one more second the entry cost is taken with no new balance
                // check and the race starts in war mode, the same steps as AcceptBtn when both
                // agree.
                UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateWarMode();
                RoadControl._instance.CreateEnd();
                UIControl._instance.clickTimes = 1;//模拟箭头指向
                AI1.isAgain = false;
                AI2.isAgain = false;
                UIControl._instance.isStart = true;
                UIControl._instance.isEnd = false;
                UIControl._instance.ShowDlg(DlgId.runDlg);
            }
            else
            {
                // AI1 accepted and AI2 refused: AI2 shows "已拒绝", and after one second the player
                // is charged and sent to matchDlg in war mode.
                isWait = true;
                Debug.LogError("1再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
                yield return new WaitForSeconds(1f);

                // Charged the same 200 * getSpeed / 2 as a full rematch, though the road is not
                // rebuilt before matchDlg.
                UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.clickTimes = 1;//模拟箭头指向
                UIControl._instance.ShowDlg(DlgId.matchDlg);

            }
        }
        else
        {
            // AI1 refused; its bubble shows "已拒绝", and AI2 decides two seconds later.
            AI1.isAgain = false;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "已拒绝";
            yield return new WaitForSeconds(2f);
            num = UnityEngine.Random.Range(0, 2);
            if (num == 0)
            {
                // Only AI2 accepted: same outcome as the AI1-only case, a charge and then
                // matchDlg.
                isWait = true;
                Debug.LogError("2再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                yield return new WaitForSeconds(1f);
                UserData._instance.CoinNum -= 200d * AppData.Instance.getSpeed / 2d;
                AppData.Instance.CoinNum = UserData._instance.CoinNum;
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.WarMode;
                UIControl._instance.ShowAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.clickTimes = 1;//模拟箭头指向
                UIControl._instance.ShowDlg(DlgId.matchDlg);

            }
            else
            {
                // Neither accepted: the countdown is stopped and both refusals are shown. No coins
                // are taken, and AgainBtn stays disabled until the dialog is shown again.
                isWait = true;
                Debug.LogError("都不再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
            }
        }
    }
    /// <summary>
    /// Countdown on the accept button while an AI invitation is open. It shares waitAItime and
    /// isWait with wait.
    /// </summary>
    IEnumerator load()
    {

        // Same one-second tick as wait. AcceptBtn leaves this dialog, so when the player does not
        // answer the loop runs all 30 seconds.
        while (!isWait && waitAItime > 0)
        {
            yield return new WaitForSeconds(1);
            waitAItime--;
            acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
        }
        // When the time runs out, the accept button gets a fixed label, its clicks are disabled
        // and its text is tinted with _color.
        waitAItime = 30;
        acceptBtnText.text = "接受挑战";
        acceptBtn.enabled = false;
        acceptBtnText.color = _color;
    }
    /// <summary>
    /// AI-initiated rematch offer, started after the player settles the result. It waits a random
    /// delay, then each AI flips a coin to invite; if any AI invites, the accept button and its
    /// countdown appear.
    /// </summary>
    IEnumerator InvitaPlayer()
    {

        // The int bounds exclude the top value, so the delay is a whole number of seconds from 3
        // to 6.
        int n = UnityEngine.Random.Range(3, 7);
        yield return new WaitForSeconds(n);
        // If the player pressed AgainBtn during the delay, this coroutine ends without any AI
        // invitation.
        if (isMyInvitation)
        {
            Debug.LogError("玩家发送邀请...------>AI不再发送...");
        }
        else
        {
            // The rematch button is locked while the AIs decide; only the branch where both
            // decline unlocks it again.
            AgainBtn.enabled = false;
            int num = UnityEngine.Random.Range(0, 2);
            if (num == 0)
            {
                // AI1 invites at once and its bubble shows "再战"; isAIInvitation makes AgainBtn
                // return early from now on.
                isAIInvitation = true;
                AI1.isAgain = true;
                AI1.AI_reply.SetActive(true);
                AI1.AI_replyText.text = "再战";
                int m = UnityEngine.Random.Range(0, 2);
                if (m == 0)
                {
                    Debug.LogError("两个都再来。。。");
                    
                    AI2.isAgain = true;                   
                    isAIInvitation = true;
                    // load starts right away and reads isWait and waitAItime at its first loop
                    // check, before the lines below reset them to false and 30.
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    // AI2's answer is shown one second after the accept button appears, but its
                    // isAgain flag is already set, so an early AcceptBtn tap sees both AIs
                    // agreeing.
                    yield return new WaitForSeconds(1f);
                    Debug.LogError("11111");
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";
                }
                else
                {
                    // AI1 invited but AI2 will not: the accept button still appears, and AcceptBtn
                    // will send the player to matchDlg.
                    Debug.LogError("1再来。。。");
                    AI2.isAgain = false;
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1f);
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "已拒绝";
                }
            }
            else
            {
                // AI1 declines; whether an invitation appears now depends only on AI2's coin flip.
                AI1.isAgain = false;
                int m = UnityEngine.Random.Range(0, 2);
                if (m == 0)
                {
                    // Only AI2 invites: its bubble shows right away, and AI1's refusal is shown
                    // one second after the accept button.
                    Debug.LogError("2再来。。。");
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";
                    AI2.isAgain = true;
                    isAIInvitation = true;
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1f);
                    AI1.AI_reply.SetActive(true);
                    AI1.AI_replyText.text = "已拒绝";
                }
                else
                {
                    // Neither AI invites. Both bubbles are hidden rather than shown, the AI
                    // invitation flag is cleared and AgainBtn is enabled so the player can still
                    // invite.
                    Debug.LogError("两个都不再来。。。");
                    AI2.AI_reply.SetActive(false);
                    AI2.AI_replyText.text = "已拒绝";
                    AI1.AI_reply.SetActive(false);
                    AI1.AI_replyText.text = "已拒绝";
                    AI2.isAgain = false;
                    isAIInvitation = false;                    
                    AgainBtn.enabled = true;
                }
            }
        }
        
    }
}
