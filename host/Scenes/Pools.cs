// The level's pools: PoolManager with every Pool field, each pool's prefab as the Pool method
// that spawns it needs it, the three UI pools under the UI Root, and the PoolLoadManager flags of each level.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a level's pool objects from the table below and sets a level's load flags from the loads
/// dictionary. The table and the dictionary are read independently.
/// </summary>
public static class Pools
{
    // One pool: the PoolManager field, its PoolLoadManager flag (null: always loaded), how many copies, the prefab.
    class Entry
    {
        /// <summary>
        /// field is also the child Pool's name and its cache key. enemyPopParti,
        /// bombExplosionCollider and immuneSmack do not follow the "Pool" suffix pattern, but they
        /// are matched exactly as written.
        /// </summary>
        public string field, flag;
        /// <summary>
        /// max becomes the Pool's maxObjs; make is only handed on to the cache, not called here.
        /// </summary>
        public int max;
        public Func<GameObject> make;
    }

    static Entry P(string field, string flag, int max, Func<GameObject> make)
    {
        return new Entry { field = field, flag = flag, max = max, make = make };
    }

    /// <summary>
    /// Table order is the order the child Pools are created under PoolManager. Every field name
    /// must match a public PoolManager field exactly, since Manager looks each one up by
    /// reflection. The table writes global::Smack because, inside this class, the plain name Smack
    /// in an expression means the Smack method below.
    /// </summary>
    static readonly Entry[] table =
    {
        // Always loaded.
        P("tapColliderPool", null, 10, Tap),
        P("swipeColliderPool", null, 6, Swipe),
        P("greyBarrierPool", null, 6, () => Effect<DeathExplosionParti>("GreyBarrier", d => d.particleType = DeathExplosionParti.ParticleType.greyBarrier)),
        P("enemyPopParti", null, 30, () => Effect<DeathExplosionParti>("EnemyPop", d => d.particleType = DeathExplosionParti.ParticleType.enemyExplosion)),
        P("bombPool", null, 10, Bomb),
        P("bombExplosionCollider", null, 30, Explosion),
        P("friendlyBulletPool", null, 40, FriendlyBullet),
        P("smackPool", null, 30, () => Smack("Smack", global::Smack.TypeOfSmack.enemyHit)),
        P("focusHitPool", null, 10, () => Smack("FocusHit", global::Smack.TypeOfSmack.focusHit)),
        P("immuneSmack", null, 15, () => Smack("ImmuneSmack", global::Smack.TypeOfSmack.noDamageHit)),
        P("beanPool", null, 150, Bean),

        // Enemies (flag = field without "Pool").
        P("hexRingPool", "hex", 30, () => Hex("HexRing", Enemy.Version.one, 15, 1)),
        P("hexRing2Pool", "hex2", 30, () => Hex("HexRing2", Enemy.Version.two, 40, 2)),
        P("hexRing3Pool", "hex3", 30, () => Hex("HexRing3", Enemy.Version.three, 80, 3)),
        P("tutorialRazorPool", "tutorialRazor", 10, () => Razor("TutorialRazor", Enemy.Version.four, 20, 1)),
        P("razorPool", "razor", 20, () => Razor("Razor", Enemy.Version.one, 30, 1)),
        P("razor2Pool", "razor2", 20, () => Razor("Razor2", Enemy.Version.two, 60, 2)),
        P("razor3Pool", "razor3", 20, () => Razor("Razor3", Enemy.Version.three, 120, 3)),
        P("jetPool", "jet", 10, () => Jet("Jet", Enemy.Version.one, 40, 1)),
        P("jet2Pool", "jet2", 10, () => Jet("Jet2", Enemy.Version.two, 80, 2)),
        P("jet3Pool", "jet3", 10, () => Jet("Jet3", Enemy.Version.three, 150, 3)),
        P("jetBulletPool", "jetBullet", 30, () => JetBullet("JetBullet", Enemy.Version.one)),
        P("jetBullet2Pool", "jetBullet2", 30, () => JetBullet("JetBullet2", Enemy.Version.two)),
        P("jetBullet3Pool", "jetBullet3", 30, () => JetBullet("JetBullet3", Enemy.Version.three)),
        P("bulletPool", "bullet", 80, SharedBullet),
        P("walkerPool", "walker", 10, () => Walker("Walker", Enemy.Version.one, 100)),
        P("walker2Pool", "walker2", 10, () => Walker("Walker2", Enemy.Version.two, 200)),
        P("swarmPool", "swarm", 5, () => Swarm("Swarm", SwarmManager.Version.one, 5)),
        P("swarm2Pool", "swarm2", 5, () => Swarm("Swarm2", SwarmManager.Version.two, 10)),
        P("swarm3Pool", "swarm3", 5, () => Swarm("Swarm3", SwarmManager.Version.three, 20)),
        P("rapidPool", "rapid", 6, () => Rapid("Rapid", Enemy.Version.one, 50, 1)),
        P("rapid2Pool", "rapid2", 6, () => Rapid("Rapid2", Enemy.Version.two, 100, 2)),
        P("rapid3Pool", "rapid3", 6, () => Rapid("Rapid3", Enemy.Version.three, 150, 3)),
        P("rotatorPool", "rotator", 4, Rotator),
        P("absorberPool", "absorber", 6, Absorber),
        P("boomerPool", "boomer", 10, Boomer),
        P("miniBoomerPool", "miniBoomer", 30, MiniBoomer),
        P("chargerPool", "charger", 6, Charger),
        P("drainerPool", "drainer", 6, Drainer),
        P("electricPool", "electric", 6, Electric),
        P("medicPool", "medic", 6, Medic),
        P("healBulletPool", "healBullet", 10, HealBullet),
        P("muddlerPool", "muddler", 4, Muddler),
        P("spikePool", "spike", 2, () => Spike("Spike", Enemy.Version.one, 80)),
        P("spike2Pool", "spike2", 4, () => Spike("Spike2", Enemy.Version.two, 160)),
        P("thiefPool", "thief", 2, Thief),
        P("bouncerPool", "bouncer", 15, () => Bouncer("Bouncer", WallBouncer.Version.one, Enemy.Version.one, 30)),
        P("bouncer2Pool", "bouncer2", 15, () => Bouncer("Bouncer2", WallBouncer.Version.two, Enemy.Version.two, 60)),
        P("weenusPool", "weenus", 10, Weenus),
        P("weenusBulletPool", "weenusBullet", 30, WeenusBullet),
        P("bubblerPool", "bubbler", 4, Bubbler),

        // Boss attacks.
        P("disappearAnimationPool", "disappearAnimation", 10, DisappearAnimation),
        P("bawsBombPool", "bawsBomb", 6, BawsBomb),
        P("bawsMineFlashPool", "bawsMineFlash", 6, BawsMineFlash),
        P("bawsBombExplosionPool", "bawsBombExplosion", 6, BawsBombExplosion),
        P("bawsBulletPool", "bawsBullet", 10, BawsBullet),
        P("oscillationBulletPool", "oscillationBullet", 10, OscillationBullet),
        P("spiralBulletPool", "spiralBullet", 60, SpiralBullet),
        P("shotgunBundlePool", "shotgunBundle", 30, ShotgunBundle),
        P("sinewaveBulletPool", "sinewaveBullet", 40, SinewaveBullet),
        P("speedupBulletPool", "speedupBullet", 15, SpeedupBullet),
    };

    // The pools each level loads (PoolLoadManager flags set false; every other flag is true), checked
    // against what SequentialWaves spawns for the level's difficulty, the enemies' own spawns (Boomer, Rapid, Jet,
    // Medic, Electric, Weenus), the capped types' hex fallbacks and the bosses' attacks.
    static readonly Dictionary<string, string> loads = new Dictionary<string, string>
    {
        { "Level1-1", "hex" },
        { "Level1-2", "jet jetBullet" },
        { "Level1-3", "jet jetBullet swarm" },
        { "Level1-4", "tutorialRazor walker" },
        { "Level1-5", "hex jet jetBullet razor swarm" },
        { "Level1-6", "boomer hex miniBoomer razor swarm" },
        { "Level1-7", "boomer bullet hex jet jetBullet miniBoomer rapid razor swarm walker" },
        { "Level1-Boss", "bawsBomb bawsBombExplosion bawsBullet bawsMineFlash bullet disappearAnimation hex rapid" },
        { "Level2-1", "boomer bullet hex hex2 miniBoomer rapid razor swarm walker" },
        { "Level2-2", "boomer bullet hex hex2 miniBoomer rapid razor swarm walker" },
        { "Level2-3", "boomer bullet hex hex2 jet2 jetBullet2 miniBoomer rapid razor spike thief walker" },
        { "Level2-4", "boomer bouncer bullet hex miniBoomer rapid walker" },
        { "Level2-5", "boomer bouncer hex2 jet2 jetBullet2 miniBoomer swarm thief" },
        { "Level2-6", "boomer bouncer bullet hex hex2 jet2 jetBullet2 miniBoomer rapid razor swarm thief walker" },
        { "Level2-Boss", "bouncer disappearAnimation hex2 jet2 jetBullet2 swarm walker" },
        { "Level3-1", "bubbler bullet hex2 jet2 jetBullet2 rapid2 razor razor2 spike swarm" },
        { "Level3-2", "boomer hex2 jet2 jetBullet2 miniBoomer swarm swarm2 thief" },
        { "Level3-3", "bubbler bullet hex2 rapid2 razor spike swarm walker" },
        { "Level3-4", "absorber boomer bouncer bubbler bullet hex2 jet2 jetBullet2 miniBoomer rapid2 razor2 spike walker" },
        { "Level3-5", L3_5 },
        { "Level3-6", L3_5 + " boomer miniBoomer thief" },
        { "Level3-7", L3_5 + " boomer miniBoomer" },
        { "Level3-Boss", "disappearAnimation oscillationBullet shotgunBundle sinewaveBullet speedupBullet spiralBullet" },
        { "Level4-1", "boomer bubbler bullet hex2 hex3 miniBoomer rapid2 thief" },
        { "Level4-2", "boomer bouncer bubbler bullet hex2 hex3 miniBoomer rotator spike2 walker2" },
        { "Level4-3", "absorber boomer bouncer bubbler bullet electric hex2 hex3 miniBoomer rapid2 razor2 rotator spike2 swarm2 thief walker2" },
        { "Level4-4", "absorber boomer bubbler bullet healBullet hex3 medic miniBoomer razor3" },
        // Difficulty 25 also starts razor3 at 30 s left (SequentialWaves.AlmostVictory).
        { "Level4-5", "boomer bubbler bullet drainer hex2 hex3 miniBoomer rapid3 razor3 swarm2 thief walker2" },
        { "Level4-6", "absorber boomer bouncer2 bubbler hex3 miniBoomer muddler razor3 walker2" },
        { "Level4-7", "absorber boomer bouncer2 bubbler bullet drainer electric healBullet hex2 hex3 jet3 jetBullet3 medic miniBoomer muddler rapid3 razor3 rotator spike2 swarm2 thief" },
        { "Level4-8", "boomer bubbler bullet charger drainer healBullet hex2 hex3 jet3 jetBullet3 medic miniBoomer muddler razor3 spike2 swarm3 thief walker walker2" },
        { "Level4-9", "boomer bubbler bullet electric healBullet hex3 medic miniBoomer razor3 spike2 swarm2 swarm3 walker2" },
        { "Level4-A", L4_A },
        { "Level4-B", "absorber boomer bubbler bullet charger drainer electric healBullet hex2 hex3 medic miniBoomer muddler razor3 rotator swarm2 swarm3 thief walker2 weenus weenusBullet" },
        { "Level4-C", L4_A + " muddler razor3 spike2" },
        { "Level4-D", "boomer bubbler bullet charger electric healBullet hex2 hex3 medic miniBoomer muddler rapid3 razor3 rotator swarm2 swarm3 thief walker2 weenus weenusBullet" },
        { "Level4-Boss", "bawsBullet bullet disappearAnimation hex3 jet3 jetBullet3 rapid3 sinewaveBullet spiralBullet swarm2 swarm3" },
    };
    /// <summary>
    /// L3_5 and L4_A are consts, so the loads initializer above can use them even though they are
    /// declared after it. If they were static readonly fields instead, they would still be null
    /// when that initializer ran.
    /// </summary>
    const string L3_5 = "absorber bouncer bubbler bullet hex2 jet2 jetBullet2 rapid2 razor2 rotator spike swarm2 walker";
    /// <summary>
    /// Level4-A uses this list unchanged, and Level4-C adds muddler, razor3 and spike2 to it.
    /// </summary>
    const string L4_A = "absorber boomer bouncer2 bubbler bullet charger drainer electric healBullet hex2 hex3 jet3 jetBullet3 medic miniBoomer rapid3 rotator swarm2 swarm3 thief walker2 weenus weenusBullet";

    /// <summary>
    /// These are exactly the level names LoadManager accepts.
    /// </summary>
    public static IEnumerable<string> Levels { get { return loads.Keys; } }

    // PoolLoadManager [PoolLoadManager] with the level's flags: true = not loaded.
    public static PoolLoadManager LoadManager(string level)
    {
        // Each call creates a new manager object tagged PoolLoadManager.
        var manager = Kit.Make<PoolLoadManager>("PoolLoadManager");
        manager.gameObject.tag = "PoolLoadManager";
        // loads[level] throws KeyNotFoundException for a level that is not in the dictionary. For
        // example, Level1-1 splits to {hex}; a doubled space would add an empty name, which
        // matches no field.
        var load = new HashSet<string>(loads[level].Split(' '));
        // Every public bool field is written, true unless its name is in the set. For Level1-1,
        // hex ends false and every other flag ends true. A misspelt name in the dictionary matches
        // no field, so that pool stays flagged as not loaded.
        foreach (FieldInfo f in typeof(PoolLoadManager).GetFields().Where(f => f.FieldType == typeof(bool)))
            f.SetValue(manager, !load.Contains(f.Name));
        return manager;
    }

    // PoolManager with one child Pool per field.
    public static PoolManager Manager()
    {
        var manager = Kit.Make<PoolManager>("PoolManager");
        foreach (Entry e in table)
        {
            // The child Pool is named after the field, and its prefab comes from LevelKit.Cached
            // under that same name.
            var pool = Kit.Make<Pool>(e.field, manager.gameObject);
            pool.poolObj = LevelKit.Cached(e.field, e.make);
            pool.maxObjs = e.max;
            // GetField returns null for a name PoolManager lacks, and SetValue then throws, so a
            // misnamed table entry fails at this line.
            typeof(PoolManager).GetField(e.field).SetValue(manager, pool);
        }
        // TouchManager and every SwipeCollider find the barrier pool by tag; only Unity's serialisation would make the list.
        manager.swipeColliderPool.gameObject.tag = "BarrierPool";
        manager.swipeColliderPool.barrierList = new List<SwipeCollider>();
        return manager;
    }

    // The UI pools PoolManager finds by tag; their copies go under them, inside the UI Root.
    public static void UIPools(GameObject uiRoot)
    {
        // The cache keys here (DmgNumber, FocusDmgNumber, HpBar), along with SwipeDissolve, differ
        // from every field name that Manager uses as a key.
        UIPool(uiRoot, "DmgTxtPool", 40, LevelKit.Cached("DmgNumber", () => DmgNumber("DmgNumber", false)));
        UIPool(uiRoot, "FocusDmgNmbPool", 15, LevelKit.Cached("FocusDmgNumber", () => DmgNumber("FocusDmgNumber", true)));
        UIPool(uiRoot, "HpBarPool", 30, LevelKit.Cached("HpBar", HpBar));
    }

    static void UIPool(GameObject uiRoot, string tag, int max, GameObject prefab)
    {
        var pool = Kit.Make<Pool>(tag, uiRoot);
        // The object's name doubles as its tag.
        pool.gameObject.tag = tag;
        pool.UIPool = true;
        pool.maxObjs = max;
        pool.poolObj = prefab;
    }

    // ---- kits ----

    // E: an enemy with its sprite (Enemy.Awake reads its scale and bounds), a trigger circle, a kinematic body and,
    // unless it is a bullet or immune, the bomb-status particles.
    static T Foe<T>(string name, int hp, float speed, float size, bool bombFx = true) where T : Enemy
    {
        var go = LevelKit.Round(Kit.Prefab(name), size, true, true);
        var enemy = go.AddComponent<T>();
        enemy.maxHp = hp;
        enemy.speed = speed;
        // With bombFx false, no particles are made and dontMakeFXParticles is set instead.
        if (bombFx) enemy.bombFxGo = Kit.Particles("BombFx", go);
        else enemy.dontMakeFXParticles = true;
        return enemy;
    }

    // B: a bullet. Immune to bombs, 1 hp, no cells, and not counted as a kill (bullets are not in enemiesLeft); it
    // carries ReflectBarrierDamage unless reflects is false.
    static T Shot<T>(string name, float size = 24, bool reflects = true) where T : Enemy
    {
        // Foe supplies speed 0 and 1 hp; callers that move a bullet by speed set it afterwards, as
        // HealBullet and SpiralBullet do.
        var shot = Foe<T>(name, 1, 0, size, false);
        shot.immuneToBomb = true;
        shot.beans = 0;
        shot.discludeFromKillsThisPlay = true;
        if (reflects) shot.gameObject.AddComponent<ReflectBarrierDamage>();
        return shot;
    }

    static GameObject Hex(string name, Enemy.Version version, int hp, int beans)
    {
        // All hex versions share speed 60, size 70 and hexRingSpeed 200; the table varies only hp
        // and beans (15/1, 40/2, 80/3).
        var hex = Foe<HexRing>(name, hp, 60, 70);
        hex.version = version;
        hex.hexRingSpeed = 200;
        hex.beans = beans;
        return hex.gameObject;
    }

    static GameObject Razor(string name, Enemy.Version version, int hp, int beans)
    {
        var razor = Foe<Razor>(name, hp, 120, 60);
        razor.version = version;
        // All four razor pools get collideDamage 2, including the tutorial razor (Version.four, 20
        // hp).
        razor.collideDamage = 2;
        razor.beans = beans;
        return razor.gameObject;
    }

    static GameObject Jet(string name, Enemy.Version version, int hp, int beans)
    {
        var jet = Foe<Jet>(name, hp, 5, 80);
        jet.version = version;
        jet.beans = beans;
        jet.entrySpeed = 200;
        jet.entryDistance = 400;
        jet.bulletDamage = 3;
        // The spawn point sits 50 units along the jet's local y, so it turns with the jet; Rapid
        // and Medic use the same offset.
        jet.bulletSpawnPoint = Kit.Make("BulletSpawnPoint", jet.gameObject, 0, 50).transform;
        jet.chargicle = LevelKit.Particles("Chargicle", jet.gameObject);
        return jet.gameObject;
    }

    static GameObject JetBullet(string name, Enemy.Version version)
    {
        // Each jet version has its own bullet pool and sets uniqueBulletType true; SharedBullet is
        // the one bullet here that sets it false.
        var bullet = Shot<JetBullet>(name);
        bullet.version = version;
        bullet.uniqueBulletType = true;
        return bullet.gameObject;
    }

    // The bullet Rapid, Rotator, Medic, the Splitters and the waves' rapid bullets share.
    static GameObject SharedBullet()
    {
        var bullet = Shot<Bullet>("Bullet");
        bullet.uniqueBulletType = false;
        // SharedBullet is also the only prefab in this file that sets noUniqueMovement to true.
        bullet.noUniqueMovement = true;
        return bullet.gameObject;
    }

    static GameObject Walker(string name, Enemy.Version version, int hp)
    {
        var walker = Foe<Walker>(name, hp, 50, 90);
        walker.version = version;
        // Both walkers give 3 beans and differ only in version and hp (100 or 200). Walker,
        // Drainer and Spike are the pools put on NoShieldLayer.
        walker.beans = 3;
        walker.dmgPlayerFrequency = 1;
        walker.walkerParti = LevelKit.Particles("WalkerParti", walker.gameObject, true, 0, 45);
        walker.gameObject.layer = LevelKit.NoShieldLayer;
        return walker.gameObject;
    }

    // Not an enemy: the swarm leader. Its swarmers are made from an inactive prefab that starts active when the leader
    // turns it on (Swarmer.Awake needs the leader as parent).
    static GameObject Swarm(string name, SwarmManager.Version version, int swarmerHp)
    {
        // The swarmer is named after the leader plus "er" (Swarm → Swarmer, Swarm2 → Swarm2er). It
        // is deactivated only after startsActive is set, so the saved prefab is off while its
        // copies are flagged to start on.
        var swarmer = Foe<Swarmer>(name + "er", swarmerHp, 200, 30);
        swarmer.startsActive = true;
        swarmer.gameObject.SetActive(false);
        var go = Kit.Prefab(name);
        // The leader gets a body and a SwarmManager but no Enemy component; the swarmer hp (5, 10
        // or 20) is the only stat that differs between versions.
        LevelKit.Body(go, true);
        var swarm = go.AddComponent<SwarmManager>();
        swarm.version = version;
        swarm.swarmPrefab = swarmer.gameObject;
        swarm.swarmMax = 10;
        swarm.speed = 100;
        return go;
    }

    static GameObject Rapid(string name, Enemy.Version version, int hp, int beans)
    {
        // Rapid versions share speed 200, size 80, bullet damage 2 and bullet speed 180; the table
        // varies hp (50/100/150) and beans (1/2/3).
        var rapid = Foe<Rapid>(name, hp, 200, 80);
        rapid.version = version;
        rapid.beans = beans;
        rapid.bulletDamage = 2;
        rapid.bulletSpeed = 180;
        rapid.bulletSpawnPoint = Kit.Make("BulletSpawnPoint", rapid.gameObject, 0, 50).transform;
        rapid.chargicle = LevelKit.Particles("Chargicle", rapid.gameObject);
        return rapid.gameObject;
    }

    // Enemies that wait out their spawn overlap before GetSetUp starts them.
    static T Worrier<T>(string name, int hp, float speed, float size) where T : Enemy
    {
        var enemy = Foe<T>(name, hp, speed, size);
        // Each of the five Worrier users (Rotator, Charger, Electric, Muddler, Weenus) gets 3
        // beans here.
        enemy.worriedAboutOverlap = true;
        enemy.beans = 3;
        return enemy;
    }

    static GameObject Rotator()
    {
        var rotator = Worrier<Rotator>("Rotator", 150, 90, 110);
        rotator.bulletSpeed = 140;
        rotator.bulletDamage = 2;
        // Four launchers at 90°, each firing along its own up axis.
        for (int i = 0; i < 4; i++)
        {
            // Trace: i = 0 puts a launcher at (0, 60), and i = 1 puts one at (−60, 0). Rotating by
            // a turns local up from (0, 1) to (−sin a, cos a), the same direction as the offset,
            // so each launcher's up axis points straight outward.
            float a = i * 90f;
            var launcher = Kit.Make("RotatorBulletLauncher", rotator.gameObject,
                -60f * Mathf.Sin(a * Mathf.Deg2Rad), 60f * Mathf.Cos(a * Mathf.Deg2Rad));
            launcher.transform.localRotation = Quaternion.Euler(0, 0, a);
        }
        return rotator.gameObject;
    }

    static GameObject Absorber()
    {
        var absorber = Foe<Absorber>("Absorber", 80, 8000, 90);
        absorber.verticalSpeed = 10000;
        // Absorber is built with Foe, not Worrier, so its 3 beans are set directly.
        absorber.beans = 3;
        return absorber.gameObject;
    }

    // Boomers, Bubblers and Thieves are spawned outside enemiesLeft but still count their kill: some waves are boomers
    // only (difficulties 10, 11, 19), and only their deaths bring the next wave.
    static GameObject Boomer()
    {
        var boomer = Foe<Boomer>("Boomer", 10, 10000, 60);
        // Every level in loads that lists boomer also lists miniBoomer.
        boomer.miniBoomsToSpawn = 3;
        return boomer.gameObject;
    }

    // Saved inactive: it blows up 0.25 s after every enable, so a copy only wakes when spawned.
    static GameObject MiniBoomer()
    {
        var go = Kit.Prefab("MiniBoomer");
        // A 30 × 30 sprite with no collider or body added here; only its speed of 600 is set.
        LevelKit.Sprite2D(go, 30, 30);
        go.AddComponent<MiniBoomer>().speed = 600;
        go.SetActive(false);
        return go;
    }

    static GameObject Charger()
    {
        var charger = Worrier<Charger>("Charger", 120, 0, 90);
        charger.chargicle = LevelKit.Particles("Chargicle", charger.gameObject);
        var laser = Kit.Make("Laser", charger.gameObject);
        // The laser is a 20 × 1413 strip with damageDealt 1, saved inactive under the charger and
        // reached through charger.laser.
        LevelKit.Sprite2D(laser, 20, 1413);
        var beam = laser.AddComponent<ChargerLaser>();
        beam.parti = laser.AddComponent<ParticleSystem>();
        beam.damageDealt = 1;
        laser.SetActive(false);
        charger.laser = beam;
        return charger.gameObject;
    }

    static GameObject Drainer()
    {
        var drainer = Foe<Drainer>("Drainer", 80, 5000, 70);
        drainer.minDistanceFromFocus = 150;
        drainer.rechargeDrain = 0.3f;
        drainer.beans = 2;
        // Drainer is built with Foe, not Worrier, so its beans (2) are set directly.
        drainer.gameObject.layer = LevelKit.NoShieldLayer;
        return drainer.gameObject;
    }

    static GameObject Electric()
    {
        var electric = Worrier<Electric>("Electric", 150, 0, 100);
        // Both particle objects are stored as GameObjects rather than as particle components.
        electric.electricParticle = LevelKit.Particles("ElectricParticle", electric.gameObject, false).gameObject;
        electric.warningParticle = LevelKit.Particles("WarningParticle", electric.gameObject, false).gameObject;
        return electric.gameObject;
    }

    static GameObject Medic()
    {
        var medic = Foe<Medic>("Medic", 60, 200, 80);
        medic.beans = 3;
        medic.bulletSpawnPoint = Kit.Make("BulletSpawnPoint", medic.gameObject, 0, 50).transform;
        medic.chargicle = LevelKit.Particles("Chargicle", medic.gameObject);
        return medic.gameObject;
    }

    static GameObject HealBullet()
    {
        var heal = Shot<HealBullet>("HealBullet");
        // HealBullet is the only Shot here that sets a heal amount; it also keeps the default
        // ReflectBarrierDamage.
        heal.healAmount = 5;
        heal.speed = 150;
        heal.uniqueBulletType = true;
        return heal.gameObject;
    }

    static GameObject Muddler()
    {
        var muddler = Worrier<Muddler>("Muddler", 100, 0, 90);
        muddler.parti = LevelKit.Particles("Parti", muddler.gameObject);
        muddler.warning = LevelKit.Particles("Warning", muddler.gameObject);
        var confuser = Kit.Make("FocusConfuser", muddler.gameObject);
        LevelKit.Sprite2D(confuser, 200, 200);
        // The 200 × 200 confuser is saved inactive under the muddler and reached through
        // focusConfuser.
        confuser.SetActive(false);
        muddler.focusConfuser = confuser;
        return muddler.gameObject;
    }

    // A box collider: the spike docks 0.3 × size.y beyond the shield's edge.
    static GameObject Spike(string name, Enemy.Version version, int hp)
    {
        var go = Kit.Prefab(name);
        LevelKit.Sprite2D(go, 40, 80);
        // Unlike enemies built by Foe, it uses a 40 × 80 box that matches its sprite, so it docks
        // 0.3 × 80 = 24 beyond the shield's edge. Its hp, beans and bomb particles are therefore
        // set by hand.
        LevelKit.Box(go, 40, 80, true);
        LevelKit.Body(go, true);
        var spike = go.AddComponent<Spike>();
        spike.version = version;
        spike.maxHp = hp;
        spike.speed = 5000;
        spike.beans = 2;
        spike.bombFxGo = Kit.Particles("BombFx", go);
        go.layer = LevelKit.NoShieldLayer;
        return go;
    }

    static GameObject Thief()
    {
        var thief = Foe<Thief>("Thief", 40, 150, 70);
        // Thief sets no beans here, so it keeps its component's default.
        thief.gameObject.AddComponent<FlashTK2D>();
        return thief.gameObject;
    }

    // Root: the body that bounces off the walls (solid, walls only). Child: the enemy part that gets hit.
    static GameObject Bouncer(string name, WallBouncer.Version version, Enemy.Version triggerVersion, int hp)
    {
        var go = Kit.Prefab(name);
        go.layer = LevelKit.BouncerLayer;
        LevelKit.Body(go, false);
        // A non-trigger circle of radius 40 on BouncerLayer; the trigger child below uses the same
        // radius.
        LevelKit.Circle(go, 40, false);
        var bouncer = go.AddComponent<WallBouncer>();
        bouncer.version = version;
        bouncer.speed = 15000;

        var trigger = Kit.Make("BouncerTrigger", go);
        LevelKit.Sprite2D(trigger, 80, 80);
        LevelKit.Circle(trigger, 40, true);
        var part = trigger.AddComponent<WallBouncerTrigger>();
        part.version = triggerVersion;
        part.maxHp = hp;
        // Beans are the version enum's numeric value plus one, so bouncer2 gives one more bean
        // than bouncer.
        part.beans = (int)triggerVersion + 1;
        part.noUniqueMovement = false;
        part.uniqueBulletType = true;
        // The trigger is an active child of the root and is flagged to start active.
        part.startsActive = true;
        part.bombFxGo = Kit.Particles("BombFx", trigger);
        // Only the child reflects barrier damage; the root carries just the wall collider and the
        // WallBouncer.
        trigger.AddComponent<ReflectBarrierDamage>();
        bouncer.thisTrigger = trigger;
        return go;
    }

    static GameObject Weenus()
    {
        var weenus = Worrier<Weenus>("Weenus", 150, 0, 100);
        weenus.bulletDamage = 2;
        weenus.bulletSpeed = 100;
        return weenus.gameObject;
    }

    static GameObject WeenusBullet()
    {
        // WeenusBullet uses the SpiralBullet component and keeps ReflectBarrierDamage. The
        // spiralBullet pool is different: it uses BulletToSpiral and has reflects off.
        var bullet = Shot<SpiralBullet>("WeenusBullet");
        bullet.uniqueBulletType = true;
        bullet.noUniqueMovement = false;
        bullet.speed = 60;
        return bullet.gameObject;
    }

    static GameObject Bubbler()
    {
        // Bubbler sets no beans here, so it keeps its component's default.
        var bubbler = Foe<Bubbler>("Bubbler", 10, 8000, 60);
        return bubbler.gameObject;
    }

    // ---- the player's tools and effects ----

    static GameObject Tap()
    {
        var go = Kit.Prefab("TapCollider");
        LevelKit.Sprite2D(go, 71, 71);
        // The circle's diameter, 70.9, matches the 71 × 71 sprite.
        LevelKit.Circle(go, 35.45f, true);
        LevelKit.Body(go, true);
        go.AddComponent<TapCollider>();
        return go;
    }

    // A barrier: about 1000 px long at scale 1 (the swipe's length goes into scale.y).
    static GameObject Swipe()
    {
        var go = Kit.Prefab("SwipeCollider");
        // The sprite and the box are the same 30 × 1000, so scaling y stretches both together.
        LevelKit.Sprite2D(go, 30, 1000);
        LevelKit.Box(go, 30, 1000, true);
        LevelKit.Body(go, true);
        go.AddComponent<SwipeCollider>().dissipationParti =
            LevelKit.Cached("SwipeDissolve", () => Effect<DeathExplosionParti>("SwipeDissolve", d => d.particleType = DeathExplosionParti.ParticleType.swipeDissolve));
        return go;
    }

    static GameObject Effect<T>(string name, Action<T> set) where T : Component
    {
        var go = LevelKit.ParticlesPrefab(name);
        set(go.AddComponent<T>());
        return go;
    }

    // Saved inactive: its fuse starts on every enable.
    static GameObject Bomb()
    {
        // A 60 × 60 sprite with no collider; ExplosionCollider is a separate pool.
        var go = Kit.Prefab("Bomb");
        LevelKit.Sprite2D(go, 60, 60);
        go.AddComponent<Bomb>();
        go.SetActive(false);
        return go;
    }

    static GameObject Explosion()
    {
        // The trigger radius is 80 at scale 1, so the default blast reaches 80 × 1.5 = 120.
        var go = Kit.Prefab("BombExplosion");
        LevelKit.Circle(go, 80, true);    // scaled by the player's bombArea (1.5 by default)
        LevelKit.Body(go, true);
        go.AddComponent<ExplosionCollider>();
        return go;
    }

    static GameObject FriendlyBullet()
    {
        // Round is called without the trigger and kinematic flags that Foe passes.
        var go = LevelKit.Round(Kit.Prefab("FriendlyBullet"), 20, false, false);
        go.AddComponent<FriendlyBullet>();
        return go;
    }

    /// <summary>
    /// In type positions such as AddComponent&lt;Smack&gt;, the name Smack resolves to the type, so
    /// only expressions need global::Smack. The same holds for the Razor, Jet and other methods
    /// named after components.
    /// </summary>
    static GameObject Smack(string name, Smack.TypeOfSmack type)
    {
        var go = Kit.Prefab(name);
        LevelKit.Sprite2D(go, 80, 80);
        go.AddComponent<Smack>().typeOfSmack = type;
        go.AddComponent<RotationRandomizer>();
        return go;
    }

    static GameObject Bean()
    {
        var go = Kit.Prefab("Bean");
        // The layer is set before Round adds the collider and body.
        go.layer = LevelKit.BeanLayer;
        LevelKit.Round(go, 24, false, false);
        go.AddComponent<Bean>();
        return go;
    }

    // Saved active: the pool calls UpdateDamageText before it activates a copy, so Awake must have run. (A fresh copy
    // shows its empty label for its first 2 s of unpaused time, as in the game.)
    static GameObject DmgNumber(string name, bool focus)
    {
        var go = Kit.Prefab(name);
        go.AddComponent<UILabel>();
        // isFocusDamageNumber is the only difference between the DmgNumber and FocusDmgNumber
        // prefabs.
        go.AddComponent<DmgNumber>().isFocusDamageNumber = focus;
        return go;
    }

    static GameObject HpBar()
    {
        var go = Kit.Prefab("HpBar");
        go.AddComponent<UISlider>();
        // The foreground sprite is a child of the slider object, and HPSlider is added after it.
        Kit.Sprite("Foreground", go, "hpBarFg");
        go.AddComponent<HPSlider>();
        return go;
    }

    // ---- boss attacks ----

    static GameObject DisappearAnimation()
    {
        var go = Kit.Prefab("DisappearAnimation");
        LevelKit.Sprite2D(go, 200, 200);
        // Disappear is the only clip listed, and the object despawns after 0.5.
        go.AddComponent<tk2dSpriteAnimator>().clipNames = new[] { "Disappear" };
        go.AddComponent<DisappearAniDespawn>().timeTilDespawn = 0.5f;
        return go;
    }

    static GameObject BawsBomb()
    {
        // Built with Foe, not Shot: it has 20 hp and no reflect, yet like a bullet it is immune to
        // bombs and left out of the kill count.
        var bomb = Foe<BawsBomb>("BawsBomb", 20, 0, 60, false);
        bomb.immuneToBomb = true;
        bomb.discludeFromKillsThisPlay = true;
        bomb.TimeUntilExplosion = 5;
        bomb.gameObject.AddComponent<Rotate>().speed = 40;
        return bomb.gameObject;
    }

    static GameObject BawsMineFlash()
    {
        var go = Kit.Prefab("BawsMineFlash");
        LevelKit.Sprite2D(go, 120, 120);
        go.AddComponent<BawsMineFlashDespawn>().timeTilDespawn = 0.5f;
        return go;
    }

    // A blast that hurts the Focus if it reaches it, and nothing the player does touches it.
    static GameObject BawsBombExplosion()
    {
        // Built with Foe rather than Shot, so it gets no ReflectBarrierDamage; the 1 hp and 0
        // beans match a bullet's.
        var blast = Foe<BawsBombExplosion>("BawsBombExplosion", 1, 0, 500, false);
        blast.collideDamage = 5;
        blast.beans = 0;
        blast.immuneToTap = blast.immuneToBarrier = blast.immuneToBomb = true;
        blast.discludeFromKillsThisPlay = true;
        return blast.gameObject;
    }

    static GameObject BawsBullet()
    {
        // Size 40 is the largest of the Shot users; speed 15000 and collideDamage 2 are set
        // afterwards.
        var bullet = Shot<BawsBullet>("BawsBullet", 40);
        bullet.uniqueBulletType = true;
        bullet.noUniqueMovement = false;
        bullet.speed = 15000;
        bullet.collideDamage = 2;
        return bullet.gameObject;
    }

    static GameObject OscillationBullet()
    {
        // OscillationBullet and SpiralBullet are the only Shot users built with reflects false.
        var bullet = Shot<OscillationBullet>("OscillationBullet", 30, false);
        bullet.maxSpeed = 2;
        bullet.magnitude = 2;
        return bullet.gameObject;
    }

    static GameObject SpiralBullet()
    {
        var bullet = Shot<BulletToSpiral>("SpiralBullet", 24, false);
        bullet.speed = 200;
        return bullet.gameObject;
    }

    // The bundle makes its own pellet from an inactive prefab; the pellet starts active when the bundle turns it on.
    static GameObject ShotgunBundle()
    {
        // The pellet is configured fully before it is deactivated, so the saved prefab is off
        // while copies carry startsActive and collideDamage 2.
        var pellet = Shot<ShotgunPellet>("Pellet");
        pellet.speed = 300;
        pellet.uniqueBulletType = true;
        pellet.startsActive = true;
        pellet.collideDamage = 2;
        pellet.gameObject.SetActive(false);
        var go = Kit.Prefab("ShotgunBundle");
        go.AddComponent<BulletBundle>().pelletPrefab = pellet.gameObject;
        return go;
    }

    static GameObject SinewaveBullet()
    {
        // Size 30, and the sine motion uses speed 3, amplitude 10 and frequency 2.
        var bullet = Shot<SinewaveBullet>("SinewaveBullet", 30);
        bullet.speed = 3;
        bullet.amplitude = 10;
        bullet.frequency = 2;
        return bullet.gameObject;
    }

    static GameObject SpeedupBullet()
    {
        // Like BawsBullet and the pellet, it deals collideDamage 2; other bullets keep their
        // component's default.
        var bullet = Shot<SpeedupBullet>("SpeedupBullet");
        bullet.speed = 20;
        bullet.noUniqueMovement = false;
        bullet.uniqueBulletType = true;
        bullet.collideDamage = 2;
        return bullet.gameObject;
    }
}
