// The four boss levels, and the Win scene after the last one.
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    [Fact]
    public void StrikingBawsLowersItsBarAndBeatingItWinsTheLevel()
    {
        Enter("Level1-Boss");
        var baws = Live<Baws>().Single();
        Assert.Contains("slider BossHPBar: 1\n", Do("show"));
        Fight(() => baws.hp < baws.maxHp, "Baws");
        Assert.Matches(@"slider BossHPBar: 0\.9\d*\n", Do("show"));

        for (int i = 0; i < 3000 && baws.hp > 20; i++) baws.TakeTapDamage();   // the strike's own damage, to keep it short
        Fight(() => !baws.gameObject.activeSelf, "Baws");
        var end = Do("wait 3.5", "show");
        Assert.Contains("label OutcomeText: Victory!", end);
        Assert.DoesNotContain("enemy Baws", end);
        Assert.Contains("Level1-Boss", GameState.playerStats.LevelsBeaten);
    }

    [Fact]
    public void SplitterFormsHandOverAndOnlySplitter3sDeathWinsThenTheWinSceneLeadsToTheMap()
    {
        Enter("Level4-Boss");
        Beat<Splitter1>();
        var next = Do("wait 4", "show");
        Assert.Contains("enemy Splitter2 hp 1500/1500", next);
        Assert.DoesNotContain("enemy Splitter1", next);
        Assert.DoesNotContain("OutcomeText", next);

        // Its wave cleared (by the strike's damage), Splitter2 splits in two; then it falls.
        for (int i = 0; i < 80 && !Active("Splitter2pt2"); i++)
        {
            Do("wait 0.5");
            foreach (var add in Live<Enemy>().Where(e => !(e is Boss))) Beat(add);
        }
        Assert.Contains("enemy Splitter2pt2", Do("show"));
        Beat<Splitter2>();
        next = Do("wait 4", "show");
        Assert.Contains("enemy Splitter3 hp 2000/2000", next);
        Assert.DoesNotContain("enemy Splitter2", next);
        Assert.DoesNotContain("OutcomeText", next);

        Beat<Splitter3>();
        Assert.Contains("label OutcomeText: Victory!", Do("wait 3.5", "show"));
        Assert.Contains("[scene] Win", Do("wait 2", "click ContinueBtn", "wait 1"));
        Assert.Contains("[scene] Map", Do("click MapBtn", "wait 1"));
    }

    [Fact]
    public void BastionsShotgunPelletsLeaveTowardTheFocus()
    {
        Enter("Level3-Boss");
        var from = new Vector3(300, 900, 0);
        var pellet = Spawned<ShotgunPellet>(() => PoolManager.Instance.SpawnShotgunBundle(from)).Single();
        Do("wait 0.5");
        Vector3 flown = pellet.transform.position - from, toFocus = Focus.focusPos - from;
        Assert.InRange(Mathf.Atan2(flown.y, flown.x) - Mathf.Atan2(toFocus.y, toFocus.x), -0.035f, 0.035f);   // 2 degrees
    }

    [Fact]
    public void BawsTakesUpItsRoutinesAgainWhenItIsDisabledAndEnabled()
    {
        Enter("Level1-Boss");
        var baws = Live<Baws>().Single();
        Do("wait 3");
        baws.gameObject.SetActive(false);
        baws.gameObject.SetActive(true);
        Do("wait 0.5");
        Assert.Contains("slider BossTimeBar", Do("show"));   // it reappears and times its next attack
    }

    [Fact]
    public void OrberSendsWavesInTheOrderOrbPhase()
    {
        Enter("Level2-Boss");
        var orber = Live<Orber>().Single();
        foreach (var orb in orber.orbs) Beat(orb);          // the resistance orbs fall: an 8 s stun, then the order orbs
        Assert.NotEmpty(Spawned<WallBouncer>(() => Do("wait 9")));   // the level's own waves bring only rings
    }

    // As a new player: New Game, the tutorial level won by debug key T, Continue to the Map, every level opened in the
    // Debug room, then the level chosen and started, the Focus made invincible (debug key I) to give time.
    void Enter(string level)
    {
        Start();
        Do("click NewGameBtn", "wait 1", "click OkayBtn", "key T", "wait 5", "click ContinueBtn", "wait 1",
            "click DebugBtn", "wait 1", "click BeatAllBtn", "click BackBtn", "wait 1",
            "click " + level, "click GoBtn", "wait 1", "key I");
    }

    // Brings a form down through the strike's own damage.
    static void Beat<T>() where T : Enemy
    {
        var form = Live<T>().Single();
        Beat(form);
        Assert.False(form.gameObject.activeSelf);
    }
}
