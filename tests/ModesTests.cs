/*
 * Plays each special mode from the main screen through a scripted Game and checks its counters,
 * saved bests and dialogs. Most tests start through Level, which unlocks a mode by setting its
 * flag to 1, opens the main dialog, clears the errors raised so far and starts the mode's first
 * level. Because of that clear, a later Assert.Empty on Engine.Errors covers only the mode's own
 * play. Time passes through "wait" steps and input through "tap", "swipe" and "press" steps, and
 * each test checks the singletons the game exposes after them.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The endless, jump, same-ball and word modes, played through the start from the main screen.</summary>
    public class ModesTests
    {

        /// <summary>A new game on the main screen with the mode unlocked, its first level chosen.</summary>
        static Game Level(string unlock, string button)
        {
            var game = new Game();
            // The flag is set before the first press, so the mode's button is already unlocked
            // when the main dialog opens.
            GameData._instance.SetInt(unlock, 1);
            game.Do("press Canvas_UI/Info/MainBtn");
            Engine.Errors.Clear();
            game.Do("press Canvas_UI/MainDlg/" + button, "press Canvas_UI/ChoosePointDlg/content/Point0");
            // Level returns the game undisposed; each caller owns it through its own using
            // declaration.
            Assert.True(Game.Shown("RunIngDlg2"));
            return game;
        }

        [Fact]
        public void EndlessRunCountsTheDistanceAndKeepsTheBest()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/MainBtn");
            Engine.Errors.Clear();
            game.Do("press Canvas_UI/MainDlg/EndlessBtn", "tap", "wait 8");
            // the first run stops at 100 m to teach the ultimate; it is free this once
            Assert.Equal(0f, Time.timeScale);
            Assert.InRange(PlayerControl._instance.score, 95, 105);
            // The distance label is the score followed by "M"; for example, a score of 100 reads
            // "100M".
            Assert.Equal(PlayerControl._instance.score + "M", RunIngDlg2._instance.distanceT.text);
            game.Do("press Canvas_UI/RunIngDlg2/endlessInfo/R_propBtn", "wait 10");
            // Ten seconds after the ultimate the run is well past 400 m, far beyond the 100 m
            // stop.
            Assert.True(PlayerControl._instance.score > 400);
            game.Do("swipe right", "wait 20");   // into the obstacles beside the line; the revive countdown runs out
            Assert.True(Game.Shown("ResultDlg2"));
            int score = PlayerControl._instance.score;
            // No best existed before, so this first finished run becomes the saved best.
            Assert.Equal(score, GameData._instance.GetInt("EndlessMaxScore"));
            Assert.Equal(score + "M", Game.Get<UnityEngine.UI.Text>("Canvas_UI/ResultDlg2/endlessInfo/currentScore").text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ASecondEndlessRunStartsShieldedWithNoCoinsAndAShorterRunKeepsTheBest()
        {
            using var game = new Game();
            // A best of 5000 is far above what this short run reaches, so the last check shows
            // that a shorter run leaves the best alone.
            GameData._instance.SetInt("EndlessMaxScore", 5000);
            // the ultimate used before 100 m: the player knows it, no tutorial stops the run later
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/EndlessBtn", "tap", "wait 1", "press Canvas_UI/RunIngDlg2/endlessInfo/R_propBtn", "wait 21", "swipe right", "wait 20");
            // getCoinNumOnce holds the coins this run earned, the reward the result dialog offers.
            Assert.True(UserData._instance.getCoinNumOnce > 0);
            // the tripled reward after the video, and the plain button is off after it
            double coins = UserData._instance.CoinNum, reward = UserData._instance.getCoinNumOnce;
            game.Do("wait 2", "press Canvas_UI/ResultDlg2/ThreeGetBtn", "press Canvas_UI/ResultDlg2/GetBtn", "wait 2");
            // For example, with 100 coins held and a reward of 40 the balance becomes 220; the
            // press on the plain button after the video adds nothing more.
            Assert.Equal(coins + 3 * reward, UserData._instance.CoinNum);
            Assert.True(Game.Shown("MainDlg"));
            Assert.Equal(5000, GameData._instance.GetInt("EndlessMaxScore"));

            game.Do("press Canvas_UI/MainDlg/EndlessBtn", "tap", "wait 2");
            // Two seconds into the second run the shield object is already active.
            Assert.True(PlayerControl._instance.huzhao.activeSelf);
            Assert.Equal(0, UserData._instance.getCoinNumOnce);
        }

        [Fact]
        public void JumpHopsFromBoardToBoardAndClearsTheLevel()
        {
            using var game = Level("Jiesuo1", "JumpBtn");
            // The level's goal of 10 hops shows before the first tap.
            Assert.Equal("10", RunIngDlg2._instance.RunIngCheckpointInfo.jumpAllNumT.text);
            game.Do("tap", "wait 2");
            int hops = RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum;
            // Two seconds in, the count is partway: at least 2 hops taken and the goal not yet
            // reached.
            Assert.InRange(hops, 2, 9);
            game.Do("wait 8");
            Assert.True(Game.Shown("ResultDlg2"));
            Assert.True(UserData._instance.isPass);
            // The counter stops at the goal, the same 10 as the shown total.
            Assert.Equal(10, RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum);
            // Clearing the first jump level saves 1 as the highest cleared level.
            Assert.Equal(1, GameData._instance.GetInt("JumpMaxID"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void SameBallCountsTheBallsOfThePlayersColourToTheGoal()
        {
            using var game = Level("Jiesuo4", "SameBallBtn");
            Assert.Equal("10", RunIngDlg2._instance.RunIngCheckpointInfo.collectAllNum.text);
            game.Do("tap", "wait 8");
            // reallyBallID indexes ballTexture, so skin is the texture of the ball the player runs
            // with.
            var skin = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            // Inactive children are included, so balls not yet shown on the road are checked too.
            var sameBalls = Object.FindObjectsOfType<CollectObj>().SelectMany(c => c.GetComponentsInChildren<MeshRenderer>(true)).Where(r => r.CompareTag("SamePlayerObj")).ToList();
            Assert.NotEmpty(sameBalls);
            Assert.All(sameBalls, r => Assert.Same(skin, r.sharedMaterial.mainTexture));   // the road's balls wear the player's skin
            // Midway the count lies between 1 and 9, and the label shows the same number as text.
            Assert.InRange(RunIngDlg2._instance.collectHaveNum, 1, 9);
            Assert.Equal(RunIngDlg2._instance.collectHaveNum.ToString(), RunIngDlg2._instance.RunIngCheckpointInfo.collectHaveNum.text);
            game.Do("wait 12");
            Assert.True(Game.Shown("ResultDlg2"));
            // At the result the count has reached the goal of 10 read at the start.
            Assert.Equal(10, RunIngDlg2._instance.collectHaveNum);
            Assert.Equal(1, GameData._instance.GetInt("SameBallMaxID"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WordCollectsTheLettersIntoTheWord()
        {
            using var game = Level("Jiesuo5", "WordBtn");
            var slots = RunIngDlg2._instance.RunIngCheckpointInfo.wordsList.Select(s => s.GetComponent<WordItem>()).ToList();
            // The first level's word has three letter slots, all blank before the run.
            Assert.Equal(3, slots.Count);
            Assert.All(slots, s => Assert.False(s.Img.enabled));
            game.Do("tap", "wait 8");
            Assert.Equal("C", RunIngDlg2._instance.allWord);
            // After one letter the word holds just that letter, and the first slot lights up.
            Assert.True(slots[0].Img.enabled);
            game.Do("wait 20");
            Assert.Equal("CAT", RunIngDlg2._instance.allWord);
            // Each slot's sprite is named after its letter, in the word's order.
            Assert.Equal(new[] { "C", "A", "T" }, slots.Select(s => s.Img.sprite.name));
            Assert.True(Game.Shown("ResultDlg2"));
            Assert.Equal(1, GameData._instance.GetInt("WordGameMaxID"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AFallOpensTheReviveDialogAHeartRelivesOnceThenTheResultFollows()
        {
            using var game = Level("Jiesuo5", "WordBtn");
            // The heart count is read before the run, so the revive's cost can be checked as a
            // difference.
            double hearts = UserData._instance._xinNum;
            game.Do("tap", "wait 8", "swipe right", "wait 4");   // after 1 of the 3 letters
            Assert.True(PlayerControl._instance.death);
            // The expected 67% matches two of the three letters still to collect.
            Assert.Equal("还差67%到达终点", Game.Get<UnityEngine.UI.Text>("Canvas_UI/InSituReviveDlg/toEnd").text);
            game.Do("press Canvas_UI/InSituReviveDlg/AdRebornBtn", "wait 4");
            Assert.False(Game.Shown("InSituReviveDlg"));
            Assert.False(PlayerControl._instance.death);
            Assert.Equal(hearts - 1, UserData._instance._xinNum);
            // Both copies of the heart count drop by one.
            Assert.Equal(hearts - 1, AppData.Instance._xinNum);
            Assert.Empty(Road.Instance.road5List);   // the endless run's start pieces: none here
            game.Do("wait 6");   // still beside the line: the next obstacle ends the run, with no second revive
            Assert.False(Game.Shown("InSituReviveDlg"));
            Assert.True(Game.Shown("ResultDlg2"));
            // The run ended short of the end, so it is not passed.
            Assert.False(UserData._instance.isPass);
            // WordGameMaxID stays 0 because the first level was not cleared.
            Assert.Equal(0, GameData._instance.GetInt("WordGameMaxID"));
            Assert.Empty(Engine.Errors);
        }
    }
}
