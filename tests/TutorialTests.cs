// A tutorial level teaches one control, pauses under its prompts and opens the next one after set hits.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TutorialTests : Play
{
    [Fact]
    public void Level1_1RefusesBarrierAndBombAndPromptsForCellsAfterTheEleventhStrikeHit()
    {
        Start();
        Do("click NewGameBtn", "wait 1");
        var prompt = Do("show");
        Assert.Contains("label InstructionsTxt: Tap enemies to protect your base in the center.", prompt);
        Assert.Equal(prompt, Do("wait 1", "show"));                 // the game stands still under the prompt
        Do("click OkayBtn");
        Assert.False(Active("TutPanel"));
        Assert.Equal(2, Regex.Matches(Do("swipe 300 300 700 500", "hold 300 300 1.5"), @"\[sound\] cantUseSkill").Count);

        int hits = 0;
        string heard = "";
        while (!heard.Contains("[sound] positive") && hits < 20)    // the tutorial's chime comes with the cells prompt
        {
            var enemy = EnemiesOnScreen().FirstOrDefault();
            heard = Do(enemy == null ? "wait 0.5" : "tap " + enemy);
            hits += Regex.Matches(heard, @"\[sound\] tap\d").Count;  // a strike that lands sounds tap1..tap4
        }
        Assert.Equal(11, hits);
        Assert.Contains("label InstructionsTxt: Tap to collect cells dropped from defeated enemies.", Do("wait 1", "show"));
    }

    [Fact]
    public void BeforeLevel1_4IsBeatenALowFocusIsRefilledAndTheLevelGoesOn()
    {
        Continue(1, 0, new[] { "Level1-1" });                       // on to Level1-2, left undefended
        string shown = "";
        for (int i = 0; i < 200 && !shown.Contains("Keep trying!"); i++)
        {
            if (Active("OkayBtn")) Do("click OkayBtn");
            shown = Do("wait 0.5", "show");
        }
        Assert.Contains("label Announcement: Keep trying!", shown);
        Assert.Contains("player hp 40/40", Do("wait 0.3", "show"));
        Assert.False(Active("LevelOutcomeScreen"));
    }

    [Fact]
    public void BeforeLevel1_4IsBeatenAHitThatEmptiesTheFocusAtOnceIsRefilledToo()
    {
        Continue(1, 0, new[] { "Level1-1" });
        Do("click OkayBtn", "wait 1");
        Live<FocusShield>().Single().AdjustPlayerstatsHp(-GameState.playerStats.hp);
        if (Active("OkayBtn")) Do("click OkayBtn");                // the first hit's prompt on the life bar
        Assert.Contains("label Announcement: Keep trying!", Do("wait 0.5", "show"));
        Assert.Contains("player hp 40/40", Do("wait 0.3", "show"));
        Assert.False(Active("LevelOutcomeScreen"));
        var enemy = EnemiesOnScreen().First();
        Assert.Contains("[sound] tap", Do("wait 2", "tap " + enemy));   // strikes still land
    }
}
