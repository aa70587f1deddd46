// A new game is saved as its levels are won, and a new run continues it where the progress says.
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void ANewGameIsSavedAsItsLevelsAreWonAndContinueGoesOnToTheNextLevel()
    {
        Start();
        Assert.Contains("button ContinueBtn disabled", Do("show"));
        Assert.Contains("[scene] Loading\n[scene] Level1-1", Do("click NewGameBtn", "wait 1"));
        Do("click OkayBtn", "key W", "wait 5", "click ContinueBtn", "wait 3");   // debug win; the outcome screen moves on
        Do("click OkayBtn", "key W", "wait 5");
        int cells = GameState.playerStats.totalBeans;

        Assert.Contains("[scene] Loading\n[scene] Level1-3", Continue());       // a new run on the same folder
        Assert.Equal(new[] { "Level1-1", "Level1-2" }, GameState.playerStats.LevelsBeaten);
        Assert.True(cells > 0);
        Assert.Equal(cells, GameState.playerStats.totalBeans);
    }
}
