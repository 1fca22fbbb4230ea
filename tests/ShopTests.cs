/*
 * Drives the skin shop, the trail shop, the spin wheel and the roulette, and checks prices, what
 * each purchase takes and gives, and what the next start still owns. Cell builds the scene path of
 * a ball's cell from its config index and name, and Owned reads the saved ownership flag.
 * AssertShopsClean fails only on errors whose stack trace passes through one of the shop scripts.
 * The tests set coin and diamond balances before buying, so each expected remainder is the set
 * amount minus the price.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// The scene path prefix of the shop dialog, shared by every lookup below.
        /// </summary>
        const string Shop = "Canvas_UI/TypeDlg/";

        /// <summary>
        /// The 47 balls sit on four pages: 0–10 on page 0, 11–22 on page 1, 23–34 on page 2 and
        /// 35–46 on page 3. For example, ball 30 resolves to Page2 followed by its configured name.
        /// </summary>
        static string Cell(int id) =>
            Shop + "Scroll/Content/Page" + (id < 11 ? 0 : id < 23 ? 1 : id < 35 ? 2 : 3) + "/" + ConfigList._instance.RoleConfig.GetInfo(id).Name;

        /// <summary>
        /// Ownership of a ball is stored as the bool "Player" + id, read as false when never saved.
        /// </summary>
        static bool Owned(int id) => GameData._instance.GetBool("Player" + id, false);


        /// <summary>No exception went through the shops' scripts (other parts' errors are theirs).</summary>
        static void AssertShopsClean()
        {
            var shops = new[] { "TypeDlg", "TypeBallBtn", "RandomChooseBtn", "ScrollRectHelper", "RotaryTable", "TableTip", "NewRewardShow", "SkinTip" };
            // A script counts when its name followed by a dot appears in a stack trace, as in a
            // frame such as TypeDlg.Method.
            Assert.DoesNotContain(Engine.Errors, e => shops.Any(s => e.StackTrace.Contains(s + ".")));
        }

        [Fact]
        public void TheSkinShopListsEveryBallWithItsPrice()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/TypeDlgToggle");
            var roles = ConfigList._instance.RoleConfig._RoleInfo;
            // The config lists 47 balls, the count that Cell's four pages cover.
            Assert.Equal(47, roles.Count);
            // Ball 0 is skipped here and checked after the loop.
            foreach (var role in roles.Skip(1))
            {
                game.Do("press " + Cell(role.Index));
                // Selecting a cell shows that ball's configured price on the pay button.
                Assert.Equal(role.Price.ToString(), Game.Get<Text>(Shop + "PayJiesuoBtn/payPriceText").text);
            }
            game.Do("press " + Cell(0));
            // Cell 0 shows no pay button.
            Assert.False(Game.Shown(Shop + "PayJiesuoBtn"));
            AssertShopsClean();
        }

        [Fact]
        public void ABallIsBoughtWithCoinsAndBecomesTheRunBall()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/TypeDlgToggle", "press " + Cell(1), "press " + Shop + "PayJiesuoBtn");
            // With the starting coins ball 1 can't be paid for, so the coin tip opens and nothing
            // is bought.
            Assert.True(Game.Shown("Canvas_UI/CoinTip"));
            Assert.False(Owned(1));

            game.Do("press Canvas_UI/CoinTip/ReturnBtn");
            UserData._instance.CoinNum = 1500;
            game.Do("press " + Cell(1), "press " + Shop + "PayJiesuoBtn");
            Assert.True(Owned(1));
            // 1500 coins minus the ball's price leave 500, so ball 1 costs 1000.
            Assert.Equal(500, AppData.Instance.CoinNum);
            Assert.Equal("解锁皮肤", OpenBoxTip._instance.RewardT.text);
            // Pressing cell 0 and then cell 1 selects the bought ball as the one to run with.
            game.Do("press Canvas_UI/OpenBoxTip/CloseBtn", "press " + Cell(0), "press " + Cell(1));
            Assert.Equal(1, UserData._instance.reallyBallID);
            // The run ball's material wears the chosen ball's texture.
            Assert.Same(UserData._instance.ballTexture[1], UserData._instance.ball.mainTexture);
            AssertShopsClean();

            game.Restart();
            Assert.True(Owned(1));
            // The texture is applied again on start, not only when the cell is pressed.
            Assert.Same(UserData._instance.ballTexture[1], UserData._instance.ball.mainTexture);
        }

        [Fact]
        public void TheRandomChoicePicksAnOwnedBall()
        {
            using var game = new Game();
            // Balls 9 and 30 are owned besides ball 0, giving the random button three choices.
            GameData._instance.SetBool("Player9", true);
            GameData._instance.SetBool("Player30", true);
            game.Do("press Canvas_UI/Info/TypeDlgToggle");
            var picked = new HashSet<int>();
            // Twelve presses give the random pick room to land on more than one ball.
            for (int i = 0; i < 12; i++)
            {
                game.Do("press " + Shop + "Scroll/Content/Page0/RandomBtn");
                picked.Add(UserData._instance.reallyBallID);
                Assert.Same(UserData._instance.ballTexture[UserData._instance.reallyBallID], UserData._instance.ball.mainTexture);
            }
            // chooseBallID holds 47, one past the last ball index, while the random choice is on.
            Assert.Equal(47, UserData._instance.chooseBallID);
            // Every pick is an owned ball.
            Assert.Subset(new HashSet<int> { 0, 9, 30 }, picked);
            Assert.True(picked.Count > 1);
            game.Do("press " + Cell(1));
            AssertShopsClean();

            // the random ball stays chosen and the next start boots with it
            game.Restart();
            Assert.Equal(47, UserData._instance.chooseBallID);
            // Starting with the random choice saved raises nothing in PlayerTrigger.
            Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("PlayerTrigger."));
        }

        [Fact]
        public void TheUfoAndTheShieldAreBoughtWithCoins()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/TypeDlgToggle", "press " + Shop + "Scroll/Content/Page4/FeidieBtn", "press " + Shop + "PayFeidieBtn");
            Assert.True(Game.Shown("Canvas_UI/CoinTip"));
            // The failed UFO purchase leaves the count at 0.
            Assert.Equal(0, UserData._instance.FeidieNum);

            game.Do("press Canvas_UI/CoinTip/ReturnBtn");
            // Both items cost this price; for example, with a getSpeed of 2 it is 500.
            double price = 500 * AppData.Instance.getSpeed / 2;
            // This covers the UFO and the shield with 200 to spare, so a balance of exactly 200
            // shows each took one price.
            UserData._instance.CoinNum = 2 * price + 200;
            game.Do("press " + Shop + "PayFeidieBtn", "press " + Shop + "Scroll/Content/Page4/HuzhaoBtn", "press " + Shop + "PayHuzhaoBtn");
            Assert.Equal(200, AppData.Instance.CoinNum);
            Assert.Equal(1, GameData._instance.GetInt("Feidie", 0));
            Assert.Equal(1, GameData._instance.GetInt("Huzhao", 0));
            // The shield count label reads 1 after one purchase.
            Assert.Equal("1", Game.Get<Text>(Shop + "myHuzhaoNumT").text);
            // The UFO's pay button is hidden once one is owned.
            Assert.False(Game.Shown(Shop + "PayFeidieBtn"));
            AssertShopsClean();
        }

        [Fact]
        public void ATrailIsBoughtWithDiamondsAndChosen()
        {
            using var game = new Game();
            const string trails = "Canvas_UI/SkinTip/NewRewardShow/";
            game.Do("press Canvas_UI/Info/MainBtn");
            game.Do("press Canvas_UI/MainDlg/SkyBtn", "press " + trails + "NextBtn", "press " + trails + "PayBtn");
            // The second trail costs diamonds and none are held, so the no-diamond panel opens.
            Assert.True(Game.Shown(trails + "NoDiamondUI"));
            // Trail 1's owned flag is still 0.
            Assert.Equal(0, AppData.Instance._gotTailIndex[1]);
            Assert.Equal(0, UserData._instance.DiamondNum);

            game.Do("press " + trails + "NoDiamondUI/CloseDiamondUIBtn");
            UserData._instance.DiamondNum = 150;
            game.Do("press " + trails + "PayBtn");
            // 150 diamonds minus the trail's price leave 50, so trail 1 costs 100.
            Assert.Equal(50, AppData.Instance.DiamondNum);
            Assert.Equal(1, AppData.Instance._gotTailIndex[1]);
            // The bought trail becomes the worn trail at once.
            Assert.Equal(1, AppData.Instance._tailIndex);

            game.Do("press " + trails + "LastBtn", "press " + trails + "ChooseBtn");
            // Going back and choosing the first trail switches to index 0 without paying, and its
            // name label changes.
            Assert.Equal(0, AppData.Instance._tailIndex);
            Assert.Equal("彩虹拖尾", Game.Get<Text>(trails + "tailName").text);
            AssertShopsClean();
        }

        [Fact]
        public void TheFreeSpinGivesItsPrizeThenWaitsForItsCooldown()
        {
            using var game = new Game();
            // The wheel's eight prize texts in slot order; _index picks the one shown after a
            // spin. Indexes 3 and 7 are the two ball prizes.
            var prizes = new[] { "金币200", "道具飞碟1", "金币400", "随机球球1", "金币1000", "道具护盾1", "金币100", "随机球球1" };
            // Sums coins, UFOs, shields and owned balls, so any prize raises the total.
            int Wealth() => (int)UserData._instance.CoinNum + UserData._instance.FeidieNum + UserData._instance.HuzhaoNum
                            + Enumerable.Range(0, 47).Count(Owned);
            int before = Wealth();
            game.Do("press Canvas_UI/Info/TableTipToggle", "press Canvas_UI/TableTip/LuckBtn", "wait 7");
            Assert.False(Game.Shown("Canvas_UI/TableTip"));
            // The popup shows the text of the slot the wheel stopped on.
            Assert.Equal(prizes[TableTip._intance._index], OpenBoxTip._instance.RewardT.text);
            game.Do("wait 3", "press Canvas_UI/OpenBoxTip/CloseBtn", "wait 3");
            Assert.True(Wealth() > before);

            game.Do("press Canvas_UI/Info/TableTipToggle");
            // After the free spin the luck button gives way to the video button.
            Assert.False(Game.Shown("Canvas_UI/TableTip/LuckBtn"));
            Assert.True(Game.Shown("Canvas_UI/TableTip/WatchBtn"));
            // After 900 s of waiting the free spin is offered again.
            game.Do("press Canvas_UI/TableTip/CloseBtn", "wait 900", "press Canvas_UI/Info/TableTipToggle");
            Assert.True(Game.Shown("Canvas_UI/TableTip/LuckBtn"));
            AssertShopsClean();
        }

        [Fact]
        public void WithEveryBallOwnedTheWheelDrawsTheOtherPrizes()
        {
            using var game = new Game();
            // All 47 balls are owned, so no ball is left to give.
            for (int i = 0; i < 47; i++) GameData._instance.SetBool("Player" + i, true);
            var drawn = new HashSet<int>();
            for (int spin = 0; spin < 4; spin++)
            {
                // Setting _time to 0 ends the cooldown, so each round gets a free spin.
                UIControl._instance._time = 0; // the free spin's cooldown is over
                game.Do("press Canvas_UI/Info/TableTipToggle", "press Canvas_UI/TableTip/LuckBtn", "wait 7");
                drawn.Add(TableTip._intance._index);
                game.Do("wait 3", "press Canvas_UI/OpenBoxTip/CloseBtn", "wait 3");
            }
            Assert.True(drawn.Count > 1);
            // Neither ball slot, 3 or 7, is drawn while every ball is owned.
            Assert.DoesNotContain(3, drawn);
            Assert.DoesNotContain(7, drawn);

            // a spin after a video whose first draw is the ball prize and whose second is the other ball prize
            UnityEngine.Random.InitState(413);
            // This spin goes through WatchBtn rather than the free button.
            game.Do("press Canvas_UI/Info/TableTipToggle", "press Canvas_UI/TableTip/WatchBtn", "wait 7");
            // Even then the wheel ends on a slot other than 7 and shows its popup.
            Assert.NotEqual(7, TableTip._intance._index);
            Assert.True(Game.Shown("Canvas_UI/OpenBoxTip"));
            AssertShopsClean();
        }

        [Fact]
        public void TheRouletteAddsTheBallItStopsOnAndItCountsAsOwned()
        {
            using var game = new Game();
            // One turn of the roulette on page 0, given six seconds to stop.
            game.Do("press Canvas_UI/Info/TypeDlgToggle", "press " + Shop + "Roulette/RouletteBtn", "wait 6");
            int first = UserData._instance.reallyBallID;
            Assert.False(RotaryTable.Instance.operation);
            // The marquee rests on the cell of the ball it gave, compared by world position.
            Assert.Equal(GameObject.Find(Cell(first)).GetComponent<TypeBallBtn>().current.transform.position, RotaryTable.Instance.Marquee.position);
            Assert.True(Owned(first));
            // The turn's coin cost leaves this balance, which scales with getSpeed.
            Assert.Equal(1800 * AppData.Instance.getSpeed / 2, AppData.Instance.CoinNum);

            // on the second page the marquee runs over that page's balls
            game.Do("drag " + Shop + "Scroll/Content/Page1 " + Shop + "Scroll/Content/Page0", "wait 1", "press " + Shop + "Roulette/RouletteBtn", "wait 6");
            int second = UserData._instance.reallyBallID;
            // Page 1 holds balls 11 to 22, matching Cell's paging.
            Assert.InRange(second, 11, 22);
            Assert.Equal(GameObject.Find(Cell(second)).GetComponent<TypeBallBtn>().current.transform.position, RotaryTable.Instance.Marquee.position);

            // the props page has no ball cells to turn over
            game.Do("drag " + Shop + "Scroll/Content/Page4 " + Shop + "Scroll/Content/Page0", "wait 1");
            // The roulette button is hidden on the props page.
            Assert.False(Game.Shown(Shop + "Roulette/RouletteBtn"));
            AssertShopsClean();

            game.Restart();
            Assert.True(Owned(first));
            // Both balls won on the roulette are still owned after the restart.
            Assert.True(Owned(second));
        }
    }
}
