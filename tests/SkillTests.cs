// The bought skills at work in a level - orbiters and harvesters, and the combo.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SkillTests : Play
{
    [Fact]
    public void BoughtOrbitersAndHarvestersCircleTheFocusHurtEnemiesAndBringCellsHome()
    {
        PlayLevel("Level1-5", ToLevel1_4, "StrikeDmg1", "Orbiter", "Harvester");
        var shown = Do("show");
        Assert.Single(Regex.Matches(shown, "orbiter at"));
        Assert.Single(Regex.Matches(shown, "harvester at"));
        var orbiter = Live<Orbiter>().Single().transform;
        Do("wait 1");
        Assert.Equal(150, Vector3.Distance(orbiter.position, Focus.focusPos), 0);   // it circles the Focus

        // A cell left far from the Focus is fetched by the harvester.
        var cell = Spawned<Bean>(() => PoolManager.Instance.SpawnBean(new Vector3(200, 200, 0), 1)).Single();
        Assert.Contains("cell 1 at (200, 200)", Do("show"));
        for (int i = 0; i < 20 && cell.gameObject.activeSelf; i++) Do("wait 1");
        Assert.False(cell.gameObject.activeSelf);
        Do("wait 1");
        Assert.Equal("1", Label("CellsLbl"));

        // An enemy that meets the orbiter is hurt.
        var ring = Spawned<HexRing>(() => PoolManager.Instance.SpawnHexRing(orbiter.position)).Single();
        Do("wait 0.1");
        Assert.InRange(ring.hp, 11, 12);
    }

    // The Baws on screen in Level1-Boss, for a save holding these items, with the Focus invincible: {hp, x, y}.
    int[] Baws(params string[] items)
    {
        PlayLevel("Level1-Boss", ToLevel1_7, items);
        Do("key I", "wait 2");
        return EnemyOnScreen("Baws");
    }

    [Fact]
    public void WithStrikeDoubleAFullStrikeLandsTwiceForSixtyPercentEach()
    {
        var baws = Baws("StrikeDouble");
        var hit = Do("tap " + baws[1] + " " + baws[2], "wait 0.2", "show");
        Assert.Contains("label DmgNumber1: ", hit);                            // a second damage number
        Assert.InRange(baws[0] - EnemyOnScreen("Baws")[0], 2 * 37, 2 * 44);   // twice 60% of a full strike (60 to 72), + 1
    }

    [Fact]
    public void WithHotSpotAStrikeChargedBetween80And90PercentHitsHarderThanAFullOne()
    {
        var baws = Baws("HotSpot");
        Do("tap " + baws[1] + " " + baws[2], "wait 1.7");
        int hp = EnemyOnScreen("Baws")[0];
        Do("tap " + baws[1] + " " + baws[2]);
        Assert.InRange(hp - EnemyOnScreen("Baws")[0], 73, 88);   // 1.2 x (60 to 72), + 1; the charge squared gives 44 to 53
    }

    // The damage a bomb held 230 px to the right of Baws does to it.
    int BombBeside(params string[] items)
    {
        var baws = Baws(items);
        Do("hold " + (baws[1] + 230) + " " + baws[2] + " 1", "wait 1.5");
        return baws[0] - EnemyOnScreen("Baws")[0];
    }

    [Fact]
    public void BombRadiusWidensTheBlastToReachAnEnemyTheSameBombMisses()
    {
        Assert.Equal(0, BombBeside());
        Assert.True(BombBeside("BombRadius") > 0);
    }

    // Rings that a full strike at x, y kills at once.
    void KillRings(int count, int x, int y)
    {
        for (int i = 0; i < count; i++) PoolManager.Instance.SpawnHexRing(new Vector3(x, y, 0));
        TouchManager.currentTaptimer = 2;
        Do("tap " + x + " " + y);
    }

    [Fact]
    public void MoreThanTwentyKillsInARowRaiseTheComboWhichMultipliesDamageAndCellsUntilItsTimeRunsOut()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        var jet = Spawned<Jet>(() => PoolManager.Instance.SpawnJet(new Vector3(1500, 300, 0))).Single();
        KillRings(20, 400, 300);
        Assert.DoesNotContain("Combo", Do("show"));
        Do("wait 2");                                      // within the 2.2 s a kill keeps the combo going
        KillRings(1, 400, 700);
        var shown = Do("show");
        Assert.Contains("label ComboAnnounce: Combo Up", shown);
        Assert.Contains("label ComboCells: Cells 110%", shown);
        Assert.Contains("label ComboDamage: Damage 107%", shown);
        int combo = Strike(jet, 0.25f);
        Do("wait 1");                                      // the strikes' shakes are over; the combo's shake goes on
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);

        Do("wait 1.3");
        Assert.Contains("label ComboAnnounce: Combo Ended", Do("show"));
        Assert.True(Strike(jet, 0.25f) < combo);            // the same strike, now without the 7.5%
    }

    [Fact]
    public void WithStrikeCombo1AKillByAFullStrikeCountsSixTowardTheComboInsteadOfOne()
    {
        PlayLevel("Level1-5", ToLevel1_4, "StrikeCombo1");
        KillRings(3, 400, 300);
        Assert.DoesNotContain("Combo Up", Do("show"));     // 3 x 6 points
        KillRings(1, 400, 700);
        Assert.Contains("label ComboAnnounce: Combo Up", Do("show"));
    }

    [Fact]
    public void WithBarrierCellsADeflectionKillDropsCellsWorthMoreOnlyForThatKill()
    {
        PlayLevel("Level1-5", ToLevel1_4, "BarrierCells");
        System.Func<HexRing> spawn = () => Spawned<HexRing>(() => PoolManager.Instance.SpawnHexRing(new Vector3(400, 300, 0))).SingleOrDefault();
        var ring = spawn();
        ring.hp = 1;
        ring.TakeBarrierDeflectionDamage(300);                  // a barrier threw its bullet back
        Assert.Matches(@"cell 2 at \(400, 300\)", Do("show"));  // 1 + 30%, rounded up
        for (int i = 0; i < 40 && spawn() != ring; i++) { }     // the pool comes round to the same copy
        while (ring.gameObject.activeSelf) Strike(ring, 1);
        Assert.Matches(@"cell 1 at \(400, 300\)", Do("show"));
    }

    [Fact]
    public void WithBombDefenseABombedEnemyStillHurtsTheFocusItReaches()
    {
        PlayLevel("Level4-4", ToLevel4_4, "BombDefense");
        var ring = Spawned<HexRing>(() => PoolManager.Instance.SpawnHexRing3(new Vector3(1150, 486, 0))).Single();
        PoolManager.Instance.SpawnBombCollider(ring.transform.position, 0);
        int hp = GameState.playerStats.hp;
        for (int i = 0; i < 100 && ring.gameObject.activeSelf; i++) Do("wait 0.1");
        Assert.Equal(hp - 1, GameState.playerStats.hp);
    }

    [Fact]
    public void EachComboLevelSpeedsTheComboParticlesUpATenthAndTheTenthAnnouncesComboMax()
    {
        PlayLevel("Level1-6", ToLevel1_5, "StrikeCombo1", "StrikeCombo2");   // a level won by time, not by kills
        Do("key I");
        var particles = Live<Excitement>().Single().exciteParti;
        KillRings(4, 400, 300);
        Assert.Contains("label ComboAnnounce: Combo Up", Do("show"));
        Assert.Equal(1800 * 1.1f, particles.main.startSpeedMultiplier, 1);

        string shown = "";
        for (int i = 0; i < 40 && !shown.Contains("Combo MAX"); i++)
        {
            if (Active("OkayBtn")) Do("click OkayBtn");
            KillRings(8, 400, 300 + i % 2 * 400);
            shown = Do("wait 0.2", "show");
        }
        Assert.Contains("label ComboAnnounce: Combo MAX", shown);
    }
}
