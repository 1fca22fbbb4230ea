using Xunit;

namespace Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ConfigListLoadsEveryTableForTheRowsTheCodeAsksFor()
        {
            using var game = new Game();
            var c = ConfigList._instance;
            // The counts are the row counts of the shipped tables; a table that gains or loses
            // rows fails here until its count is changed.
            Assert.Equal(47, c.RoleConfig._RoleInfo.Count);
            Assert.False(string.IsNullOrEmpty(c.RoleConfig.GetInfo(46).Name));
            Assert.Equal(21, c.RoadConfig._roadInfo.Count);
            // GetInfo(20) must return the row whose Index is 20, the last of the 21 rows.
            Assert.Equal(20, c.RoadConfig.GetInfo(20).Index);
            Assert.True(c.LevelConfig._LevelInfo.Count > 1);
            Assert.Equal(12, c.JumpConfig._JumpInfo.Count);
            Assert.NotEmpty(c.CollectRoadNameConfig.GetInfo(0).collectRoad);
            Assert.NotEmpty(c.LettersRoadNameConfig.GetInfo(0).lettersRoad);
            Assert.NotEmpty(c.RankingNameConfig._RankingNameInfo);
            Assert.True(c.IncreaseSpeedConfig.GetInfo(12).PlayerSpeed > c.IncreaseSpeedConfig.GetInfo(0).PlayerSpeed);
            Assert.True(c.DaTiaoBan._daTiaoInfo[0].SpeedVal > 0);
        }
    }
}
