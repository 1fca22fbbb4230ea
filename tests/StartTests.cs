/*
 * Checks that a fresh game logs its 99% loading step, builds Game5 and activates a scene whose
 * Canvas_UI can be found.
 */
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadingProgressReachesTheSceneActivation()
        {
            using var game = new Game();
            Assert.Contains("玩命加载中99%...", game.Log.ToString());
            Assert.True(Game5.Built);
            Assert.NotNull(GameObject.Find("Canvas_UI"));
        }
    }
}
