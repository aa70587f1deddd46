// Buy skills in the Store, and see them take effect.
using System.Linq;
using Xunit;

public class StoreTests : Play
{
    [Fact]
    public void BoughtSkillsSpendPointsUnlockNeighboursShowOnStatsAndStayAfterContinue()
    {
        Continue(1, 0, ToLevel1_5);
        // The points come from GetRichBtn on the debug screen; StrikeBase stays disabled until a
        // neighbouring skill is owned.
        Do("click DebugBtn", "wait 1", "click GetRichBtn", "click BackBtn", "wait 1", "click SkillsBtn", "wait 1");
        Assert.Contains("button StrikeBase disabled", Do("show"));

        Do("click StrikeDmg1", "click BuyBtn", "wait 1");
        // Each purchase here costs one point: 4 after the first buy, 3 after the second.
        Assert.Equal(4, GameState.playerStats.skillPoints);
        Assert.Contains("label SkillPts: 4", Do("show"));
        Do("click StrikeBase", "click BuyBtn", "wait 1");   // a neighbour, now unlocked
        Assert.Equal(3, GameState.playerStats.skillPoints);

        var owned = Do("click StrikeDmg1", "show");
        Assert.Contains("label ItemDesc: Your strike hits 25% harder.", owned);
        Assert.Contains("label Explanation: You already know\\nthis skill", owned);
        // Buying an owned skill again is refused: the points stay at 3 and the inventory stays at
        // two.
        Do("click BuyBtn");
        Assert.Equal(3, GameState.playerStats.skillPoints);
        Assert.Equal(2, GameState.playerStats.Inventory.Count);

        Assert.Contains("label baseDmg: 3", Do("click StatsBtn", "wait 1", "show"));
        Assert.Contains("[quit]", Do("click QuitBtn"));

        Continue();
        // Skills keeps purchase order, and both the skills and the remaining points survive a new
        // run on the same save.
        Assert.Equal(new[] { "StrikeDmg1", "StrikeBase" }, GameState.playerStats.Skills);
        Assert.Equal(3, GameState.playerStats.skillPoints);
        Assert.False(Active("PowersBG"));
    }

    [Fact]
    public void OnlyTheStartingSlotAndNeighboursOfOwnedSkillsCanBeChosen()
    {
        Continue(1, 0, ToLevel1_4, "StrikeDmg1");
        var shown = Do("click SkillsBtn", "wait 1", "show");
        Assert.Contains("button StrikeBase enabled", shown);     // next to the owned StrikeDmg1
        Assert.Contains("button StrikeCharge disabled", shown);  // two slots away

        Do("click StrikeBase");
        // With zero points, the explanation replaces the buy button, which stays hidden even for
        // an enabled slot.
        Assert.Contains("label Explanation: You don't have any skill points", Do("show"));
        Assert.False(Active("BuyBtn"));
    }

    [Fact]
    public void TheWalkthroughShowsOnTheFirstVisitOnlyAndGrantsTheTutorialSkillOnce()
    {
        Continue(1, 0, ToLevel1_5);
        Do("click SkillsBtn", "wait 1");
        Assert.True(Active("TutorialScreens"));
        // The walkthrough closes after three Next clicks; returning through the map does not bring
        // it back in the same run.
        Do("click TutorialNextBtn", "click TutorialNextBtn", "click TutorialNextBtn");
        Assert.False(Active("TutorialScreens"));
        Do("click MapBtn", "wait 1", "click SkillsBtn", "wait 1");
        Assert.False(Active("TutorialScreens"));

        Do("click QuitBtn");
        Continue();
        // After a restart, TutSkill is the only inventory entry, so the second visit to the store
        // did not grant it again.
        Assert.Equal(new[] { "TutSkill" }, GameState.playerStats.Inventory.Select(i => i.name));
    }
}
