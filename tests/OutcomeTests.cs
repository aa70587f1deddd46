// Win or lose a level, the outcome screen (cells into skill points, Continue, Retry, Back) and the pause.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks what ends a level and what follows it by driving the game only through Play's typed
/// commands and the statics they change. Each test writes a save with the levels beaten up to the
/// one it needs, enters that level from the Map, then plays it by tapping enemies through Fight or
/// ends it at once with debug keys (K brings "You Lose.", W brings "Victory!"). The field
/// savedCells is read by Continue when it writes the save, so it has to be set before PlayLevel.
/// </summary>
public class OutcomeTests : Play
{
    /// <summary>
    /// Every level through Level1-Boss, the list the Level2 levels need in the save.
    /// </summary>
    static readonly string[] ToLevel2_1 = ToLevel1_7.Concat(new[] { "Level1-Boss" }).ToArray();

    [Fact]
    public void WinAndLoseShowTheOutcomeCellsBecomeSkillPointsPauseStopsPlayAndTheProgressIsSaved()
    {
        // Written as TotalBeans beside CellsTilSkillPoint 400, so a loss that keeps even one cell
        // passes the threshold.
        savedCells = 399;
        PlayLevel("Level1-5", ToLevel1_4);
        Fight(() => UIManager.beansThisPlay >= 5);
        Do("click PauseBtn");
        // Enemy positions on screen; if the list is the same after 5 s paused, nothing moved.
        var still = EnemiesOnScreen();
        Assert.Contains("label PausedLbl: Paused", Do("wait 5", "show"));
        Assert.Equal(still, EnemiesOnScreen());
        Do("click ResumeBtn", "wait 1");
        Assert.NotEqual(still, EnemiesOnScreen());

        int cells = UIManager.beansThisPlay;
        var lost = Do("key K", "wait 5", "show");
        Assert.Contains("label OutcomeText: You Lose.", lost);
        Assert.Contains("label CellsLossTxt: 60% of cells lost", lost);
        Assert.Contains("button RetryBtn enabled", lost);
        // The loss takes (int)(cells * 0.6f), rounded down: 7 cells lose (int)4.2 = 4 and keep 3.
        int kept = cells - (int)(cells * 0.6f);
        Assert.Equal(kept, UIManager.beansThisPlay);
        Assert.Equal(1, GameState.playerStats.skillPoints);             // 399 + the kept cells passed 400
        // The remainder past 400 carries on: with 3 kept, 399 + 3 - 400 = 2.
        Assert.Equal(399 + kept - 400, GameState.playerStats.totalBeans);
        // The label counts toward 800 in all: 800 - 399 - 3 = 398, the same as 400 - 2.
        Assert.Contains("label CellsTilSkillPt: " + (800 - 399 - kept), lost);
        Assert.Contains("[scene] Loading\n[scene] Level1-5", Do("click RetryBtn", "wait 3"));
        Assert.Contains("[scene] Map", Do("key K", "wait 5", "click BackBtn", "wait 3"));

        Do("click Level1-5", "click GoBtn", "wait 3", "key W", "wait 5");
        var won = Do("show");
        Assert.Contains("label OutcomeText: Victory!", won);
        Assert.Contains("label KillsText: " + UIManager.killsThisPlay, won);
        Assert.Contains("label MinutesText: 00", won);
        Assert.Contains("button ContinueBtn enabled", won);
        Assert.Contains("[scene] Store", Do("click ContinueBtn", "wait 3"));

        // Kept before Continue, whose Start replaces GameState.playerStats, so the values reloaded
        // from the save the game wrote can be compared with those it held in memory.
        var progress = GameState.playerStats;
        Continue();
        Assert.Contains("Level1-5", GameState.playerStats.LevelsBeaten);
        Assert.Equal(progress.totalBeans, GameState.playerStats.totalBeans);
        Assert.Equal(1, GameState.playerStats.skillPoints);
    }

    [Fact]
    public void AKillLevelCountsItsKillsDownAndIsWonByTheLast()
    {
        PlayLevel("Level1-1", ToLevel1_4);
        Fight(() => UIManager.killsThisPlay >= 9);
        var shown = Do("show");
        Assert.Contains("label WinConditNumber: " + (10 - UIManager.killsThisPlay) + "/10", shown);
        Assert.Contains("label Announcement: 5 enemies left", shown);
        Assert.False(UIManager.victory);
        Fight(() => UIManager.victory);
        Assert.Contains("label OutcomeText: Victory!", Do("wait 5", "show"));
        Assert.Contains("Level1-1", GameState.playerStats.LevelsBeaten);
    }

    [Fact]
    public void ASurviveLevelIsWonWhenItsTimeRunsOut()
    {
        PlayLevel("Level1-6", ToLevel1_5);
        // At 60 s the label gives 30 seconds left, so the level runs about 90 s; the checks after
        // 26 more seconds and after 8 more fall on either side of its end.
        Do("key I", "wait 60");
        var shown = Do("show");
        Assert.Contains("label GoalTitle: Survive", shown);
        Assert.Contains("label Announcement: 30 seconds left", shown);
        Do("wait 26");
        Assert.False(UIManager.victory);
        var won = Do("wait 8", "show");
        Assert.Contains("label OutcomeText: Victory!", won);
        // The outcome shows the whole 90 s as 01:30.
        Assert.Contains("label MinutesText: 01", won);
        Assert.Contains("label SecondsText: 30", won);
    }

    [Fact]
    public void ACollectLevelCountsTheCellsThatReachTheFocus()
    {
        PlayLevel("Level1-7", ToLevel1_5);
        Do("key I");
        Fight(() => UIManager.killsThisPlay > 0);
        // A cell counts only when it reaches the Focus, not when its enemy dies.
        Assert.Equal(0, UIManager.beansThisPlay);                       // its cells are still on their way
        Assert.Contains("label WinConditNumber: 100", Do("show"));
        Do("wait 1.5");
        Assert.True(UIManager.beansThisPlay > 0);
        Assert.Contains("label WinConditNumber: " + (100 - UIManager.beansThisPlay), Do("show"));
        Fight();
        Assert.True(UIManager.beansThisPlay >= 100);
        Assert.Contains("label OutcomeText: Victory!", Do("wait 5", "show"));
    }

    [Fact]
    public void AWavesLevelIsWonByClearingItsWaves()
    {
        PlayLevel("Level2-6", ToLevel2_1, Enumerable.Repeat("StrikeDmg1", 64).ToArray());   // a strike of 1020: every tap kills
        Do("key I");
        Assert.Contains("label WinConditNumber: 10", Do("show"));        // the Map's "10 Waves"
        // Five waves left of ten means the sixth has been announced.
        Fight(() => SequentialWaves.wavesLeft == 5);
        var shown = Do("show");
        Assert.Contains("label Announcement: Wave 6", shown);
        Assert.Contains("label WinConditNumber: 5", shown);
        Fight();
        var won = Do("wait 5", "show");
        Assert.Contains("label Announcement: Wave 10", won);
        Assert.Contains("label OutcomeText: Victory!", won);
    }

    [Fact]
    public void ContinueFollowsTheTutorialChainThenTheBossThenTheStoreOrTheMap()
    {
        Start();
        // A new game opens on the tutorial level; winning it there makes Continue go to the next
        // level in the chain, Level1-2.
        Do("click NewGameBtn", "wait 3", "click OkayBtn", "key W", "wait 5");
        Assert.Contains("[scene] Level1-2", Do("click ContinueBtn", "wait 3"));

        PlayLevel("Level1-1", ToLevel1_4);
        Do("wait 1", "click OkayBtn", "key W", "wait 5");
        Assert.Contains("[scene] Map", Do("click ContinueBtn", "wait 3"));   // already beaten: no chain
        Continue(1, 1, ToLevel1_4);                                          // a skill point to spend
        Do("click Level1-3", "click GoBtn", "wait 3", "click OkayBtn", "key W", "wait 5");
        Assert.Contains("[scene] Store", Do("click ContinueBtn", "wait 3"));
        Do("click MapBtn", "wait 1", "click DebugBtn", "wait 1", "click BeatAllBtn", "click BackBtn", "wait 1");
        // BeatAllBtn opened every level, so the last boss can be entered; winning it makes
        // Continue open the Win scene.
        Do("click Level4-Boss", "click GoBtn", "wait 3", "key W", "wait 5");
        Assert.Contains("[scene] Win", Do("click ContinueBtn", "wait 3"));
    }
}
