/*
 * Checks UIControl's dialog switching and its CollectCoin rewards through the Game harness. Each
 * test starts a fresh Game, presses buttons by their object path and reads the resulting dialog
 * id, labels and stored amounts. The last test restarts the game to check that a credited reward
 * is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UIControlTests
    {
        [Fact]
        public void ShowDlgRunsTheNewDialogsOnEnableAndHidesTheOld()
        {
            using var game = new Game();
            // A fresh game opens on MergeDlg. This is the baseline that pressing MainBtn must
            // replace.
            Assert.Equal(DlgId.MergeDlg, UIControl._instance.GetDlgId());
            game.Do("press Canvas_UI/Info/MainBtn");
            Assert.Equal(DlgId.mainDlg, UIControl._instance.GetDlgId());
            // GameObject.Find only returns active objects, so null here means the old dialog was
            // hidden rather than left open under the new one.
            Assert.Null(GameObject.Find("Canvas_UI/MergeDlg"));
            // The skin label is filled when MainDlg is shown, so the dialog's setup has run by the
            // time of the check.
            Assert.Equal("经典球", Game.Get<Text>("Canvas_UI/MainDlg/skinName").text);
            // Going into the rankings and back must restore mainDlg as the current id, not leave
            // RankingsDlg recorded.
            game.Do("press Canvas_UI/MainDlg/RankBtn", "press Canvas_UI/RankingsDlg/ReturnBtn");
            Assert.Equal(DlgId.mainDlg, UIControl._instance.GetDlgId());
        }

        [Fact]
        public void CollectCoinCreditsEachKind()
        {
            using var game = new Game();
            var ui = UIControl._instance;
            // The starting amounts are read from UserData, while the checks below read AppData
            // after the calls.
            double coins = UserData._instance.CoinNum, diamonds = UserData._instance.DiamondNum, hearts = UserData._instance._xinNum;
            int props = AppData.Instance.R_propNum;
            // Kinds 0 to 3 are credited one by one with amount 10 each. Each kind must raise
            // exactly one of the four totals: kind 0 coins, 1 diamonds, 2 _xinNum and 3 R_propNum.
            for (int kind = 0; kind < 4; kind++) ui.CollectCoin(ui.transform, ui.coinEnd, 3, 10, kind);
            Assert.Equal(coins + 10, AppData.Instance.CoinNum);
            Assert.Equal(diamonds + 10, AppData.Instance.DiamondNum);
            Assert.Equal(hearts + 10, AppData.Instance._xinNum);
            Assert.Equal(props + 10, AppData.Instance.R_propNum);
        }

        [Fact]
        public void ACreditedRewardShowsAndSurvivesARestart()
        {
            using var game = new Game();
            UIControl._instance.CollectCoin(UIControl._instance.transform, UIControl._instance.coinEnd, 10, 500, 0);
            // The label is checked only after a second of game time, which lets the coin animation
            // finish and the text update.
            game.Do("wait 1");
            // A fresh game shows exactly the 500 credited here, so the label holds the total
            // rather than the amount added.
            Assert.Equal("500", Game.Get<Text>("Canvas_UI/CoinObj/coinNumT").text);
            // Restart reloads the game, so the same 500 afterwards shows that the credit was
            // saved, not just displayed.
            game.Restart();
            Assert.Equal("500", Game.Get<Text>("Canvas_UI/CoinObj/coinNumT").text);
            Assert.Equal(500, UserData._instance.CoinNum);
        }
    }
}
