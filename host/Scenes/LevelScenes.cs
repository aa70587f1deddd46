// The 37 level scenes: one template, the level's LevelData and PoolLoadManager flags, plus the
// boss in the four boss levels. Creation order is the Awake order: Main Camera, Focus,
// PoolLoadManager and PoolManager come first (LoadThings right after the camera, so the sounds exist).
using HedgehogTeam.EasyTouch;
using UnityEngine;

/// <summary>
/// Registers one builder per name in Pools.Levels. A builder makes the whole level from nothing
/// each time the engine loads that scene.
/// </summary>
public static class LevelScenes
{
    public static void Register()
    {
        foreach (string level in Pools.Levels)
        {
            // The lambda captures name and runs only later, when the engine builds that scene.
            string name = level;
            Engine.RegisterScene(name, () => Build(name));
        }
    }

    static void Build(string level)
    {
        // The layer rules and the BossTimeBar resource are set up before any scene object exists.
        // Cached hands back the same prefab on later loads until an engine reset destroys it, and
        // then it is rebuilt.
        LevelKit.Layers();
        Engine.RegisterResource("Prefabs/GUI/BossTimeBar", LevelKit.Cached("BossTimeBar", BossTimeBar));

        var camera = Common.MainCamera();
        // The camera carries its own Shake, flagged as the camera's: up to 100 intensity for 0.5
        // s.
        var shake = camera.gameObject.AddComponent<Shake>();
        shake.thisIsTheCamera = true;
        shake.shakeTime = 0.5f;
        shake.maxShakeIntensity = 100f;
        Common.LoadThings();

        Focus();
        Pools.LoadManager(level);
        Pools.Manager();

        // Solid boxes 100 px thick just outside the play area. The side walls' inner faces sit at
        // x 0 and 1920, the bottom's at y 0 and the top's at y 972 (1022 − 50). Only the left and
        // right walls are marked as side walls.
        Wall("Wall-Left", true, -50, 486, 100, 1400);
        Wall("Wall-Right", true, 1970, 486, 100, 1400);
        Wall("Wall-Bottom", false, 960, -50, 2200, 100);
        Wall("Wall-Top", false, 960, 1022, 2200, 100);
        // A ring beyond the spawn points (150 px outside the play area), 400 px out and 300 px thick.
        Unspawner("Unspawner-Left", -550, 486, 300, 3200);
        // The top one spans 1372 to 1672, so it also starts 400 px past its wall's inner face at
        // 972.
        Unspawner("Unspawner-Right", 2470, 486, 300, 3200);
        Unspawner("Unspawner-Bottom", 960, -550, 4200, 300);
        Unspawner("Unspawner-Top", 960, 1522, 4200, 300);

        var waves = Kit.Make<SequentialWaves>("WavesManager");
        waves.gameObject.tag = "WavesManager";
        waves.flankingSpawners = FlankingSpawners();
        waves.bulletSpeed = 180;
        waves.dontUseTopBottomSpawners = false;
        waves.otherThing = false;

        var holder = Kit.Make<LevelDataHolder>("LevelDataHolder");
        holder.gameObject.tag = "LevelDataHolder";
        // Resources.Load gives null for a name with no asset, and the cast then leaves levelData
        // null.
        holder.levelData = (LevelData)Resources.Load("Levels/" + level);

        var uiRoot = Common.UIRoot();
        Pools.UIPools(uiRoot);
        var ui = LevelUI.Build(uiRoot);

        // Needs LevelUI.Build to have run, since its tap bar, tap colour and HUD come from it. The
        // tutorial is then pointed back at this TouchManager.
        var touch = Kit.Make<TouchManager>("TouchManager");
        touch.bombCharger = LevelKit.Cached("BombCharger", BombCharger);
        touch.thisUIRoot = uiRoot.GetComponent<UIRoot>();
        touch.tapStrengthBar = ui.tapBar;
        touch.tapStrColor = ui.tapColor;
        touch.hudManager = ui.hud;
        ui.tutorial.touchMan = touch;
        Kit.Make<EasyTouch>("EasyTouch");

        ScreenFlash();
        var arsenal = Kit.Make<ArsenalSpawner>("ArsenalSpawner");
        arsenal.orbiter = LevelKit.Cached("Orbiter", Orbiter);
        arsenal.harvester = LevelKit.Cached("Harvester", Harvester);

        // Comes last and gets ui so Splitter2 can take the skill lock. Levels that aren't one of
        // the four boss names match no case and get nothing here.
        Bosses.Build(level, ui);
    }

    // Focus [Focus] in the middle (Awake puts it at the screen centre) with its FocusShield and bubble.
    static void Focus()
    {
        var go = Kit.Tagged("Focus", "Focus", null, 960, 540);
        LevelKit.Sprite2D(go, 180, 180);
        var focus = go.AddComponent<Focus>();
        focus.focusExplosion = LevelKit.Cached("FocusExplosion", () => LevelKit.ParticlesPrefab("FocusExplosion"));
        focus.focusWave = LevelKit.Cached("FocusWave", () => LevelKit.ParticlesPrefab("FocusWave"));
        focus.weakenWaves = LevelKit.Cached("WeakenWaves", () => LevelKit.ParticlesPrefab("WeakenWaves"));
        focus.drainWaves = LevelKit.Cached("DrainWaves", () => LevelKit.ParticlesPrefab("DrainWaves"));

        var shield = Kit.Tagged("FocusShield", "FocusShield", go);
        shield.layer = LevelKit.ShieldLayer;
        LevelKit.Round(shield, 180, true, true);
        // The shield is a kinematic trigger on ShieldLayer, so NoShieldLayer objects pass through
        // it.
        shield.AddComponent<FocusShield>().maxHp = 40;   // the Focus's full hp: a tutorial refill heals by it

        var bubble = Kit.Make("Bubble", go);
        LevelKit.Sprite2D(bubble, 220, 220);
        bubble.AddComponent<Bubble>();
    }

    static void Wall(string name, bool side, float x, float y, float width, float height)
    {
        var go = Kit.Make(name, null, x, y);
        go.layer = LevelKit.WallLayer;
        LevelKit.Box(go, width, height, false);
        // sideWall is true only for the left and right walls.
        go.AddComponent<WallCode>().sideWall = side;
    }

    static void Unspawner(string name, float x, float y, float width, float height)
    {
        var go = Kit.Make(name, null, x, y);
        // A trigger box only: nothing bounces off it.
        LevelKit.Box(go, width, height, true);
        go.AddComponent<Unspawner>();
    }

    // FlankingSpawners > Left, Right, Top, Bottom, each spreading its six spawn points along its edge.
    static Transform FlankingSpawners()
    {
        var go = Kit.Make("FlankingSpawners");
        Side(go, "Left", SpawnPtDistributer.Side.left);
        Side(go, "Right", SpawnPtDistributer.Side.right);
        Side(go, "Top", SpawnPtDistributer.Side.top);
        Side(go, "Bottom", SpawnPtDistributer.Side.bottom);
        return go.transform;
    }

    static void Side(GameObject parent, string name, SpawnPtDistributer.Side side)
    {
        var distributer = Kit.Make<SpawnPtDistributer>(name, parent);
        distributer.side = side;
        // Six empty child objects per edge; the distributer lays them out by its side.
        for (int i = 0; i < 6; i++) Kit.Make("SpawnPoint" + i, distributer.gameObject);
    }

    // The combo meter's full-screen flash, with its particles.
    static void ScreenFlash()
    {
        var go = Kit.Make("ScreenFlash", null, 960, 540);
        // The full-screen sprite starts fully transparent.
        LevelKit.Sprite2D(go, 1920, 1080).color = Color.clear;
        var excitement = go.AddComponent<Excitement>();
        var particle = Kit.Particles("ExcitementParticle", go);
        particle.AddComponent<ExcitementParticle>();
        // The particle child starts inactive and is handed to Excitement.
        particle.SetActive(false);
        excitement.excitementParticle = particle;
    }

    /// <summary>
    /// This and the three factories below are only called through Cached, as prefabs that never run
    /// themselves.
    /// </summary>
    static GameObject BossTimeBar()
    {
        var go = Kit.Prefab("BossTimeBar");
        go.AddComponent<UISlider>().value = 0f;
        Kit.Sprite("Foreground", go, "bossTimeFg");
        return go;
    }

    static GameObject BombCharger()
    {
        var go = Kit.Prefab("BombCharger");
        var sprite = go.AddComponent<UISprite>();
        sprite.spriteName = "bombCharger";
        // Filled type, so the sprite can be drawn partly filled.
        sprite.type = UIBasicSprite.Type.Filled;
        return go;
    }

    static GameObject Orbiter()
    {
        var go = LevelKit.Round(Kit.Prefab("Orbiter"), 50, true, true);
        // The spawn point is a child 30 px above the centre, so each Instantiate copy gets its
        // own.
        go.AddComponent<Orbiter>().bulletSpawnPoint = Kit.Make("BulletSpawnPoint", go, 0, 30).transform;
        return go;
    }

    static GameObject Harvester()
    {
        var go = LevelKit.Round(Kit.Prefab("Harvester"), 60, true, true);
        go.AddComponent<Harvester>();
        return go;
    }
}
