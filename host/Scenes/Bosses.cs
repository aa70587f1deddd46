// The four bosses: Baws (Level1-Boss), Orber with its orbs (Level2-Boss), Bastion (Level3-Boss) and
// the Splitter chain with its walls, shields and circle attack (Level4-Boss), plus the edge forecasts of
// BawsBulletManager. Exactly one object per level has boss=true: the final form, whose death wins the level.
using UnityEngine;

public static class Bosses
{
    public static void Build(string level, LevelUI ui)
    {
        switch (level)
        {
            case "Level1-Boss":
                BulletManager();
                Baws();
                break;
            case "Level2-Boss":
                Orber();
                break;
            case "Level3-Boss":
                BulletManager();
                Bastion();
                break;
            case "Level4-Boss":
                BulletManager();
                Splitters(ui);
                break;
        }
    }

    // The parts every boss form shares: a sprite, a trigger circle and a body; it starts active.
    static T Form<T>(string name, GameObject parent, float x, float y, int hp, float size, bool kinematic = true)
        where T : Boss
    {
        var boss = LevelKit.Round(Kit.Make(name, parent, x, y), size, true, kinematic).AddComponent<T>();
        boss.maxHp = hp;
        boss.startsActive = true;
        boss.dontMakeFXParticles = true;
        return boss;
    }

    // The final form: its death raises Enemy.OnBossDeath and pops the boss particles.
    static void Final(Boss boss)
    {
        boss.boss = true;
        boss.popBossParti = LevelKit.Cached("BossPop", () => LevelKit.ParticlesPrefab("BossPop")).GetComponent<ParticleSystem>();
    }

    // BawsBulletManager [BawsBulletManager]: bullets come from just outside each edge, announced by a forecast there.
    static void BulletManager()
    {
        var go = Kit.Tagged("BawsBulletManager", "BawsBulletManager");
        var manager = go.AddComponent<BawsBulletManager>();
        manager.forecastTop = Forecast(go, "ForecastTop", BawsBulletForecast.Side.top, 960, 940);
        manager.forecastBottom = Forecast(go, "ForecastBottom", BawsBulletForecast.Side.bottom, 960, 30);
        manager.forecastLeft = Forecast(go, "ForecastLeft", BawsBulletForecast.Side.left, 30, 486);
        manager.forecastRight = Forecast(go, "ForecastRight", BawsBulletForecast.Side.right, 1890, 486);
        manager.topPos = new Vector2(960, 1080 + 150);
        manager.bottomPos = new Vector2(960, -150);
        manager.leftPos = new Vector2(-150, 486);
        manager.rightPos = new Vector2(1920 + 150, 486);
    }

    static GameObject Forecast(GameObject parent, string name, BawsBulletForecast.Side side, float x, float y)
    {
        var go = Kit.Make(name, parent, x, y);
        LevelKit.Sprite2D(go, 60, 60);
        var forecast = go.AddComponent<BawsBulletForecast>();
        forecast.side = side;
        forecast.timeActive = 0.5f;
        go.SetActive(false);
        return go;
    }

    // Level1-Boss: Baws sits on the Focus when it charges, so it must not touch the shield.
    static void Baws()
    {
        var go = Kit.Tagged("Baws", "Baws", null, 1500, 750);
        go.layer = LevelKit.NoShieldLayer;
        LevelKit.Round(go, 200, true, false);
        go.AddComponent<Rotate>().speed = 40;
        var baws = go.AddComponent<Baws>();
        baws.maxHp = 1500;
        baws.startsActive = true;
        Final(baws);
        baws.collideDamage = 2;
        baws.timeBetweenBullets = 2;
        baws.timesToFireBullets = 5;
        // Charge velocity = speed × 0.2 × deltaTime: about 250 px/s.
        baws.speed = 75000;
    }

    // Level2-Boss: OrberParent (moved by Reappear) > Orber and its three resistance orbs; six order orbs wait at the
    // Orber, each with its shield as child 0. The order orbs fly straight between the Orber and their spots, often
    // across the Focus: they must not die on its shield (that would count as a kill out of order).
    static void Orber()
    {
        var parent = Kit.Make("OrberParent", null, 1400, 700);
        parent.AddComponent<OrberParent>();
        var go = Kit.Make("Orber", parent);
        LevelKit.Round(go, 200, true, true);
        go.AddComponent<Rotate>().speed = 40;
        var orber = go.AddComponent<Orber>();
        orber.maxHp = 2000;
        orber.startsActive = true;
        orber.boss4 = false;
        Final(orber);
        orber.collideDamage = 3;
        var shield = Kit.Make("OrberShield", go);
        LevelKit.Sprite2D(shield, 240, 240);
        orber.shield = shield;
        orber.warningParticle = LevelKit.Particles("WarningParticle", go, false);

        orber.orbs = new Orb[3];
        for (int i = 0; i < orber.orbs.Length; i++)
        {
            float a = i * 120f * Mathf.Deg2Rad;
            var orbGo = Kit.Make("Orb" + i, parent, 150 * Mathf.Cos(a), 150 * Mathf.Sin(a));
            LevelKit.Round(orbGo, 60, true, true);
            var orb = orbGo.AddComponent<Orb>();
            orb.parentOrb = orber;
            orb.maxHp = 150;
            orb.startsActive = true;
            orb.bombFxGo = Kit.Particles("BombFx", orbGo);
            orbGo.SetActive(false);
            orber.orbs[i] = orb;
        }

        orber.orderOrbs = new OrderOrb[6];
        for (int i = 0; i < orber.orderOrbs.Length; i++)
        {
            var orbGo = Kit.Make("OrderOrb" + i, null, 1400, 700);
            orbGo.layer = LevelKit.NoShieldLayer;
            LevelKit.Round(orbGo, 50, true, true);
            orbGo.AddComponent<FlashTK2D>();
            var orb = orbGo.AddComponent<OrderOrb>();
            orb.parentOrb = orber;
            orb.maxHp = 10;
            orb.speed = 300;
            orb.startsActive = true;
            orb.dontMakeFXParticles = true;
            LevelKit.Sprite2D(Kit.Make("OrderOrbShield", orbGo), 70, 70);
            orbGo.SetActive(false);
            orber.orderOrbs[i] = orb;
        }
    }

    // Level3-Boss: BastionParent (moved by Reappear) > Bastion [Baws]; its pellets and speed-up bullets reflect onto it.
    static void Bastion()
    {
        var parent = Kit.Make("BastionParent", null, 1400, 700);
        var bastion = Form<Bastion>("Bastion", parent, 0, 0, 2500, 200);
        bastion.gameObject.tag = "Baws";
        bastion.boss4 = false;
        Final(bastion);
        bastion.shootPoint = Kit.Make("ShootPoint", bastion.gameObject, 0, 110).transform;
        bastion.spiralCharge = LevelKit.Particles("SpiralCharge", bastion.gameObject, false);
        bastion.spiralBulletCast = LevelKit.Particles("SpiralBulletCast", bastion.gameObject, false);
        bastion.spiralBulletCast.loop = false;
        bastion.spiralBulletCast.duration = 1f;
        bastion.shotgunCharge = LevelKit.Particles("ShotgunCharge", bastion.gameObject);
    }

    // Level4-Boss: Splitter1 (with two EvilWalls) → Splitter2 (+ its twin Splitter2pt2) → Splitter3 (two shields and
    // the circle attack). Only Splitter3 is the boss. They keep well away from the Focus: their colliders are big.
    static void Splitters(LevelUI ui)
    {
        var s1 = Form<Splitter1>("Splitter1", null, 1400, 700, 1200, 200);
        s1.gameObject.tag = "Baws";
        s1.version = Enemy.Version.one;
        s1.boss4 = true;
        s1.delayTime = 2;
        s1.minSpawnDistanceFromFocus = 350;
        s1.wall1 = EvilWall("EvilWall-Left", s1, 150);
        s1.wall2 = EvilWall("EvilWall-Right", s1, 1770);

        var s2 = Form<Splitter2>("Splitter2", null, 1400, 700, 1500, 200);
        s2.version = Enemy.Version.two;
        s2.boss4 = true;
        s2.delayTime = 2;
        s2.bulletSpeed = 200;
        s2.minSpawnDistanceFromFocus = 350;
        s2.GetComponent<CircleCollider2D>().enabled = false;
        s2.skillLock = ui.skillLock;
        var combined = Kit.Make("Combined", s2.gameObject);
        s2.combinedCollider = LevelKit.Circle(combined, 150, true);
        combined.AddComponent<Splitter2Collider>().splitter2 = s2;
        LevelKit.Body(combined, true);
        s2.parti = LevelKit.Particles("Parti", s2.gameObject);
        s2.bulletSpawnPoint = Kit.Make("BulletSpawnPoint", s2.gameObject, 0, 110).transform;
        s1.nextSplitter = s2.gameObject;

        // The twin: Splitter2.Awake turns it on and its Start hides it until the split. Its damage is booked into
        // Splitter2's hp, so its own hp must never run out. It starts immune (and dark, in Start): each hit toggles
        // both halves, so only one of them can be struck at a time.
        var pt2 = Form<Splitter2pt2>("Splitter2pt2", null, 1000, 800, 100000, 150);
        pt2.boss4 = true;
        pt2.startsActive = false;
        pt2.immuneToTap = true;
        pt2.dontUseHPSlider = false;
        pt2.minSpawnDistanceFromFocus = 350;
        pt2.splitter2 = s2;
        pt2.parti = LevelKit.Particles("Parti", pt2.gameObject);
        pt2.bulletSpawnPoint = Kit.Make("BulletSpawnPoint", pt2.gameObject, 0, 80).transform;
        s2.splitter2pt2 = pt2;

        var s3 = Form<Splitter3>("Splitter3", null, 1400, 700, 2000, 200);
        s3.version = Enemy.Version.three;
        s3.boss4 = true;
        s3.delayTime = 2;
        s3.minSpawnDistanceFromFocus = 350;
        Final(s3);
        s3.GetComponent<CircleCollider2D>().enabled = false;
        s3.gameObject.AddComponent<Rotate>().speed = 60;
        var explosion = Kit.Make("CircleExplosion", s3.gameObject);
        LevelKit.Sprite2D(explosion, 400, 400);
        explosion.SetActive(false);
        s3.circleExplosion = explosion;
        s2.nextSplitter = s3.gameObject;

        var circle = Kit.Make("CircleAttack", null, 960, 540);
        LevelKit.Round(circle, 400, true, true);
        var attack = circle.AddComponent<CircleAttack>();
        attack.maxHp = 1;
        attack.startsActive = true;
        attack.immuneToTap = attack.immuneToBarrier = attack.immuneToBomb = true;
        attack.dontMakeFXParticles = true;
        attack.collideDamage = 5;
        attack.beans = 0;
        attack.discludeFromKillsThisPlay = true;
        attack.splitter3 = s3;
        s3.circleAttack = attack;

        var shield1 = Shield("Shield1", s3, attack, false, 99999);
        // Shield2 must fall to strikes within the stun (8 s at full hp, under 7 s near the end): 150 hp.
        var shield2 = Shield("Shield2", s3, attack, true, 150);
        attack.shield = shield1;
        attack.shield2 = shield2;
        s3.shield = shield1.gameObject;
        s3.shield2 = shield2;

        pt2.gameObject.SetActive(false);
        s2.gameObject.SetActive(false);
        s3.gameObject.SetActive(false);
        circle.SetActive(false);
    }

    // A wall at a screen edge that charges the Focus; a tap throws it back.
    static EvilWall EvilWall(string name, Splitter1 splitter, float x)
    {
        var go = Kit.Make(name, null, x, 486);
        LevelKit.Sprite2D(go, 60, 600);
        LevelKit.Box(go, 60, 600, true);
        LevelKit.Body(go, false);
        var wall = go.AddComponent<EvilWall>();
        wall.splitter = splitter;
        wall.maxHp = 200;
        wall.collideDamage = 5;
        wall.startsActive = true;
        wall.dontMakeFXParticles = true;
        go.SetActive(false);
        return wall;
    }

    static Splitter3Shield Shield(string name, Splitter3 splitter, CircleAttack attack, bool second, int hp)
    {
        var go = Kit.Make(name, null, 1400, 700);
        LevelKit.Round(go, 220, true, true);
        var shield = go.AddComponent<Splitter3Shield>();
        shield.splitter3 = splitter;
        shield.circleAttack = attack;
        shield.isShield2 = second;
        shield.maxHp = hp;
        shield.startsActive = true;
        shield.dontMakeFXParticles = true;
        shield.beans = 0;
        go.SetActive(false);
        return shield;
    }
}
