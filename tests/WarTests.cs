/*
 * Drives the ranked race against two AIs end to end through the Game harness. InTheLobby unlocks
 * the mode, sets the player's tier and opens the ready screen. Race then pays the ticket and plays
 * until the race stops, and each test checks coins, score, tier and screens. Coins are set in both
 * AppData and UserData through SetCoins, and every money check is written in terms of Fee, which
 * scales with AppData's getSpeed. WaitFor and Race bound their loops, so a race that never starts
 * or never ends cannot hang a test.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The race against two AI players: the lobby's ticket, the matchmaking, the race and its result.
    public class WarTests
    {
        /// <summary>
        /// This is the path prefix of the match result dialog, joined with child names such as
        /// ResultUI/ButtonSuccess/GetSuccessBtn.
        /// </summary>
        internal const string Result = "Canvas_UI/MatchResultDlg/";

        /// <summary>
        /// The ticket price is 200 scaled by half of getSpeed. With getSpeed 2 this gives 200 * 2 /
        /// 2 = 200 coins. The win and promotion payouts below use the same scaling with 300 and
        /// 500.
        /// </summary>
        static double Fee => 200d * AppData.Instance.getSpeed / 2d;


        /// <summary>
        /// Both stores get the same value, because some checks read AppData.Instance.CoinNum and
        /// others read UserData._instance.CoinNum.
        /// </summary>
        internal static void SetCoins(double coins) => AppData.Instance.CoinNum = UserData._instance.CoinNum = coins;

        /// <summary>A game with the race unlocked and the player at that tier, in the lobby.</summary>
        internal static Game InTheLobby(int level = 0, int stars = 0, int score = 0)
        {
            var game = new Game();
            // Setting Jiesuo3 to 1 unlocks the race, so WarBtn opens the ready screen.
            GameData._instance.SetInt("Jiesuo3", 1);
            var tier = UserData._instance.MyLevelInfo;
            tier.LevelIndex = level;
            // The tier name is taken from the list entry one past the level index, so level 0
            // reads entry 1.
            tier.Name = UserData._instance._LevelInfoList[level + 1].Name;
            tier.StartNum = stars;
            tier.Score = score;
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/WarBtn");
            // Errors logged while reaching the lobby are dropped, so the tests'
            // Assert.Empty(Engine.Errors) covers only what happens from here on.
            Engine.Errors.Clear();
            return game;
        }

        static void WaitFor(Game game, Func<bool> done)
        {
            // The loop waits at most 60 half-second steps, 30 seconds of game time. The assertion
            // after it turns a condition that never holds into a failure instead of a silent
            // return.
            for (int i = 0; i < 60 && !done(); i++) game.Do("wait 0.5");
            Assert.True(done());
        }

        /// <summary>Pays the ticket and races until the race stops: the winner keeps to the free left lane with a finger
        /// held down, the idle ball runs into the middle lane's blocks. Tells whether the player's taunt showed and
        /// whether the race clock ever went back.</summary>
        internal static (bool taunted, bool clockWentBack) Race(Game game, bool toWin)
        {
            // The start button both charges Fee and begins matchmaking. The race only counts as
            // started once isGame turns true.
            game.Do("press Canvas_UI/ReadyDlg/startRankBtn");
            WaitFor(game, () => UIControl._instance.isGame);
            // One swipe at the start moves the ball into the free left lane, where it stays for
            // the rest of the race.
            if (toWin) game.Do("swipe left");
            bool taunted = false, clockWentBack = false;
            // The loop is capped at 100 steps, about 200 seconds at two seconds each. It ends as
            // soon as isGame falls.
            for (int i = 0; i < 100 && UIControl._instance.isGame; i++)
            {
                // The clock is sampled before each step, so a smaller value after the step shows
                // that the timer was reset during it.
                float clock = RunDlg._instance.timer;
                // once a ball is home, the end countdown is watched closely: the race stops before the result shows
                game.Do(UIControl._instance.isEnd ? "wait 0.25" : toWin ? "hold 2" : "wait 2");
                // The taunt is checked after every step and accumulated with OR, because it may
                // show only briefly.
                taunted |= RunDlg._instance.Myword.activeSelf;
                clockWentBack |= RunDlg._instance.timer < clock;
            }
            return (taunted, clockWentBack);
        }

        [Fact]
        public void TheTicketIsPaidAndTheMatchFindsTwoNamedAIsForTheRace()
        {
            using var game = InTheLobby(stars: 2, score: 20);
            // Stars 2 and score 20 should show as two of the first tier's three stars and 20 of
            // its 50 points.
            Assert.True(Game.Shown("ReadyDlg"));
            Assert.Equal("青铜", Game.Get<Text>("Canvas_UI/ReadyDlg/myLevel").text);
            Assert.Equal("20/50", Game.Get<Text>("Canvas_UI/ReadyDlg/myScore").text);
            Assert.Equal(UserData._instance.SetNumGUI(Fee), Game.Get<Text>("Canvas_UI/ReadyDlg/UseCoin").text);
            var stars = UserData._instance.levelItemList[0]._levelStarList;
            Assert.Equal(new[] { true, true, false }, stars.ConvertAll(s => s.activeSelf));

            // One coin short of the ticket: the start must open CoinTip, skip matchmaking and
            // leave the coins untouched.
            SetCoins(Fee - 1);
            game.Do("press Canvas_UI/ReadyDlg/startRankBtn");
            Assert.True(Game.Shown("CoinTip"));
            Assert.False(Game.Shown("MatchDlg"));
            Assert.Equal(Fee - 1, UserData._instance.CoinNum);

            // Fifty coins over the price: after the charge exactly 50 must remain, whatever
            // getSpeed is.
            SetCoins(Fee + 50);
            game.Do("press Canvas_UI/ReadyDlg/startRankBtn");
            Assert.True(Game.Shown("MatchDlg"));
            Assert.Equal(50, AppData.Instance.CoinNum);
            WaitFor(game, () => Game.Shown("RunDlg"));

            var run = RunDlg._instance;
            var user = UserData._instance;
            AIPlayer ai1 = UIControl._instance.AIPlayers[0], ai2 = UIControl._instance.AIPlayers[1];
            Assert.True(ai1.gameObject.activeSelf && ai2.gameObject.activeSelf);
            Assert.Equal(user._rankingNameInfoList[ai1.AIPlayerID].Name, run.AI1Name.text);
            Assert.Equal(user._rankingNameInfoList[ai2.AIPlayerID].Name, run.AI2Name.text);
            Assert.NotEqual(run.AI1Name.text, run.AI2Name.text);
            Assert.Same(user._touxiangSprites[ai1.AITouxiangID], run.AI1Touxiang.sprite);
            Assert.Same(user._touxiangSprites[ai2.AITouxiangID], run.AI2Touxiang.sprite);
            // The player and both AIs must use three different avatars. Distinct().Count() is 3
            // only if no two of the ids are equal.
            Assert.Equal(3, new[] { Player._instance.TouxiangID, ai1.AITouxiangID, ai2.AITouxiangID }.Distinct().Count());

            WaitFor(game, () => UIControl._instance.isGame);
            game.Do("wait 4");
            Assert.Equal("00:04", run.gameTime.text);   // minutes:seconds of the race
            foreach (var bar in new[] { run.MyValue, run.AI1value, run.AI2value })
                Assert.InRange(bar.slider.value, 0.05f, 0.9f);
            // AI1's bar is its z position divided by the race Distance, compared to two decimal
            // places.
            Assert.Equal(ai1.transform.localPosition.z / run.Distance, run.AI1value.slider.value, 2);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AWrongColouredEggBlowsTheBallUpAndItRunsOnAfterTheCountdown()
        {
            using var game = InTheLobby();
            SetCoins(5000);
            game.Do("press Canvas_UI/ReadyDlg/startRankBtn");
            WaitFor(game, () => UIControl._instance.isGame);
            var ball = Player._instance.player;
            foreach (var egg in new[] { ObstacleType.redBall, ObstacleType.greenBall })
            {
                game.Do("swipe left", "wait 6");   // in the free lane, past the shield of the start or the relive
                WaitFor(game, () => ball.transform.position.y == 0f);   // not over a jump board
                var ahead = new GameObject("ahead").transform;
                // The egg is placed 8 units ahead of the ball and 0.85 lower, close enough that
                // the ball reaches it within the half-second wait.
                ahead.position = ball.transform.position + new Vector3(0f, -0.85f, 8f);
                ObstacleControl._instance.CreateObs(ahead, egg);
                game.Do("wait 0.5");
                // Running into the wrong colour sets des and shows the ballBoom effect.
                Assert.True(Player._instance.des && ball.ballBoom.activeSelf);
                game.Do("wait 5");
                // After the five-second countdown des is cleared and both ball objects are active
                // again.
                Assert.False(Player._instance.des);
                Assert.True(ball.gameObject.activeSelf && ball._rotateControlBall.gameObject.activeSelf);
                float z = Player._instance.transform.position.z;
                game.Do("wait 0.5");
                // A greater z half a second later shows the ball moving forward again, not just
                // reappearing.
                Assert.True(Player._instance.transform.position.z > z);
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheFastestBallWinsAndTheWinnerIsPaid()
        {
            using var game = InTheLobby();
            SetCoins(5000);
            // a look into the endless run hides the race's ball rig; the race shows it again
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/EndlessBtn", "press Canvas_UI/RunIngDlg2/BackMainBtn", "press Canvas_UI/MainDlg/WarBtn");
            // Race returns the taunt flag, and a win must show the player's taunt at least once.
            Assert.True(Race(game, toWin: true).taunted);
            AIPlayer ai1 = UIControl._instance.AIPlayers[0], ai2 = UIControl._instance.AIPlayers[1];
            Assert.True(Player._instance.player.isFnish);
            // The player's recorded speed must be at least the faster AI's speed.
            Assert.True(Player._instance.MySpeed >= Math.Max(ai1.AISpeed, ai2.AISpeed));

            game.Do("wait 3");
            Assert.Equal("对战第一名+30积分", RunDlg._instance.myRewardText.text);
            Assert.True(Game.Shown("LevelUpTip"));     // the tiers are shown after the first race
            game.Do("press Canvas_UI/LevelUpTip/CloseBtn", "press Canvas_UI/RunDlg/resultUI/ToResultBtn", "wait 2.5");
            // The result dialog ranks the player first and marks the first place entry as the
            // player's own.
            Assert.Equal(1, MatchResultDlg._instance.MyRankNum);
            Assert.Contains("(我自己)", Game.Get<Text>(Result + "FirstImage/FirstID").text);

            double coins = UserData._instance.CoinNum;
            game.Do($"press {Result}ResultUI/ButtonSuccess/GetSuccessBtn");
            // A win pays 300 scaled by half of getSpeed, for example 300 with getSpeed 2, and is
            // credited only when GetSuccessBtn is pressed.
            Assert.Equal(coins + 300d * AppData.Instance.getSpeed / 2d, UserData._instance.CoinNum);
            // The stored tier score must equal the player's score from this race.
            Assert.Equal(Player._instance.lastScore, UserData._instance.MyLevelInfo.Score);
            // wargameTimes counts finished races, so one race leaves it at 1.
            Assert.Equal(1, GameData._instance.GetInt("wargameTimes", 0));
            Assert.Empty(Engine.Errors);

            game.Do($"press {Result}RestartBtn");
            // Restart charges Fee again and goes straight to matchmaking without passing through
            // the ready screen.
            Assert.Equal(coins + 300d * AppData.Instance.getSpeed / 2d - Fee, UserData._instance.CoinNum);
            Assert.True(Game.Shown("MatchDlg"));

            // the rematch is timed on its own: won as the first race was
            Race(game, toWin: true);
            game.Do("wait 3", "press Canvas_UI/RunDlg/resultUI/ToResultBtn", "wait 2.5");
            // The rematch's result must also rank the player first, so its race was timed from its
            // own start.
            Assert.Equal(1, MatchResultDlg._instance.MyRankNum);
        }

        [Fact]
        public void WhenTheAIsGetHomeFirstTheRaceEndsAndTheLoserPays()
        {
            using var game = InTheLobby(level: 1, stars: 1, score: 40);
            SetCoins(5000);
            // the crashed ball comes back after a countdown, on the same race screen and clock
            Assert.False(Race(game, toWin: false).clockWentBack);
            // The idle ball crashes into the middle lane's blocks, and the crash is written to the
            // log.
            Assert.Contains("死亡...", game.Log.ToString());
            Assert.False(Player._instance.player.isFnish);
            // At least one AI must finish, since the player's ball never does in this race.
            Assert.True(UIControl._instance.AIPlayers[0].AIplayer.isFnish || UIControl._instance.AIPlayers[1].AIplayer.isFnish);

            game.Do("wait 3");
            var run = RunDlg._instance;
            Assert.Equal("未完成-10积分", run.isFnishText.text);
            Assert.Equal("对战第三名-20积分", run.myRewardText.text);
            // Worked through: the starting 40 points lose 10 for not finishing and 20 for third
            // place, leaving 10 of the second tier's 60.
            Assert.Equal("10/60", run.myScoreText.text);
            game.Do("press Canvas_UI/LevelUpTip/CloseBtn", "press Canvas_UI/RunDlg/resultUI/ToResultBtn", "wait 2.5");
            Assert.Equal(3, MatchResultDlg._instance.MyRankNum);

            double coins = UserData._instance.CoinNum;
            game.Do($"press {Result}ResultUI/ButtonFailed/PayFailedBtn");
            // Pressing PayFailedBtn charges Fee once and saves the reduced score of 10.
            Assert.Equal(coins - Fee, UserData._instance.CoinNum);
            Assert.Equal(10, UserData._instance.MyLevelInfo.Score);
            Assert.Empty(Engine.Errors);

            // an AI's rematch invitation costs the same fee: with too few coins it is not taken
            WaitFor(game, () => Game.Shown(Result + "AcceptBtn"));
            // One coin short of the fee: accepting must open CoinTip, leave the coins unchanged
            // and start no race.
            SetCoins(Fee - 1);
            game.Do($"press {Result}AcceptBtn");
            Assert.Equal(Fee - 1, UserData._instance.CoinNum);
            Assert.True(Game.Shown("CoinTip"));
            Assert.False(Game.Shown("RunDlg") || Game.Shown("MatchDlg"));
            game.Do("press Canvas_UI/CoinTip/ReturnBtn");

            game.Do($"press {Result}ReturnBtn");
            Assert.True(Game.Shown("MainDlg"));
            // Returning to the main screen deactivates the AI players.
            Assert.False(UIControl._instance.AIPlayers[0].gameObject.activeSelf);
            game.Do("press Canvas_UI/MainDlg/WarBtn");
            // Opening the race again must start with an empty road list and the saved 10/60 score.
            Assert.Empty(RoadControl._instance.createRoadList);
            Assert.Equal("10/60", Game.Get<Text>("Canvas_UI/ReadyDlg/myScore").text);
        }

        [Fact]
        public void APromotionOpensLevelUpTipAndItsCloseGivesASkinShard()
        {
            using var game = InTheLobby(stars: 3, score: 40);
            // With wargameTimes already at 1, this is not the first race, so the LevelUpTip shown
            // below comes from the promotion and not from the first race tip.
            GameData._instance.SetInt("wargameTimes", 1);
            SetCoins(5000);
            // With three stars and 40 points, a win moves the player up one tier to level 1, whose
            // score is counted out of 60.
            Race(game, toWin: true);
            double coins = UserData._instance.CoinNum;
            game.Do("wait 3");

            Assert.True(Game.Shown("LevelUpTip"));
            Assert.Equal("白银", LevelUpTip._instance.levelName.text);
            Assert.Equal(1, UserData._instance.currentLevel);
            Assert.EndsWith("/60", RunDlg._instance.myScoreText.text);
            // The promotion pays 500 scaled by half of getSpeed as soon as the tip opens, before
            // any result button is pressed.
            Assert.Equal(coins + 500d * AppData.Instance.getSpeed / 2d, UserData._instance.CoinNum);
            game.Do("press Canvas_UI/LevelUpTip/CloseBtn");
            Assert.True(Game.Shown("OpenBoxTip"));
            // Closing the tip opens OpenBoxTip, which shows one skin shard as its reward.
            Assert.Equal("皮肤碎片1", OpenBoxTip._instance.RewardT.text);

            game.Do("press Canvas_UI/RunDlg/resultUI/ToResultBtn", "wait 2.5", $"press {Result}ResultUI/ButtonSuccess/GetSuccessBtn");
            Assert.Equal(1, UserData._instance.MyLevelInfo.LevelIndex);
            Assert.Equal("白银", UserData._instance.MyLevelInfo.Name);
            // The new tier is also written to the local level data. The restart below reloads it
            // from there.
            Assert.Equal(1, LocalData.instance.localLevelInfoData[0].LevelIndex);
            game.Restart();
            Assert.Equal("白银", UserData._instance.MyLevelInfo.Name);
        }
    }
}
