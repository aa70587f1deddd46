// Play a level - the waves come, strikes, barriers and bombs beat them, cells go to the Focus, and enemies
// that reach the Focus hurt it.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
    float Fuel()
    {
        return float.Parse(Label("BarrierFuelLabel").Replace("Barrier: ", ""), CultureInfo.InvariantCulture);
    }

    int Cells()
    {
        return int.Parse(Label("CellsLbl"));
    }

    [Fact]
    public void StrikesBarriersAndBombsBeatTheWavesCellsGoHomeAndEnemiesHurtTheFocus()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        Do("wait 4");
        Assert.Contains("enemy HexRing hp 15/15", Do("show"));

        // A barrier across the jet's line of fire costs fuel, breaks its bullet and throws the damage back at the jet.
        var jet = EnemyOnScreen("Jet");
        Assert.Equal(40, jet[0]);
        var jetAt = new Vector2(jet[1], jet[2]);
        var path = jetAt + (new Vector2(960, 540) - jetAt).normalized * 150;
        string swipe = "swipe " + (int)path.x + " " + (int)path.y + " " + (int)(path.x + 120) + " " + (int)path.y;
        Do(swipe);
        Assert.InRange(Fuel(), 2f, 2.1f);
        Do("wait 2");
        Assert.InRange(EnemyOnScreen("Jet")[0], 30, 35);
        // Swiping on spends the fuel; then a barrier is grey and costs nothing.
        float left;
        int swipes = 0;
        do left = Fuel(); while (!Do(swipe).Contains("[sound] barrierFailed") && ++swipes < 5);
        Assert.Equal(3, swipes);
        Assert.True(left < 1);
        Assert.True(Fuel() >= left);

        // A held finger drops a bomb that hurts the enemies around it.
        jet = EnemyOnScreen("Jet");
        Do("hold " + jet[1] + " " + jet[2] + " 1", "wait 1");
        Assert.InRange(jet[0] - EnemyOnScreen("Jet")[0], 10, 16);

        // A full strike kills a ring; one charged for half a second (a quarter of the bar) hits 1/16 as hard.
        var ring = EnemyOnScreen("HexRing");
        Assert.Contains("[sound] enemyExplosion", Do("tap " + ring[1] + " " + ring[2]));
        Do("wait 0.5");
        jet = EnemyOnScreen("Jet");
        Do("tap " + jet[1] + " " + jet[2]);
        Assert.InRange(jet[0] - EnemyOnScreen("Jet")[0], 5, 6);

        // Strikes kill the jet; its cell drops where it died and the strike sends it to the Focus.
        string killed = "";
        while (!killed.Contains("[sound] enemyExplosion") && (jet = EnemyOnScreen("Jet")) != null)
            killed = Do("wait 1", "tap " + jet[1] + " " + jet[2]);
        Assert.Contains("cell 1 at", Do("show"));
        int cells = Cells();
        Do("wait 1");
        Assert.Equal(cells + 1, Cells());

        // An enemy that reaches the Focus hurts it and drops a cell there, which a bomb sends home.
        string[] cell = null;
        for (int i = 0; i < 30 && cell == null; i++)
            cell = System.Text.RegularExpressions.Regex.Matches(Do("wait 1", "show"), @"cell 1 at \((\d+), (\d+)\)").Select(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).FirstOrDefault();
        Assert.True(int.Parse(Label("HpLabel")) < 40);
        cells = Cells();
        Do("hold " + cell[0] + " " + cell[1] + " 1", "wait 2");
        Assert.True(Cells() > cells);
    }

    [Fact]
    public void ABarrierCostsAFuelThatRechargesToTheMaximum()
    {
        PlayLevel("Level1-5", ToLevel1_4, "MaxBarrierFuel", "BarrierRechargeRate");   // max 4, +0.5 a second
        Assert.Equal("Barrier: 4", Label("BarrierFuelLabel"));
        Do("swipe 300 300 450 300");
        float fuel = TouchManager.barrierFuel;
        Assert.InRange(fuel, 3f, 3.1f);
        Do("wait 1");
        Assert.Equal(fuel + 0.5f, TouchManager.barrierFuel, 3);
        Do("wait 2");
        Assert.Equal(4f, TouchManager.barrierFuel);
    }

    [Fact]
    public void ABombedEnemyIsSlowedAndTakesMoreDamageUntilTheStatusEnds()
    {
        PlayLevel("Level1-7", ToLevel1_5.Concat(new[] { "Level1-6" }).ToArray(), "BombSlow", "BombVulnerable");
        var walker = Spawned<Walker>(() => PoolManager.Instance.SpawnWalker(new Vector3(300, 800, 0))).Single();
        int plain = Strike(walker, 0.25f);

        PoolManager.Instance.SpawnBombCollider(walker.transform.position, 0);
        Do("wait 0.1");
        Assert.Equal(50 * (1 - 0.35f), walker.speed, 3);    // slowed by 25% + 10%
        Assert.InRange(Strike(walker, 0.25f) - plain, 3, 5); // 25% more (15% + 10%) of about 16

        Do("wait 2.5");                                    // the status lasts 2 + 0.5 s
        Assert.Equal(50, walker.speed);
        Assert.Equal(plain, Strike(walker, 0.25f));
    }

    [Fact]
    public void AHitFlashesTheEnemyAlsoWhenThePoolBringsItBackAfterItDied()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        System.Func<HexRing> spawn = () => Spawned<HexRing>(() => PoolManager.Instance.SpawnHexRing(new Vector3(400, 300, 0))).SingleOrDefault();
        var ring = spawn();
        Strike(ring, 1);
        for (int i = 0; i < 40 && spawn() != ring; i++) { }        // the pool comes round to the same copy
        Strike(ring, 0.1f);
        var sprite = ring.GetComponent<tk2dSprite>();
        Assert.Contains(Enumerable.Range(0, 6).Select(i => { Do("wait 0.05"); return sprite.color.a; }), a => a < 1);
    }

    [Fact]
    public void ACellDriftingIntoASideWallAtAnAngleBouncesOffItAndKeepsItsClimb()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        var cell = Spawned<Bean>(() => PoolManager.Instance.SpawnBean(new Vector3(40, 300, 0), 1)).Single();
        cell.direction = new Vector2(-0.6f, 0.8f);
        Do("wait 2");
        Assert.Equal(new Vector2(0.6f, 0.8f), cell.direction);
    }

    [Fact]
    public void AMedicKilledOnItsWayAndTheSwarmersMoveAtTheirOwnSpeedAlsoWhenThePoolBringsThemBack()
    {
        PlayLevel("Level4-4", ToLevel4_4);
        var medic = Spawned<Medic>(() => PoolManager.Instance.SpawnMedic(new Vector3(300, 300, 0))).Single();
        Do("wait 0.1");
        while (medic.gameObject.activeSelf) Strike(medic, 1);
        for (int i = 0; i < 40 && !medic.gameObject.activeSelf; i++)   // the pool comes round to the same copy
        {
            PoolManager.Instance.SpawnMedic(new Vector3(300, 300, 0));
            Do("wait 0.02");
        }
        var at = medic.transform.position;
        Do("wait 0.1");
        Assert.InRange(Vector3.Distance(at, medic.transform.position), 15, 25);   // 200 a second

        PlayLevel("Level1-5", ToLevel1_4);
        var swarm = Spawned<SwarmManager>(() => PoolManager.Instance.SpawnSwarm(new Vector3(1500, 300, 0))).Single();
        Do("wait 1.5");
        var swarmer = swarm.swarmArray[0].transform;
        at = swarmer.localPosition;
        Do("wait 0.1");
        Assert.InRange(Vector3.Distance(at, swarmer.localPosition), 15, 25);      // 200 a second, beside the leader
    }

    [Fact]
    public void ABombSlowsAnAbsorberAlsoOnItsWayBackFromAWall()
    {
        PlayLevel("Level4-4", ToLevel4_4, "BombSlow");
        var absorber = Spawned<Absorber>(() => PoolManager.Instance.SpawnAbsorber(new Vector3(200, 500, 0))).Single();
        for (int i = 0; i < 30 && absorber.speed > 0; i++) Do("wait 0.1");    // the left wall turns it
        PoolManager.Instance.SpawnBombCollider(absorber.transform.position, 0);
        Do("wait 0.1");
        Assert.Equal(-8000 * (1 - 0.35f), absorber.speed, 0);                  // slowed by 25% + 10%
        Do("wait 2.5");
        Assert.Equal(-8000, absorber.speed);                                  // and on its way still when the status ends
    }

    [Fact]
    public void ABawsBulletToldToDieSilentlyLeaves()
    {
        PlayLevel("Level1-Boss", ToLevel1_7);
        var bullet = Spawned<BawsBullet>(() => PoolManager.Instance.SpawnBawsBullet(new Vector3(300, 800, 0))).Single();
        bullet.Dead(true);
        Assert.False(bullet.gameObject.activeSelf);
    }

    // A late level, every level beaten, the Focus made invincible (debug key I) to give time.
    void PlayLate(string level)
    {
        PlayLevel(level, Pools.Levels.ToArray());
        Do("key I");
    }

    [Fact]
    public void ADrainerKilledOnItsWayInLeavesTheDrainOfOneAtTheShield()
    {
        PlayLate("Level4-7");
        Assert.Single(Spawned<Drainer>(() => PoolManager.Instance.SpawnDrainer(new Vector3(1160, 486, 0))));   // it reaches the shield
        Do("wait 1.5");
        float drained = TouchManager.fuelRechargeRate;
        Assert.True(drained < GameState.playerStats.barrierRechargeRate);
        Beat(Spawned<Drainer>(() => PoolManager.Instance.SpawnDrainer(new Vector3(200, 900, 0))).Single());
        Assert.Equal(drained, TouchManager.fuelRechargeRate);
        Assert.True(Active("Drain Waves"));
    }

    [Fact]
    public void AMuddlerThatFindsThePlayerAlreadyConfusedKeepsItsHealth()
    {
        PlayLate("Level4-7");
        var muddlers = Spawned<Muddler>(() => { PoolManager.Instance.SpawnMuddler(new Vector3(300, 300, 0)); PoolManager.Instance.SpawnMuddler(new Vector3(1600, 800, 0)); });
        Assert.Equal(2, muddlers.Length);
        for (int i = 0; i < 200; i++)
        {
            Do("wait 0.1");
            Assert.All(muddlers.Where(m => m.gameObject.activeSelf), m => Assert.True(m.hp > 0));
        }
    }

    [Fact]
    public void AThiefBackFromThePoolCarriesNoCellFromItsLastLife()
    {
        PlayLate("Level4-7");
        System.Func<Thief> spawn = () => Spawned<Thief>(() => PoolManager.Instance.SpawnThief(new Vector3(200, 900, 0))).SingleOrDefault();
        var thief = spawn();
        var cell = Spawned<Bean>(() => PoolManager.Instance.SpawnBean(thief.transform.position, 1)).Single();
        Do("wait 0.1");
        Assert.True(cell.captured);
        Beat(thief);
        // From here nothing else is in play: the other enemies go silently (no cells) and the cells go home.
        System.Action clear = () =>
        {
            foreach (var enemy in Live<Enemy>().Where(e => e != thief)) enemy.Dead(true);
            foreach (var bean in ArsenalSpawner.Beans.ToList()) bean.GoToFocus();
            Do("wait 0.5");
        };
        for (int i = 0; i < 4; i++) clear();
        for (int i = 0; i < 4 && spawn() != thief; i++) clear();
        for (int i = 0; i < 35; i++) clear();                 // past the 17 s at which it flashes if it carries a cell
        Assert.True(thief.gameObject.activeSelf);
        Assert.False(thief.GetComponent<FlashTK2D>().flashing);
    }

    [Fact]
    public void ADamageNumberGoesBackToItsOwnPoolOnce()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        Do("wait 2");
        var numbers = GameObject.FindGameObjectWithTag("DmgTxtPool").GetComponent<Pool>();
        var at = new Vector3(0.5f, 0.5f, 10);
        PoolManager.Instance.SpawnDmgNum(at, 30, Color.white);
        PoolManager.Instance.SpawnFocusDmgNum(at, 5, Color.red);
        Do("wait 1");
        PoolManager.Instance.SpawnDmgNum(at, 30, Color.white);
        Do("wait 1.1");                                    // the first two are done, the last one is still up
        Assert.Equal(Live<DmgNumber>().Count(d => !d.isFocusDamageNumber), numbers.currentActiveObjs);
    }

    [Fact]
    public void AFullPoolDropsASpawnItCannotPlace()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        // With the ring pool full but for one copy, two spawns in one frame: one takes the copy, the other is dropped
        // and does not come later where it was asked for.
        var rings = PoolManager.Instance.hexRingPool;
        for (int i = 0; i < 60 && rings.currentActiveObjs < rings.maxObjs; i++)
        {
            PoolManager.Instance.SpawnHexRing(new Vector3(300, 300, 0));
            Do("wait 0.02");
        }
        Strike(Live<HexRing>()[10], 1);
        PoolManager.Instance.SpawnHexRing(new Vector3(1700, 900, 0));
        PoolManager.Instance.SpawnHexRing(new Vector3(1700, 900, 0));
        Do("wait 1");
        Strike(Live<HexRing>()[5], 1);
        Do("wait 0.5");
        Assert.Equal(rings.maxObjs - 1, Live<HexRing>().Length);
    }

    [Fact]
    public void EnemiesStillPopAfterALevelWasLeftWhileTheyWerePopping()
    {
        PlayLevel("Level1-5", ToLevel1_4);
        for (int round = 0; round < 2; round++)
        {
            for (int i = 0; i < 30; i++) PoolManager.Instance.SpawnHexRing(new Vector3(400, 300, 0));
            TouchManager.currentTaptimer = 2;
            Do("tap 400 300", "click PauseBtn", "click RestartBtn", "wait 3");
        }
        var pops = Spawned<DeathExplosionParti>(() => Strike(Spawned<HexRing>(() => PoolManager.Instance.SpawnHexRing(new Vector3(400, 300, 0))).Single(), 1));
        Assert.Single(pops);
    }
}
