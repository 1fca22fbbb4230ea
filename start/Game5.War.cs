// The race's part of scene Game5: the lobby, the matchmaking, the race HUD and the result with the texts and buttons
// inside the panels that show them, the ball skins each screen switches between, and the two AI rigs
// (AIPlayer → _slideControlObj at lane x=-4 or x=4 → ball with its PlayerTrigger → _rotateControlBall with the skins).
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
    public static partial class Game5
    {
        /// <summary>The ball skins, one per row of RoleConfig.</summary>
        const int Skins = 47;

        static partial void War()
        {
            const string ready = "Canvas_UI/ReadyDlg/";
            Scene.At(ready + "nextInfo/nextLevelImage");
            Scene.At(ready + "nextInfo/nextLevel");

            const string match = "Canvas_UI/MatchDlg/";
            foreach (var part in new[] { "Name", "Touxiang", "Kuang" })
            {
                Scene.At(match + "AIInfo1/AI1" + part);
                Scene.At(match + "AIInfo2/AI2" + part);
            }
            Scene.At(match + "MatchTimeShow/NumImage");
            var matchDlg = Single("MatchDlg");
            Set(matchDlg, "_players", SkinList(match + "PlayerBall"));
            Set(matchDlg, "_players1", SkinList(match + "AI1Ball"));
            Set(matchDlg, "_players2", SkinList(match + "AI2Ball"));

            const string run = "Canvas_UI/RunDlg/";
            foreach (var c in new[] { "myRankImage", "myLevelImage", "myLevelText", "myScoreSlider", "myScoreText", "myRewardText", "isFnishText", "ToResultBtn" })
                Scene.At(run + "resultUI/" + c);
            foreach (var c in new[] { "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn", "ShockBtnOff", "ShockBtnOn", "GoOnBtn", "ReturnBtn" })
                Scene.At(run + "PauseUI/" + c);
            // the held prop's icon uses it, the egg button lays one behind the ball
            if (Single("Player") is Player player && player.player != null)
            {
                Scene.Method(player.player, "UseProp", run + "PropObj");
                Scene.Method(player.player, "LayEggs", run + "EggBtn");
            }
            foreach (var c in new[] { "teachUI/CloseBtn", "EggBtn/EggsNum", "EggBtn/maskImage", "useTime/rankImage", "useTime/useTimes", "Myword/myText", "AI1word/AI1_touxiang", "AI1word/AI1text",
                                      "AI2word/AI2_touxiang", "AI2word/AI2text", "PropObj/propImage", "AI1/AI1name", "AI1/toAI1distance", "AI2/AI2name", "AI2/toAI2distance" })
                Scene.At(run + c);

            const string result = "Canvas_UI/MatchResultDlg/";
            foreach (var c in new[] { "MyRankImage", "CoinNumT", "ScoreNumT", "_FirstCoin", "_SecondCoin", "_ThirdCoin",
                                      "ButtonSuccess/GetSuccessBtn", "ButtonSuccess/WatchSuccessBtn", "ButtonFailed/PayFailedBtn", "ButtonFailed/WatchFailedBtn" })
                Scene.At(result + "ResultUI/" + c);
            foreach (var rank in new[] { "First", "Second", "Third" })
            {
                foreach (var c in new[] { "ID", "TouxiangID", "Speed", "TouxiangKuang", "Reply/" + rank + "ReplyText" })
                    Scene.At(result + rank + "Image/" + rank + c);
                Set(Single("MatchResultDlg"), rank + "Ball", SkinList(result + rank + "Ball"));
            }
            Scene.At(result + "AgainBtn/againBtnText");
            Scene.At(result + "AcceptBtn/acceptBtnText");

            for (int n = 1; n <= 2; n++)
            {
                var root = Scene.At("AIPlayer" + n, false);
                var ai = root.GetComponent<AIPlayer>();
                var slide = Scene.At(root.name + "/_slideControlObj");
                slide.transform.localPosition = new Vector3(n == 1 ? -4f : 4f, 0f, 0f);
                var ball = Scene.At(root.name + "/_slideControlObj/ball");
                var trigger = ball.AddComponent<PlayerTrigger>();
                trigger._slideControlObj = slide.transform;
                trigger._rotateControlBall = Scene.At(root.name + "/_slideControlObj/ball/_rotateControlBall").transform;
                // MatchDlg colours the blast while the rig is hidden: the particles sit on ballBoom itself
                trigger.ballBoom = Scene.At(root.name + "/_slideControlObj/ball/ballBoom");
                trigger.ballBoom.AddComponent<ParticleSystem>();
                ai.AIplayer = trigger;
                ai._players = SkinList(root.name + "/_slideControlObj/ball/_rotateControlBall");
                // the AI's ball material is the one MatchDlg dresses
                var material = new Material((Shader)null) { name = "AI" + n + "ball" };
                ai.ballMaterial = material;
                Set(matchDlg, "AI" + n + "ball", material);
            }
        }

        /// <summary>One object per ball skin under that parent.</summary>
        static List<GameObject> SkinList(string parent)
        {
            var skins = new List<GameObject>();
            for (int i = 0; i < Skins; i++) skins.Add(Scene.At(parent + "/skin" + i));
            return skins;
        }
    }
}
