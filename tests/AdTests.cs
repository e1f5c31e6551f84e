/*
 * Shows the finish-win ad once watched and once stopped early, expecting 200 coins after both
 * shows and two movie-change events.
 */
using Heyzap;
using Xunit;

public class AdTests : SceneTest
{
    [Fact]
    public void AWatchedVideoPaysAndAStoppedOneDoesNot()
    {
        int changes = 0;
        HeyzapManager.MovieChange counted = () => changes++;
        HeyzapManager.onMovieChanged += counted;
        try
        {
            HeyzapManager.instance.Show(WindowType.FinishWin);
            Assert.Equal(200, Player.instance.coin);
            HZIncentivizedAd.viewerStopsEarly = true;
            HeyzapManager.instance.Show(WindowType.FinishWin);
            Assert.Equal(200, Player.instance.coin);
            Assert.Equal(2, changes);
        }
        finally
        {
            // The event is static, so the handler is removed even when an assert fails; otherwise
            // it would keep counting in later tests.
            HeyzapManager.onMovieChanged -= counted;
        }
    }
}
