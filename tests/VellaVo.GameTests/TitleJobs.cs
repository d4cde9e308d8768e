using GameStates;
using Xunit;

namespace VellaVo.GameTests
{
    public partial class GameJobs
    {
        [Fact]
        public void J13z_Nav()
        {
            GameRun.ToOverview();
            Assert.IsType<OverlayOverviewMode>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
            GameRun.ToTitle();
            Assert.IsType<TitleScreen>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
            GameRun.ToOverview();
            Assert.IsType<OverlayOverviewMode>(GameRun.OnGame(() => StateManager.GetTopMostPanel()));
        }
    }
}
