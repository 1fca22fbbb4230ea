/*
 * Checks saved progress across restarts. Values written through GameData, AppData and UserData
 * come back on the next start, and the save file on disk holds neither key names nor values as
 * plain text. A clear is not undone by a later save, and a first start reads the defaults.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedProgressIsReadBackByANewStartAndIsNotPlainText()
        {
            using var game = new Game();
            GameData._instance.SetInt("MaxPointID", 7);
            AppData.Instance.DiamondNum = UserData._instance.DiamondNum = 4321;
            // Both copies of the diamond count are set before the explicit save.
            AppData.Instance.SaveData();

            game.Restart();

            Assert.Equal(7, GameData._instance.GetInt("MaxPointID"));
            Assert.Equal(4321, AppData.Instance.DiamondNum);
            var saved = File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json"));
            // Neither the key name nor the number appears in the file, so its contents are
            // encoded.
            Assert.DoesNotContain("MaxPointID", saved);
            Assert.DoesNotContain("4321", saved);

            game.Do("press Canvas_UI/Info/MainBtn");
            UserData._instance.CoinNum = 1234;
            game.Restart();
            // Coins set through UserData after leaving the start screen are read back through
            // AppData on the next start.
            Assert.Equal(1234, AppData.Instance.CoinNum);
        }

        [Fact]
        public void ClearedDataIsNotWrittenBackByTheNextSave()
        {
            using var game = new Game();
            GameData._instance.SetInt("MaxPointID", 7);
            // A setting changed after the clear makes a save follow it; the restart shows that
            // this save does not bring the cleared key back.
            GameData._instance.ClearData();
            GameData._instance.SetInt("Music", 1);
            Assert.Equal(0, GameData._instance.GetInt("MaxPointID"));
            game.Restart();
            Assert.Equal(0, GameData._instance.GetInt("MaxPointID"));
        }

        [Fact]
        public void AFirstRunStartsFromTheDefaults()
        {
            using var game = new Game();
            Assert.Equal(0, GameData._instance.GetInt("MaxPointID"));
            Assert.Equal(1, AppData.Instance.curTank);
            // The first two ball levels start at 1 and the other two at 0.
            Assert.Equal(new[] { 1, 1, 0, 0 }, AppData.Instance.ballLv);
            Assert.StartsWith("User_", Game.Get<UnityEngine.UI.Text>("Canvas_UI/CoinObj/MyName").text);
            // A null input decrypts to an empty string instead of failing.
            Assert.Equal("", StringEncryption.DecryptDES(null, "12345678"));
        }
    }
}
