// Move between the screens and choose a level on the Map.
using Xunit;

public class MapTests : Play
{
    [Fact]
    public void ChoosingALevelOnTheMapShowsItsGoalAndGoLoadsIt()
    {
        Assert.Contains("[scene] Map", Continue(1, 0, ToLevel1_4));

        Do("click Level1-2");
        var shown = Do("show");
        Assert.Contains("label LevelTitleLbl: 1-2", shown);
        Assert.Contains("label LevelGoalTypeLbl: Defeat Enemies", shown);
        Do("click Level1-3");
        Assert.Contains("label LevelTitleLbl: 1-3", Do("show"));
        Do("click CloseBtn", "wait 1");
        Assert.False(Active("LevelInfo"));

        Do("click Level1-3");
        Assert.Contains("[scene] Loading\n[scene] Level1-3", Do("click GoBtn", "wait 1"));
        Assert.Equal("1-3", GameState.playerStats.LastLevelSelected);
    }

    [Fact]
    public void GroupsAndNavButtonsUnlockByBeatenLevels()
    {
        Continue(1, 0, ToLevel1_4);
        Assert.True(Active("Group1-4"));            // its prerequisite Level1-3 is beaten
        Assert.False(Active("Group1-Boss"));
        Assert.DoesNotContain("button StatsBtn", Do("show"));
        Assert.False(Active("OptionsBtn") || Active("QuitBtn"));

        Do("key Keypad2");                          // debug: Level1-4 ... Level1-7 beaten
        Assert.True(Active("Group1-Boss"));         // shows at once
        Assert.False(Active("Group2-1"));
        Assert.False(Active("StatsBtn"));           // the nav bar checks only when its scene starts

        Do("click SkillsBtn", "wait 1", "click MapBtn", "wait 1");
        Assert.True(Active("StatsBtn") && Active("OptionsBtn") && Active("QuitBtn"));
        Assert.Contains("[scene] Stats", Do("click StatsBtn", "wait 1"));
        Assert.Contains("[scene] Map", Do("click BackBtn", "wait 1"));
        Assert.Equal("", Do("click MapBtn", "wait 1"));   // the open screen's own button does nothing
    }
}
