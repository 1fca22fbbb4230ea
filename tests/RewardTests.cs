/*
 * Checks the jobs outside the runs: the daily sign-in and its saved day, the reward popup, the
 * audio settings and the sound pool, the avatar choice, the redeem-code tip and the exit. Several
 * tests change something, call game.Restart and read it back through GameData. That way each one
 * covers both the live effect and what the next start loads. Tests that compare currency read the
 * balance first and assert on the difference.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The rewards' jobs: sign-in, the reward popup, settings, audio, the redeem-code tip, exit.</summary>
    public class RewardTests
    {

        [Fact]
        public void TheFirstDaysSignInCreditsItsDiamondsOnceAndMarksTheDay()
        {
            using var game = new Game();
            Engine.Errors.Clear();
            // Read before the claim, so the credit is checked as a difference of exactly 20.
            double diamonds = AppData.Instance.DiamondNum;
            Assert.True(Game.Shown("Canvas_UI/RewardTip/GetBtn"));
            Assert.Equal("第1天 钻石20", Game.Get<Text>("Canvas_UI/RewardTip/current0/Text").text);
            // The reward shows in the OpenBoxTip popup, and closing it finishes the claim.
            game.Do("press Canvas_UI/RewardTip/GetBtn/GetReward", "wait 3", "press Canvas_UI/OpenBoxTip/CloseBtn", "wait 2");
            Assert.Equal(diamonds + 20, AppData.Instance.DiamondNum);
            Assert.Empty(Engine.Errors);

            game.Restart();
            // After the restart the balance is still only 20 up, so the claim was saved once and
            // not credited again on start.
            Assert.Equal(diamonds + 20, AppData.Instance.DiamondNum);
            Assert.False(Game.Shown("Canvas_UI/RewardTip/GetBtn"));
            // The sign-in day is stored as yyyyMMdd text; with today stored, the same day shows no
            // claim button.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), GameData._instance.GetString("LastLogIn", ""));
            Assert.Equal(1, GameData._instance.GetInt("logInNum"));
        }

        [Fact]
        public void ANewDayOffersTheNextDaysDiamonds()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/RewardTip/GetBtn/GetReward");
            // Moving the stored day back by one makes the restart see a new day without waiting
            // for the clock.
            GameData._instance.SetString("LastLogIn", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            game.Restart();
            Assert.True(Game.Shown("Canvas_UI/RewardTip/GetBtn"));
            Assert.True(Game.Shown("Canvas_UI/RewardTip/yiling0"));
            // The first day shows as already taken, and the second day is the current one.
            Assert.True(Game.Shown("Canvas_UI/RewardTip/current1"));
            game.Do("press Canvas_UI/RewardTip/GetBtn/GetReward");
            // Day two's claim is worth 30, up from the first day's 20.
            Assert.Equal(30, OpenBoxTip._instance.addNum);
        }

        [Fact]
        public void TheRewardPopupsCloseCreditsItsRewardOnce()
        {
            using var game = new Game();
            Engine.Errors.Clear();
            double diamonds = AppData.Instance.DiamondNum;
            game.Do("press Canvas_UI/CoinObj/ShowAdforDiamond", "wait 3");
            Assert.Equal("钻石20", Game.Get<Text>("Canvas_UI/OpenBoxTip/RewardT").text);
            // The close button is pressed twice; the single credit of 20 shows that a repeated
            // close does not pay again.
            game.Do("press Canvas_UI/OpenBoxTip/CloseBtn", "press Canvas_UI/OpenBoxTip/CloseBtn", "wait 2");
            Assert.Equal(diamonds + 20, AppData.Instance.DiamondNum);
            Assert.False(Game.Shown("Canvas_UI/OpenBoxTip"));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// Counts the pooled AudioItems whose source is playing right now.
        /// </summary>
        static int Clips() => UnityEngine.Object.FindObjectsOfType<AudioItem>().Count(i => i.audioSource.isPlaying);

        [Fact]
        public void MutedMusicAndSoundStaySavedAndNoClipPlays()
        {
            using var game = new Game();
            var music = AudioManager._instance.GetComponent<AudioSource>();
            // Background music plays on a fresh start, so the later silence comes from the muting.
            Assert.True(music.isPlaying);
            // The six-second wait lets the clips started by the presses finish.
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/BgmBtnOff", "press Canvas_UI/SetDlg/SoundBtnOff", "wait 6");
            Assert.False(music.isPlaying);
            game.Do("press Canvas_UI/SetDlg/CloseBtn");
            Assert.Equal(0, Clips());

            game.Restart();
            // Muting saves both Music and Sound as 1.
            Assert.Equal((1, 1), (GameData._instance.GetInt("Music"), GameData._instance.GetInt("Sound")));
            game.Do("wait 0.1", "press Canvas_UI/Info/SetDlgToggle");
            Assert.True(Game.Shown("Canvas_UI/SetDlg/BgmBtnOn"));
            Assert.True(Game.Shown("Canvas_UI/SetDlg/SoundBtnOn"));
            // The saved mute is applied on start: the background source is silent without any
            // press.
            Assert.False(AudioManager._instance.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(0, Clips());
        }

        // the two-part track of a run, as the revive in the run starts it: the second part follows as the first (1 s) ends
        [Fact]
        public void TheSecondPartOfTheRunsTrackStartsAsTheFirstEnds()
        {
            using var game = new Game();
            var music = AudioManager._instance.GetComponent<AudioSource>();
            AudioManager._instance.PlayBg();
            game.Do("wait 0.9");
            // At 0.9 s the first part, which lasts 1 s, is still playing.
            Assert.Equal("BG001_1", music.clip.name);
            game.Do("wait 0.2");
            // By 1.1 s the source has switched to the second part and keeps playing.
            Assert.Equal("BG001_2", music.clip.name);
            Assert.True(music.isPlaying);
        }

        [Fact]
        public void TheAvatarChoiceIsSaved()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/Touxiang3");
            // The sprite at index 3 becomes the player's avatar at once.
            Assert.Same(UserData._instance._touxiangSprites[3], UIControl._instance.MyTouxiang.sprite);
            game.Restart();
            // The choice is stored as TouxiangID, and the same sprite comes back after the
            // restart.
            Assert.Equal(3, GameData._instance.GetInt("TouxiangID"));
            Assert.Same(UserData._instance._touxiangSprites[3], UIControl._instance.MyTouxiang.sprite);
        }

        [Fact]
        public void TheRedeemCodeTipRefusesAnEmptyCode()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "press Canvas_UI/SetDlg/RedeemCodeBtn", "press Canvas_UI/RedeemCodeTip/OKBtn");
            // With no code typed, the OK press shows the message asking for a code.
            Assert.Equal("请输入兑换码!", Game.Get<Text>("Canvas_UI/RedeemCodeTip/tip/Text").text);
            game.Do("wait 2.5");
            // The message hides again within 2.5 s.
            Assert.False(Game.Shown("Canvas_UI/RedeemCodeTip/tip"));
        }

        [Fact]
        public void ExitSavesTheOnlineTimeAndQuits()
        {
            using var game = new Game();
            UIControl._instance._time = 900; // the turntable's countdown, as TableTip starts it
            // "back" opens the exit tip, and its exit button asks the application to quit.
            game.Do("wait 1", "back", "press Canvas_UI/ExitTip/ExitBtn");
            Assert.True(Application.QuitRequested);
            // One second of the 900 counted down has passed when the exit saves, so 899 is
            // expected within 0.1.
            Assert.Equal(899f, GameData._instance.GetFloat("OnlineTime", 0), 0.1f);
        }

        // the pool hands the same AudioItem out again once its clip is over
        [Fact]
        public void TheSoundPoolReusesItsItems()
        {
            using var game = new Game();
            game.Do("press Canvas_UI/Info/SetDlgToggle", "wait 6", "press Canvas_UI/SetDlg/CloseBtn");
            // These are the items the pool holds after the first round of sounds.
            var items = UnityEngine.Object.FindObjectsOfType<AudioItem>();
            game.Do("wait 6", "press Canvas_UI/SetDlg/CloseBtn");
            // The same items are found after a second round, so the pool handed out its finished
            // items again rather than adding new ones.
            Assert.Equal(items, UnityEngine.Object.FindObjectsOfType<AudioItem>());
            // The last of those items is playing again after the second close.
            Assert.True(items.Last().audioSource.isPlaying);
        }
    }
}
