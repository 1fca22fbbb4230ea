using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The device's jobs: ad-gated rewards, the purchase, the back key.</summary>
    public class DeviceTests
    {

        [Fact]
        public void TheMainDialogsVideoButtonUnlocksItsMode()
        {
            using var game = new Game();
            // Errors from starting the game are dropped so that the Assert.Empty below covers only
            // these presses.
            Engine.Errors.Clear();
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/JumpBtn");
            Assert.True(Game.Shown("Canvas_UI/MainDlg")); // locked: the jump mode does not open

            game.Do("press Canvas_UI/MainDlg/AdBtn1", "wait 2");
            Assert.Equal(1, GameData._instance.GetInt("Jiesuo1", 0));
            Assert.False(Game.Shown("Canvas_UI/MainDlg/AdBtn1"));
            // Watching unlocks only the jump mode's key; the other mode stays locked.
            Assert.Equal(0, GameData._instance.GetInt("Jiesuo2", 0));
            Assert.Empty(Engine.Errors);
            game.Do("press Canvas_UI/MainDlg/JumpBtn");
            Assert.True(Game.Shown("Canvas_UI/ChoosePointDlg"));
        }

        [Fact]
        public void TheHeartVideoAddsTwoHearts()
        {
            using var game = new Game();
            double hearts = AppData.Instance._xinNum;
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/XinBtn", "wait 1");
            Assert.Equal(hearts + 2, AppData.Instance._xinNum);
            // The hearts have to show up both in the saved AppData and in UserData.
            Assert.Equal(hearts + 2, UserData._instance._xinNum);
        }

        [Fact]
        public void TheRewardPopupsWatchButtonTriplesItsReward()
        {
            using var game = new Game();
            int props = AppData.Instance.R_propNum;
            game.Do("press Canvas_UI/Info/MainBtn", "press Canvas_UI/MainDlg/R_propBtn", "wait 1");
            // The popup offers one prop; watching the video must give three.
            Assert.Equal("无敌大招1", Game.Get<Text>("Canvas_UI/OpenBoxTip/RewardT").text);
            game.Do("press Canvas_UI/OpenBoxTip/WatchForBtn", "wait 2");
            Assert.Equal(props + 3, AppData.Instance.R_propNum);
            Assert.False(Game.Shown("Canvas_UI/OpenBoxTip"));
        }

        [Fact]
        public void TheRemoveAdsPurchaseStaysUnpaid()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/RemoveAD", "wait 0.2");
            Assert.Equal("支付失败...", Game.Get<Text>("Canvas_UI/BuyTip/mText").text);
            Assert.False(UserData._instance.isRemoveAD);
            Assert.False(GameData._instance.GetBool("isRemoveAD"));
            Assert.False(GameData._instance.GetBool("Patch1"));
            Assert.False(GameData._instance.GetBool("Player5"));
            game.Do("wait 3");
            // The failure tip closes by itself within 3 seconds.
            Assert.False(Game.Shown("Canvas_UI/BuyTip"));
        }

        [Fact]
        public void TheBackKeyAsksToQuitExceptDuringARun()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/MainBtn", "back");
            Assert.True(Game.Shown("Canvas_UI/ExitTip"));
            game.Do("press Canvas_UI/ExitTip/ReturnBtn");
            Assert.False(Game.Shown("Canvas_UI/ExitTip"));

            // The tap starts an endless run; during that run the back key must not open the quit
            // tip.
            game.Do("press Canvas_UI/MainDlg/EndlessBtn", "tap", "wait 1", "back");
            Assert.True(Game.Shown("Canvas_UI/RunIngDlg2"));
            Assert.False(Game.Shown("Canvas_UI/ExitTip"));
        }
    }
}
