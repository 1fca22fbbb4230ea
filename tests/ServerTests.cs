/*
 * Checks the features that use the game's server: the nickname, feedback, the endless and war
 * rankings, the redeem code, the list of other games on the main dialog, and play while the server
 * is stopped. Requests from Net._Instance reach game.Server, whose stored proposals the tests
 * read. Tests can also load ranking records by sending requests themselves. SetTip's reply handler
 * is also called directly with hand-written JSON. A stopped server must leave the dialogs usable
 * and raise no engine errors.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The server's jobs: nickname, feedback, rankings, redeem code, cross-promotion, a stopped server.</summary>
    public class ServerTests
    {
        /// <summary>
        /// Returns the text of the Text component at a scene path.
        /// </summary>
        static string Text(string path) => Game.Get<Text>(path).text;

        [Fact]
        public void ANicknameChangedInSettingsShowsInTheRankings()
        {
            using var game = new Game();
            Engine.Errors.Clear();
            game.Do("wait 1", "press Canvas_UI/Info/SetDlgToggle", "type Canvas_UI/SetDlg/InputField Lucky", "press Canvas_UI/SetDlg/UploadNameBtn", "wait 1");
            // The name is typed into the settings input and uploaded, and the success message
            // shows the server took it.
            Assert.Equal("修改成功！", Text("Canvas_UI/SetDlg/Tip/tipMsg"));

            Net._Instance.UploadTime(1234); // an endless run's new record, as ResultDlg2 sends it
            game.Do("wait 1", "press Canvas_UI/SetDlg/ReturnBtn", "press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/RankBtn", "wait 1");

            // The new name shows both in the player's own row and in the list, so the record is
            // stored under the changed name.
            Assert.Equal("Lucky", Text("Canvas_UI/RankingsDlg/pointRankObj/myPointName"));
            var row = GameObject.Find("Canvas_UI/RankingsDlg/pointRankView/pointRankParent").GetComponentInChildren<PointRankInfo>();
            Assert.Equal("Lucky", row.rankName.text);
            Assert.Equal("1234M", row.rankScore.text);
            // No other records exist on the server, so this run ranks first.
            Assert.Equal("1", row.rankT.text);
            Assert.Empty(Engine.Errors);
        }

        // also the JSON round trip: RankingsDlg reads the server's reply through LitJson
        [Fact]
        public void AFinishedRaceShowsInTheWarRanking()
        {
            using var game = WarTests.InTheLobby();
            game.Do("wait 1"); // the start's login (avatar 0) reaches the server first
            GameData._instance.SetInt("TouxiangID", 5);
            // The avatar changes to 5 after the login, so the ranking's avatar comes from this
            // later upload.
            Net._Instance.UploadTouxiang();
            WarTests.SetCoins(5000);
            WarTests.Race(game, toWin: true);
            // After the race, the steps close the level-up tip, go through the result screens,
            // take the reward and return to the main dialog before opening the war ranking.
            game.Do("wait 3", "press Canvas_UI/LevelUpTip/CloseBtn", "press Canvas_UI/RunDlg/resultUI/ToResultBtn", "wait 2.5",
                $"press {WarTests.Result}ResultUI/ButtonSuccess/GetSuccessBtn", "wait 1", $"press {WarTests.Result}ReturnBtn",
                "press Canvas_UI/MainDlg/RankBtn", "wait 1", "press Canvas_UI/RankingsDlg/warRankBtn");

            var me = UserData._instance.MyLevelInfo;
            var mine = RankingsDlg._instance._WarRankList.Single();
            // The ranking's only entry matches the player: the saved name, avatar 5, the score as
            // a float, the level, the stars and first place. They are compared as one tuple, so a
            // mismatch shows every field.
            Assert.Equal((GameData._instance.GetString("PlayerID", ""), 5, (float)me.Score, me.LevelIndex, me.StartNum, 1),
                (mine.nickName, mine.avatarID, mine.score, mine.level, mine.starsNum, mine.rankIndex));
            // A score above 0 keeps the comparison from passing on empty values.
            Assert.True(me.Score > 0);
            var row = GameObject.Find("Canvas_UI/RankingsDlg/warRankView/warRankParent").GetComponentInChildren<WarRankInfo>();
            Assert.Equal(me.StartNum.ToString(), row.starsNum.text);
            // The row's avatar is the sprite picked by the uploaded index.
            Assert.Same(UserData._instance._touxiangSprites[5], row.rankTouxiang.sprite);
            Assert.Equal("1", Text("Canvas_UI/RankingsDlg/warRankObj/myWarRankT"));
            Assert.Empty(Engine.Errors);
        }

        // SetTip (the name offered after a few games) takes the server's answer as it is sent
        [Fact]
        public void ANicknameTheServerRefusesIsNotKeptAndASuccessWithNoErrorIsKept()
        {
            using var game = new Game();
            string name = GameData._instance.GetString("PlayerID", "");
            // With the server stopped, the upload below gets no reply, so the test feeds replies
            // to UpLoadNameReciver itself.
            game.Server.Stop(); // the answers are handed to SetTip below
            UIControl._instance.ShowTips(TipsId.SetTip);
            game.Do("type Canvas_UI/SetTip/InputField Lucky", "press Canvas_UI/SetTip/UploadNameBtn", "wait 1");
            var tip = Game.Get<SetTip>("Canvas_UI/SetTip");
            // A reply with result 0 carries its error text, which is shown as the tip.
            tip.UpLoadNameReciver("{\"msgs\":{\"result\":0,\"error\":\"昵称已存在\"}}");
            Assert.Equal("昵称已存在", Text("Canvas_UI/SetTip/Tip/tipMsg"));
            // The refused name is not saved, and PlayerID keeps the earlier name.
            Assert.Equal(name, GameData._instance.GetString("PlayerID", ""));
            tip.UpLoadNameReciver("{\"msgs\":{\"result\":1}}");
            Assert.Equal("修改成功！", Text("Canvas_UI/SetTip/Tip/tipMsg"));
            // A reply with result 1 and no error saves the typed name as PlayerID.
            Assert.Equal("Lucky", GameData._instance.GetString("PlayerID", ""));
        }

        // other players' records: two on board 1 (the one the dialog opens on), one on level 2, three on level 3, none on 4
        [Fact]
        public void EachLevelsRankingShowsItsOwnEntries()
        {
            using var game = new Game();
            // Each tuple becomes one ranking upload. For ("a", 1, 50) the body is
            // {"data":{"rpc":102,"deviceID":"a","type":1,"score":50}}, because the doubled braces
            // of the interpolated string give single ones. The reply is discarded.
            foreach (var (device, board, score) in new[] { ("a", 1, 50), ("b", 1, 40), ("c", 2, 30), ("d", 3, 20), ("e", 3, 10), ("f", 3, 5) })
                Net._Instance.StartCoroutine(Net._Instance.Send($"{{\"data\":{{\"rpc\":102,\"deviceID\":\"{device}\",\"type\":{board},\"score\":{score}}}}}", s => { }));
            // Errors from the uploads are cleared, so only the dialog's own errors are checked.
            Engine.Errors.Clear();
            game.Do("wait 1", "press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/RankBtn", "wait 1");
            // Lists the score labels of the endless ranking's rows in the order shown.
            string[] Rows() => GameObject.Find("Canvas_UI/RankingsDlg/pointRankView/pointRankParent").GetComponentsInChildren<PointRankInfo>().Select(r => r.rankScore.text).ToArray();
            // Board 1 lists its two records, highest first.
            Assert.Equal(new[] { "50M", "40M" }, Rows());
            // Two presses are needed before board 2's single record shows; each later press moves
            // one board on.
            game.Do("press Canvas_UI/RankingsDlg/NextLvBtn", "wait 1", "press Canvas_UI/RankingsDlg/NextLvBtn", "wait 1");
            Assert.Equal(new[] { "30M" }, Rows());
            game.Do("press Canvas_UI/RankingsDlg/NextLvBtn", "wait 1");
            // Board 3's three records show in descending order.
            Assert.Equal(new[] { "20M", "10M", "5M" }, Rows());
            game.Do("press Canvas_UI/RankingsDlg/NextLvBtn", "wait 1");
            // A board with no records shows no rows at all.
            Assert.Empty(Rows());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnEmptyOrTooLongNicknameOrFeedbackIsRefusedWithItsMessage()
        {
            using var game = new Game();
            string name = GameData._instance.GetString("PlayerID", "");
            string tip = "Canvas_UI/SetDlg/Tip/tipMsg";
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/UploadNameBtn");
            // An empty nickname is refused with its own message.
            Assert.Equal("昵称不能为空!", Text(tip));
            game.Do("type Canvas_UI/SetDlg/InputField ABCDEFGHIJ", "press Canvas_UI/SetDlg/UploadNameBtn", "wait 1");
            // A ten-letter name is refused as too long.
            Assert.Equal("昵称过长!", Text(tip));
            game.Do("press Canvas_UI/SetDlg/UploadProposalBtn");
            Assert.Equal("输入不能为空!", Text(tip));
            // A 100-character message is refused as too long.
            game.Do("type Canvas_UI/SetDlg/proposalInput " + new string('x', 100), "press Canvas_UI/SetDlg/UploadProposalBtn", "wait 1");
            Assert.Equal("字数过多!", Text(tip));

            // None of the refused names changed PlayerID.
            Assert.Equal(name, GameData._instance.GetString("PlayerID", ""));
            // The server received no feedback from the refused attempts.
            Assert.Empty(game.Server.Proposals);
        }

        [Fact]
        public void FeedbackIsTakenAtMostOnceInThreeHours()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "type Canvas_UI/SetDlg/proposalInput more balls", "press Canvas_UI/SetDlg/UploadProposalBtn", "wait 1");
            Assert.Equal("反馈成功！", Text("Canvas_UI/SetDlg/Tip/tipMsg"));
            // A second send right after the first is refused with the message asking not to send
            // so often.
            game.Do("press Canvas_UI/SetDlg/UploadProposalBtn", "wait 1");
            Assert.Equal("请不要频繁发送！", Text("Canvas_UI/SetDlg/Tip/tipMsg"));
            // The server holds exactly one proposal, stored as the player's name, a colon and the
            // text.
            Assert.Equal(GameData._instance.GetString("PlayerID", "") + ": more balls", Assert.Single(game.Server.Proposals));
        }

        [Fact]
        public void ARedeemCodeIsRefused()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/NoticeBtn", "press Canvas_UI/NoticeTip/OKBtn");
            // Pressing OK with an empty field shows the prompt for a code.
            Assert.Equal("请输入兑换码!", Text("Canvas_UI/NoticeTip/tip/text2"));
            game.Do("type Canvas_UI/NoticeTip/inputField GIFT2024", "press Canvas_UI/NoticeTip/OKBtn", "wait 1");
            // A typed code is sent, and the server's refusal shows as the invalid-code message.
            Assert.Equal("兑换码无效!", Text("Canvas_UI/NoticeTip/tip/text2"));
        }

        [Fact]
        public void TheMainDialogShowsTheServersGamesInTurnAndATileOpensItsPage()
        {
            using var game = new Game();
            game.Do("wait 1", "press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/RecommendInfo/mParent/item(Clone)");
            Assert.True(Game.Shown("Canvas_UI/MainDlg/RecommendInfo/obj"));
            // The tile's page is opened on the device, as the log records.
            Assert.Contains("device: opens https://games.example/jump-ball", game.Log.ToString());
            game.Do("wait 4.1");
            // After 4.1 s exactly one tile is active, and it is the second game, so the tiles take
            // turns.
            var shown = Game.Get<RecommendInfo>("Canvas_UI/MainDlg/RecommendInfo").recItemList.Single(t => t.gameObject.activeSelf);
            Assert.Equal("https://games.example/word-ball", shown.gameURL);
        }

        [Fact]
        public void WithTheServerStoppedTheRankingsOpenAndTheGameGoesOn()
        {
            using var game = new Game();
            // The server stops before anything opens, so every request in the test fails to
            // connect.
            game.Server.Stop();
            Engine.Errors.Clear();
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/RankBtn", "wait 1");
            Assert.True(Game.Shown("Canvas_UI/RankingsDlg"));
            // The failed connection is logged rather than raised as an engine error.
            Assert.Contains("Net: Cannot connect", game.Log.ToString());
            game.Do("press Canvas_UI/RankingsDlg/ReturnBtn");
            // The return button still leads back to the main dialog.
            Assert.True(Game.Shown("Canvas_UI/MainDlg"));
            Assert.Empty(Engine.Errors);
        }
    }
}
