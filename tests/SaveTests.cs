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
            AppData.Instance.SaveData();

            game.Restart();

            Assert.Equal(7, GameData._instance.GetInt("MaxPointID"));
            Assert.Equal(4321, AppData.Instance.DiamondNum);
            var saved = File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json"));
            Assert.DoesNotContain("MaxPointID", saved);
            Assert.DoesNotContain("4321", saved);
        }

        [Fact]
        public void AFirstRunStartsFromTheDefaults()
        {
            using var game = new Game();
            Assert.Equal(0, GameData._instance.GetInt("MaxPointID"));
            Assert.Equal(1, AppData.Instance.curTank);
            Assert.Equal(new[] { 1, 1, 0, 0 }, AppData.Instance.ballLv);
            Assert.Equal("", StringEncryption.DecryptDES(null, "12345678"));
        }
    }
}
