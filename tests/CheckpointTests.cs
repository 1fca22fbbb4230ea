using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The checkpoint run ("ball rush"): every level piece blocks its middle lane and keeps its left lane free.
    public class CheckpointTests
    {
        const string Choose = "Canvas_UI/ChoosePointDlg";

        /// <summary>A game where the levels up to maxPoint are open, at the level chooser of the checkpoint mode.</summary>
        static Game AtTheChooser(int maxPoint = 1)
        {
            var game = new Game();
            // The unlock key and the highest open level are set before the first press, so the
            // mode button and the chooser start from these values.
            GameData._instance.SetInt("Jiesuo2", 1);
            // The tests read MaxPointID back to judge a run: it stays 1 when level one is lost and
            // becomes 2 when it is passed.
            GameData._instance.SetInt("MaxPointID", maxPoint);
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/CheckpointBtn");
            // Cleared here so that each test's Assert.Empty(Engine.Errors) covers only its own
            // run, not the way to the chooser.
            Engine.Errors.Clear();
            return game;
        }

        /// <summary>
        /// The level does not start on the chooser's press alone; its pass-condition screen has to
        /// be pressed away as well.
        /// </summary>
        static void StartLevelOne(Game game) =>
            game.Do($"press {Choose}/content/Point1", "press Canvas_UI/CheckpointRunDlg/passCondition");

        /// <summary>The run's clock as shown, "seconds:hundredths", in seconds.</summary>
        static float Clock()
        {
            var shown = CheckpointRunDlg._instance.gameTime.text.Split(':');
            // For example, "12:34" gives 12 + 34 / 100 = 12.34 seconds.
            return int.Parse(shown[0]) + int.Parse(shown[1]) / 100f;
        }


        [Fact]
        public void LevelOneRunsAfterTheCountdownAndTheBallFollowsTheFinger()
        {
            using var game = AtTheChooser();
            // With maxPoint 1 only Point1 is open, so this press is logged as not being a button
            // and the chooser stays up.
            game.Do($"press {Choose}/content/Point2");
            Assert.True(Game.Shown("ChoosePointDlg"));
            Assert.Contains("Point2 is not a button", game.Log.ToString());

            StartLevelOne(game);
            // The countdown ends between 2 and 4 seconds after the start: isGame is still false at
            // 2 and true at 4.
            game.Do("wait 2");
            Assert.False(UIControl._instance.isGame);
            game.Do("wait 2");
            Assert.True(UIControl._instance.isGame);
            var ball = Player._instance.player;
            Assert.Equal(0f, ball._slideControlObj.localPosition.x);
            // The ball moves to the left lane (x -4), which every piece keeps free; a ball left in
            // the middle lane crashes, as the relive tests rely on.
            game.Do("swipe left", "wait 0.5");
            Assert.Equal(-4f, ball._slideControlObj.localPosition.x);
            game.Do("hold 1");
            Assert.True(Player._instance.moveSpeed > Player._instance.startSpeed);
            game.Do("wait 3");
            Assert.True(Player._instance.GetCoinNum > 0);
            Assert.True(ball.dianchiNum > 0);
            var hud = CheckpointRunDlg._instance;
            Assert.NotEqual("00:00", hud.gameTime.text);
            Assert.True(hud.slider.value > 0.2f);
            float clock = Clock();
            game.Do("wait 1");
            // One second of waiting moves the clock by 1 ± 0.05; the margin allows for the frame
            // steps.
            Assert.InRange(Clock() - clock, 0.95f, 1.05f);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PastSixHundredMetresTheRoadTheGlowAndTheSceneTakeANewColour()
        {
            using var game = AtTheChooser(6);
            game.Do($"press {Choose}/content/Point6", "press Canvas_UI/CheckpointRunDlg/passCondition", "wait 4", "swipe left", "wait 28");
            // Beyond z 650 the ball is past the 600 metres in the test's name.
            Assert.True(Player._instance.transform.localPosition.z > 650f);
            var colours = MaterialControl._instance;
            var road = colours.roadMaterial.color;
            Assert.False(colours.isChangeColor);
            Assert.Contains(road, colours.colorList);
            Assert.Equal(road, colours.roadMaterial.GetColor("_EmissionColor"));   // the scene data's glows are its colours
            Assert.Equal(road, colours.mainCamera.backgroundColor);
        }

        [Fact]
        public void ReachingTheEndPaysTheRewardAndUnlocksTheNextLevel()
        {
            using var game = AtTheChooser();
            StartLevelOne(game);
            // Twenty-five seconds in the free lane are enough to reach the end of level one.
            game.Do("wait 4", "swipe left", "wait 25");
            Assert.True(Game.Shown("ResultDlg2"));
            double reward = Player._instance.GetCoinNum;
            Assert.True(reward > 0);
            Assert.Equal("金币：+" + reward, Game.Get<Text>("Canvas_UI/ResultDlg2/reward").text);
            Assert.Equal(2, GameData._instance.GetInt("MaxPointID", 0));
            Assert.Empty(Engine.Errors);

            double coins = UserData._instance.CoinNum;
            // the reward is taken once: the triple button is off after the plain one
            game.Do("wait 2", "press Canvas_UI/ResultDlg2/GetBtn", "press Canvas_UI/ResultDlg2/ThreeGetBtn", "wait 2");
            Assert.Equal(coins + reward, UserData._instance.CoinNum);
            Assert.True(Game.Shown("ChoosePointDlg"));

            // the level again: its road pieces come back from their pools with their own obstacles only
            StartLevelOne(game);
            // Each reused piece must hold exactly as many obstacles as it has places for them; any
            // extra would be left over from the first run.
            Assert.All(RoadControl._instance.createRoadList.Select(r => r.GetComponent<Roadtem>()), r => Assert.Equal(r.obsTransList.Count, r.obsList.Count));

            // After a restart the unlocked level and the coins must still be there, read back from
            // the saved data.
            game.Restart();
            Assert.Equal(2, GameData._instance.GetInt("MaxPointID", 0));
            Assert.Equal(coins + reward, AppData.Instance.CoinNum);
        }

        [Fact]
        public void ACrashOffersAReliveThatSpendsAHeartAndRunsOn()
        {
            using var game = AtTheChooser();
            StartLevelOne(game);
            // Without a swipe the ball stays in the middle lane and crashes within 13 seconds.
            game.Do("wait 13");
            Assert.True(Game.Shown("ReliveDlg"));
            double hearts = UserData._instance._xinNum;
            game.Do("press Canvas_UI/ReliveDlg/ReliveBtn");
            Assert.Equal(hearts - 1, UserData._instance._xinNum);
            Assert.True(Game.Shown("CheckpointRunDlg"));
            game.Do("wait 3.5");
            float z = Player._instance.transform.position.z;
            game.Do("wait 1");
            // Once the relive's countdown is over, the ball must gain more than 20 units in a
            // second.
            Assert.True(Player._instance.transform.position.z > z + 20f);
            Assert.All(UIControl._instance.AIPlayers, ai => Assert.Equal(0f, ai.moveSpeed));   // the war mode's AIs don't race here
            Assert.Empty(Engine.Errors);

            // the second crash of the run ends it: no second relive, no level unlocked
            game.Do("wait 6");
            Assert.True(Game.Shown("ResultDlg2"));
            Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));
        }

        [Fact]
        public void TheChosenLevelsTimeLimitEndsTheRun()
        {
            using var game = AtTheChooser();
            // Level one's limit is cut to 10 seconds before the level starts.
            UserData._instance.TimeLimits[1] = 10;
            StartLevelOne(game);
            game.Do("wait 4", "swipe left", "wait 5");
            // Halfway through the 10 seconds the last-time warning is already showing; by the 10th
            // second the ball is out.
            Assert.True(UIControl._instance.lastTime.activeSelf);
            game.Do("wait 5");
            Assert.True(Player._instance.des);
            game.Do("wait 2");
            Assert.True(Game.Shown("Canvas_UI/ResultDlg2/noInfo"));
            Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));
        }

        [Fact]
        public void ASinkingRoadFlashesForASecondAfterTheBallComesNear()
        {
            using var game = AtTheChooser(4);   // level 4 ends in a sinking piece
            game.Do($"press {Choose}/content/Point4", "press Canvas_UI/CheckpointRunDlg/passCondition", "wait 4", "swipe left");
            // Single: exactly one piece of level 4 sinks.
            var ground = RoadControl._instance.createRoadList.Select(r => r.GetComponentInChildren<RoadMove>()).Single(m => m != null).transform;
            while (ground.position.z - Player._instance.transform.position.z > 65f) game.Do("wait 0.05");
            game.Do("wait 0.8");
            Assert.Equal(0f, ground.localPosition.y);
            game.Do("wait 0.4");
            // The ground stays level for 0.8 seconds and has sunk by 1.2, so it flashes for about
            // a second.
            Assert.True(ground.localPosition.y < 0f);
        }

        [Fact]
        public void SkippingTheReliveEndsTheRunUnpassed()
        {
            using var game = AtTheChooser();
            StartLevelOne(game);
            // The crash comes at 13 seconds; the extra 2.5 seconds let the relive dialog open
            // before Skip is pressed.
            game.Do("wait 13", "wait 2.5", "press Canvas_UI/ReliveDlg/SkipBtn");
            Assert.True(Game.Shown("ResultDlg2"));
            Assert.True(Game.Shown("Canvas_UI/ResultDlg2/noInfo"));
            Assert.True(Game.Shown("Canvas_UI/ResultDlg2/BackMain"));
            Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));
        }
    }
}
