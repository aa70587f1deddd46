/*
 * Owns the object pools for the scene and is the single entry point other code uses to spawn and
 * return pooled objects. Awake loads a fixed set of pools every time, then goes through each enemy
 * and projectile pool: it either loads it or marks it dontLoadOnThisLevel, depending on the
 * matching flag on the tagged PoolLoadManager. Most of the class is thin Spawn/Despawn wrappers,
 * each forwarding to one Pool. Wrappers for conditionally loaded pools refuse and log an error
 * when their pool was marked not to load. Static counter pairs are reset in Awake and moved by the
 * wrappers, and Instance is only set once Awake has run.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake by the first instance. A later duplicate destroys its own GameObject and
    /// leaves this pointing at the first.
    /// </summary>
    public static PoolManager Instance { get; private set; }

    //Pools
    Pool dmgNumPool;
    Pool focusDmgNumPool;
    Pool hpBarPool;
    /// <summary>
    /// Unity serializes these public fields and this class never assigns them, so each must already
    /// be set when Awake runs. An unset one throws as soon as Awake calls LoadPool on it or reads
    /// its dontLoadOnThisLevel. enemyPopParti, immuneSmack and bombExplosionCollider are pools too,
    /// despite their names.
    /// </summary>
    public Pool hexRingPool, beanPool, tapColliderPool, razorPool, jetPool, jet2Pool, jet3Pool, jetBulletPool, jetBullet2Pool, jetBullet3Pool, bulletPool, walkerPool,
        swipeColliderPool, friendlyBulletPool, bombPool, bombExplosionCollider, swarmPool, rapidPool, rapid2Pool, rotatorPool, smackPool, focusHitPool, drainerPool,
        medicPool, weenusPool, electricPool, thiefPool, spikePool, muddlerPool, chargerPool, bouncerPool, absorberPool, boomerPool, disappearAnimationPool, bawsBombPool,
        bawsMineFlashPool, bawsBombExplosionPool, bawsBulletPool, miniBoomerPool, healBulletPool, weenusBulletPool, immuneSmack, hexRing2Pool, swarm2Pool, razor2Pool, bubblerPool,
        oscillationBulletPool, spiralBulletPool, shotgunBundlePool, sinewaveBulletPool, speedupBulletPool, hexRing3Pool, walker2Pool, swarm3Pool, spike2Pool, razor3Pool, rapid3Pool,
        bouncer2Pool, tutorialRazorPool, enemyPopParti, greyBarrierPool;

    /// <summary>
    /// The initializer of 4 is overwritten in Awake by rotatorPool.maxObjs. The count only moves in
    /// SpawnRotator, both overloads, and DespawnRotator; nothing here compares it with the cap.
    /// </summary>
    public static int maxRotators = 4, totalSpawnedRotators;
    /// <summary>
    /// maxThieves is 0 until Awake copies thiefPool.maxObjs into it.
    /// </summary>
    public static int maxThieves, totalSpawnedThieves;
    /// <summary>
    /// Awake never overwrites maxRapids, so it stays 4. All three rapid pools feed one counter. For
    /// example, one SpawnRapid plus two SpawnRapid3 calls leave totalSpawnedRapids at 3, one below
    /// the cap.
    /// </summary>
    public static int maxRapids = 4, totalSpawnedRapids;
    /// <summary>
    /// This is the only cap enforced inside this class.
    /// </summary>
    public static int maxEnemyPopPartis = 30, totalSpawnedEnemyPopPartis;
    /// <summary>
    /// Only spikePool counts toward this. spike2Pool is not tracked.
    /// </summary>
    public static int maxSpikes = 1, totalSpawnedSpikes;

    /// <summary>
    /// Each boolean on this object, when true, keeps the pool of the same name from loading.
    /// </summary>
    PoolLoadManager poolLoadManager;
    void Awake()
    {
        // On a duplicate, this returns before any lookup or LoadPool, so only the first instance
        // ever loads pools.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // FindGameObjectWithTag returns null when no active object carries the tag, and
        // GetComponent on it then throws. That aborts the rest of Awake, every LoadPool call
        // included. The same holds for the three pool lookups below.
        poolLoadManager = GameObject.FindGameObjectWithTag("PoolLoadManager").GetComponent<PoolLoadManager>();
        dmgNumPool = GameObject.FindGameObjectWithTag("DmgTxtPool").GetComponent<Pool>();
        focusDmgNumPool = GameObject.FindGameObjectWithTag("FocusDmgNmbPool").GetComponent<Pool>();
        hpBarPool = GameObject.FindGameObjectWithTag("HpBarPool").GetComponent<Pool>();

        // These ten pools load on every level whatever poolLoadManager says. Their wrappers near
        // the end of the class skip the dontLoadOnThisLevel check.
        tapColliderPool.LoadPool();
        swipeColliderPool.LoadPool();
        greyBarrierPool.LoadPool();
        enemyPopParti.LoadPool();
        bombExplosionCollider.LoadPool();
        bombPool.LoadPool();
        friendlyBulletPool.LoadPool();
        focusHitPool.LoadPool();
        smackPool.LoadPool();
        immuneSmack.LoadPool();

        // The bean pool and the three pools found by tag also load unconditionally.
        beanPool.LoadPool();
        dmgNumPool.LoadPool();
        focusDmgNumPool.LoadPool();
        hpBarPool.LoadPool();


        // The flag works inverted. True means the level does not need the pool, so it is marked
        // and never loaded; false loads it. Every block below follows this pattern, with one flag
        // per pool of the same name.
        if (poolLoadManager.hex)
        {
            // This code only ever sets the field to true. The else branch leaves it at whatever
            // value it already had, so a pool that was already marked stays unspawnable even after
            // LoadPool.
            hexRingPool.dontLoadOnThisLevel = true;
        }
        else
        {
            hexRingPool.LoadPool();
        }

        if (poolLoadManager.hex2)
        {
            hexRing2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            hexRing2Pool.LoadPool();
        }

        if (poolLoadManager.hex3)
        {
            hexRing3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            hexRing3Pool.LoadPool();
        }
        // jet, jet2 and jet3 are separate pools with separate flags. Enabling one does not make
        // the others spawnable.
        if (poolLoadManager.jet)
        {
            jetPool.dontLoadOnThisLevel = true;
        }
        else
        {
            jetPool.LoadPool();
        }

        if (poolLoadManager.jet2)
        {
            jet2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            jet2Pool.LoadPool();
        }
        if (poolLoadManager.jet3)
        {
            jet3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            jet3Pool.LoadPool();
        }
        // The three rapid pools load independently, but their wrappers later share
        // totalSpawnedRapids and the one maxRapids cap.
        if (poolLoadManager.rapid)
        {
            rapidPool.dontLoadOnThisLevel = true;
        }
        else
        {
            rapidPool.LoadPool();
        }
        if (poolLoadManager.rapid2)
        {
            rapid2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            rapid2Pool.LoadPool();
        }

        if (poolLoadManager.rapid3)
        {
            rapid3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            rapid3Pool.LoadPool();
        }

        // The tutorial razor has its own flag and pool, separate from razor, razor2 and razor3.
        if (poolLoadManager.tutorialRazor)
        {
            tutorialRazorPool.dontLoadOnThisLevel = true;
        }
        else
        {
            tutorialRazorPool.LoadPool();
        }

        if (poolLoadManager.razor)
        {
            razorPool.dontLoadOnThisLevel = true;
        }
        else
        {
            razorPool.LoadPool();
        }

        if (poolLoadManager.razor2)
        {
            razor2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            razor2Pool.LoadPool();
        }

        if (poolLoadManager.razor3)
        {
            razor3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            razor3Pool.LoadPool();
        }

        if (poolLoadManager.swarm)
        {
            swarmPool.dontLoadOnThisLevel = true;
        }
        else
        {
            swarmPool.LoadPool();
        }

        if (poolLoadManager.swarm2)
        {
            swarm2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            swarm2Pool.LoadPool();
        }

        if (poolLoadManager.swarm3)
        {
            swarm3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            swarm3Pool.LoadPool();
        }

        if (poolLoadManager.walker)
        {
            walkerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            walkerPool.LoadPool();
        }

        if (poolLoadManager.walker2)
        {
            walker2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            walker2Pool.LoadPool();
        }

        // Whether or not this branch loads rotatorPool, maxRotators is copied from its maxObjs at
        // the end of Awake.
        if (poolLoadManager.rotator)
        {
            rotatorPool.dontLoadOnThisLevel = true;
        }
        else
        {
            rotatorPool.LoadPool();
        }
        if (poolLoadManager.absorber)
        {
            absorberPool.dontLoadOnThisLevel = true;
        }
        else
        {
            absorberPool.LoadPool();
        }
        if (poolLoadManager.boomer)
        {
            boomerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            boomerPool.LoadPool();
        }
        if (poolLoadManager.charger)
        {
            chargerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            chargerPool.LoadPool();
        }
        if (poolLoadManager.drainer)
        {
            drainerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            drainerPool.LoadPool();
        }
        if (poolLoadManager.electric)
        {
            electricPool.dontLoadOnThisLevel = true;
        }
        else
        {
            electricPool.LoadPool();
        }
        if (poolLoadManager.medic)
        {
            medicPool.dontLoadOnThisLevel = true;
        }
        else
        {
            medicPool.LoadPool();
        }
        if (poolLoadManager.muddler)
        {
            muddlerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            muddlerPool.LoadPool();
        }
        // spike and spike2 load independently, but only spikePool's spawns are counted in
        // totalSpawnedSpikes.
        if (poolLoadManager.spike)
        {
            spikePool.dontLoadOnThisLevel = true;
        }
        else
        {
            spikePool.LoadPool();
        }

        if (poolLoadManager.spike2)
        {
            spike2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            spike2Pool.LoadPool();
        }
        // Like the rotator cap, maxThieves is read from thiefPool.maxObjs whether or not this
        // branch loads the pool.
        if (poolLoadManager.thief)
        {
            thiefPool.dontLoadOnThisLevel = true;
        }
        else
        {
            thiefPool.LoadPool();
        }
        if (poolLoadManager.bouncer)
        {
            bouncerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bouncerPool.LoadPool();
        }
        if (poolLoadManager.bouncer2)
        {
            bouncer2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            bouncer2Pool.LoadPool();
        }
        if (poolLoadManager.weenus)
        {
            weenusPool.dontLoadOnThisLevel = true;
        }
        else
        {
            weenusPool.LoadPool();
        }

        if (poolLoadManager.bubbler) {
            bubblerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bubblerPool.LoadPool();
        }

        // bulletPool backs both SpawnBullet overloads, so this single flag gates both.
        if (poolLoadManager.bullet)
        {
            bulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bulletPool.LoadPool();
        }
        // The three jet bullet pools are separate from bulletPool and from each other, each with
        // its own flag.
        if (poolLoadManager.jetBullet)
        {
            jetBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            jetBulletPool.LoadPool();
        }

        if (poolLoadManager.jetBullet2)
        {
            jetBullet2Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            jetBullet2Pool.LoadPool();
        }
        if (poolLoadManager.jetBullet3)
        {
            jetBullet3Pool.dontLoadOnThisLevel = true;
        }
        else
        {
            jetBullet3Pool.LoadPool();
        }
        if (poolLoadManager.disappearAnimation)
        {
            disappearAnimationPool.dontLoadOnThisLevel = true;
        }
        else
        {
            disappearAnimationPool.LoadPool();
        }
        // The four baws pools load separately. A level can load the bomb without its explosion
        // pool, in which case SpawnBawsBombExplosion only logs an error.
        if (poolLoadManager.bawsBomb)
        {
            bawsBombPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bawsBombPool.LoadPool();
        }
        if (poolLoadManager.bawsMineFlash)
        {
            bawsMineFlashPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bawsMineFlashPool.LoadPool();
        }

        if (poolLoadManager.bawsBombExplosion)
        {
            bawsBombExplosionPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bawsBombExplosionPool.LoadPool();
        }
        if (poolLoadManager.bawsBullet)
        {
            bawsBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            bawsBulletPool.LoadPool();
        }

        // miniBoomer has its own flag, apart from boomer; SpawnMiniBoomer checks only this pool.
        if (poolLoadManager.miniBoomer)
        {
            miniBoomerPool.dontLoadOnThisLevel = true;
        }
        else
        {
            miniBoomerPool.LoadPool();
        }

        if (poolLoadManager.healBullet)
        {
            healBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            healBulletPool.LoadPool();
        }

        if (poolLoadManager.weenusBullet)
        {
            weenusBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            weenusBulletPool.LoadPool();
        }

        if (poolLoadManager.oscillationBullet)
        {
            oscillationBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            oscillationBulletPool.LoadPool();
        }

        if (poolLoadManager.spiralBullet)
        {
            spiralBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            spiralBulletPool.LoadPool();
        }

        if (poolLoadManager.shotgunBundle)
        {
            shotgunBundlePool.dontLoadOnThisLevel = true;
        }
        else
        {
            shotgunBundlePool.LoadPool();
        }

        if (poolLoadManager.sinewaveBullet)
        {
            sinewaveBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            sinewaveBulletPool.LoadPool();
        }

        if (poolLoadManager.speedupBullet)
        {
            speedupBulletPool.dontLoadOnThisLevel = true;
        }
        else
        {
            speedupBulletPool.LoadPool();
        }

        // This is read whether or not rotatorPool was loaded above.
        maxRotators = rotatorPool.maxObjs;
        // Statics survive scene reloads, so the per-level counters are cleared here.
        totalSpawnedRotators = 0;
        maxThieves = thiefPool.maxObjs;
        totalSpawnedThieves = 0;
        // The rapid, spike and pop caps keep their field initializers; only the counts are reset
        // here.
        totalSpawnedRapids = 0;
        totalSpawnedEnemyPopPartis = 0;
        totalSpawnedSpikes = 0;
    }

    //Small Enemies
    public void SpawnHexRing(Vector3 pos)
    {
        // Every wrapper for a conditionally loaded pool checks this flag first. When it is set,
        // nothing spawns and only an error naming the pool's GameObject is logged. A level that
        // calls a disabled pool keeps running but reports it.
        if (!hexRingPool.dontLoadOnThisLevel)
        {
            // The second argument is passed straight to Pool.Spawn. Wrappers differ in passing
            // true or false, so keep the existing value when copying one.
            hexRingPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(hexRingPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    /// <summary>
    /// Despawn takes no argument, so the Pool, not this wrapper, decides which active object goes
    /// back. There is no flag check: this calls the pool even if it was marked not to load.
    /// </summary>
    public void DespawnHexRing()
    {
        hexRingPool.Despawn();
    }
    public void SpawnHexRing2(Vector3 pos)
    {
        if (!hexRing2Pool.dontLoadOnThisLevel)
        {
            hexRing2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(hexRing2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnHexRing2()
    {
        hexRing2Pool.Despawn();
    }
    public void SpawnHexRing3(Vector3 pos)
    {
        if (!hexRing3Pool.dontLoadOnThisLevel)
        {
            hexRing3Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(hexRing3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnHexRing3()
    {
        hexRing3Pool.Despawn();
    }

    public void SpawnTutRazor(Vector3 pos) {
        if (!tutorialRazorPool.dontLoadOnThisLevel) {
            // Same pattern as SpawnRazor but on the separate tutorial pool, so a level must clear
            // the tutorialRazor flag to use it.
            tutorialRazorPool.Spawn(pos, true);
        }
        else {
            Debug.LogError(tutorialRazorPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnTutRazor() {
        tutorialRazorPool.Despawn();
    }
    public void SpawnRazor(Vector3 pos)
    {
        if (!razorPool.dontLoadOnThisLevel)
        {
            razorPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(razorPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRazor()
    {
        razorPool.Despawn();
    }
    public void SpawnRazor2(Vector3 pos)
    {
        if (!razor2Pool.dontLoadOnThisLevel)
        {
            razor2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(razor2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRazor2()
    {
        razor2Pool.Despawn();
    }
    public void SpawnRazor3(Vector3 pos)
    {
        if (!razor3Pool.dontLoadOnThisLevel)
        {
            razor3Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(razor3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRazor3()
    {
        razor3Pool.Despawn();
    }

    public void SpawnJet(Vector3 pos)
    {
        if (!jetPool.dontLoadOnThisLevel)
        {
            jetPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(jetPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnJet()
    {
        jetPool.Despawn();
    }

    public void SpawnJet2(Vector3 pos)
    {
        if (!jet2Pool.dontLoadOnThisLevel)
        {
            jet2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(jet2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnJet2()
    {
        jet2Pool.Despawn();
    }
    public void SpawnJet3(Vector3 pos)
    {
        if (!jet3Pool.dontLoadOnThisLevel)
        {
            jet3Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(jet3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnJet3()
    {
        jet3Pool.Despawn();
    }
    public void SpawnJetBullet(Vector3 pos, Enemy firingJet, int dmg, float speed)
    {
        if (!jetBulletPool.dontLoadOnThisLevel)
        {
            // Jet bullets always pass false for the last argument, where SpawnBullet lets the
            // caller choose. firingJet, dmg and speed go to the pool unchanged.
            jetBulletPool.SpawnWithGameObject(pos, firingJet, dmg, speed, false);
        }
        else
        {
            Debug.LogError(jetBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnJetBullet()
    {
        jetBulletPool.Despawn();
    }

    public void SpawnJetBullet2(Vector3 pos, Enemy firingJet, int dmg, float bulletSpeed)
    {
        if (!jetBullet2Pool.dontLoadOnThisLevel)
        {
            jetBullet2Pool.SpawnWithGameObject(pos, firingJet, dmg, bulletSpeed, false);
        }
        else
        {
            Debug.LogError(jetBullet2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }
    }
    public void DespawnJetBullet2()
    {
        jetBullet2Pool.Despawn();
    }
    public void SpawnJetBullet3(Vector3 pos, Enemy firingJet, int dmg, float bulletSpeed)
    {
        if(!jetBullet3Pool.dontLoadOnThisLevel)
        {
            jetBullet3Pool.SpawnWithGameObject(pos, firingJet, dmg, bulletSpeed, false);
        }
        else
        {
            Debug.LogError(jetBullet3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnJetBullet3()
    {
        jetBullet3Pool.Despawn();
    }
    public void SpawnWalker(Vector3 pos)
    {
        if (!walkerPool.dontLoadOnThisLevel)
        {
            walkerPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(walkerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    /// <summary>
    /// This parameterless overload passes no position, so where the walker appears is left to
    /// Pool.Spawn(bool). Walker2, rotator, weenus, electric, muddler, charger, bouncer, bouncer2,
    /// absorber, boomer and bubbler have matching overloads.
    /// </summary>
    public void SpawnWalker()
    {
        if (!walkerPool.dontLoadOnThisLevel)
        {
            walkerPool.Spawn(true);
        }
        else
        {
            Debug.LogError(walkerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnWalker()
    {
        walkerPool.Despawn();
    }
    public void SpawnWalker2(Vector3 pos)
    {
        if (!walker2Pool.dontLoadOnThisLevel)
        {
            walker2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(walker2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnWalker2()
    {
        if (!walker2Pool.dontLoadOnThisLevel)
        {
            walker2Pool.Spawn(true);
        }
        else
        {
            Debug.LogError(walker2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnWalker2()
    {
        walker2Pool.Despawn();
    }
    public void SpawnSwarm(Vector3 pos)
    {
        if (!swarmPool.dontLoadOnThisLevel)
        {
            // The swarm wrappers pass false here, where the hex ring, razor, jet and walker
            // wrappers pass true.
            swarmPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(swarmPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnSwarm()
    {
        swarmPool.Despawn();
    }

    public void SpawnSwarm2(Vector3 pos)
    {
        if (!swarm2Pool.dontLoadOnThisLevel)
        {
            swarm2Pool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(swarm2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnSwarm2()
    {
        swarm2Pool.Despawn();
    }
    public void SpawnSwarm3(Vector3 pos)
    {
        if (!swarm3Pool.dontLoadOnThisLevel)
        {
            swarm3Pool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(swarm3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnSwarm3()
    {
        swarm3Pool.Despawn();
    }
    public void SpawnRapid(Vector3 pos)
    {
        if (!rapidPool.dontLoadOnThisLevel)
        {
            rapidPool.Spawn(pos, true);
            // The count rises only when the flag check passes. A refused spawn leaves it alone.
            totalSpawnedRapids++;
        }
        else
        {
            Debug.LogError(rapidPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRapid()
    {
        rapidPool.Despawn();
        // This decrement runs unconditionally. Each call must match one counted SpawnRapid,
        // SpawnRapid2 or SpawnRapid3, or the shared total drifts away from the number actually
        // out.
        totalSpawnedRapids--;
    }

    public void SpawnRapid2(Vector3 pos)
    {
        if (!rapid2Pool.dontLoadOnThisLevel)
        {
            rapid2Pool.Spawn(pos, true);
            // This adds to the same totalSpawnedRapids as SpawnRapid, so rapid2 spawns use up the
            // shared cap of 4.
            totalSpawnedRapids++;
        }
        else
        {
            Debug.LogError(rapid2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRapid2()
    {
        rapid2Pool.Despawn();
        totalSpawnedRapids--;
    }
    public void SpawnRapid3(Vector3 pos)
    {
        if (!rapid3Pool.dontLoadOnThisLevel)
        {
            rapid3Pool.Spawn(pos, true);
            // rapid3 also counts toward the shared rapid total.
            totalSpawnedRapids++;
        }
        else
        {
            Debug.LogError(rapid3Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnRapid3()
    {
        rapid3Pool.Despawn();
        totalSpawnedRapids--;
    }
    public void SpawnRotator(Vector3 pos)
    {
        if (!rotatorPool.dontLoadOnThisLevel)
        {
            rotatorPool.Spawn(pos, true);
            // The count is raised only after Pool.Spawn is called, and only on this branch.
            totalSpawnedRotators++;

        }
        else
        {
            Debug.LogError(rotatorPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }
    }
    public void SpawnRotator()
    {
        if (!rotatorPool.dontLoadOnThisLevel)
        {
            rotatorPool.Spawn(true);
            // The parameterless overload counts exactly like the positioned one, so both share
            // maxRotators.
            totalSpawnedRotators++;

        }
        else
        {
            Debug.LogError(rotatorPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }
    }

    public void DespawnRotator()
    {
        // Here the count drops before the pool call, the reverse of the spawn wrappers, and again
        // without any check. Each call must pair with one counted SpawnRotator.
        totalSpawnedRotators--;
        rotatorPool.Despawn();
    }

    //Bullets
    public void SpawnBullet(Vector3 pos, Enemy firingEnemy, int dmg, float speed, bool doNotPointToFocus = false)
    {
        if (!bulletPool.dontLoadOnThisLevel)
        {
            // doNotPointToFocus defaults to false in this overload, so callers that leave it out
            // get false. pos, firingEnemy, dmg and speed go to the pool as given.
            bulletPool.SpawnWithGameObject(pos, firingEnemy, dmg, speed, doNotPointToFocus);
        }
        else
        {
            Debug.LogError(bulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

        
    }
    public void SpawnBullet(Vector3 pos, Enemy firingEnemy, int dmg, float speed, Quaternion angle, bool doNotPointToFocus)
    {
        if (!bulletPool.dontLoadOnThisLevel)
        {
            // This overload adds an explicit rotation and has no default for doNotPointToFocus.
            // All arguments go to the SpawnWithGameObject overload that takes a Quaternion.
            bulletPool.SpawnWithGameObject(pos, firingEnemy, dmg, speed, angle, doNotPointToFocus);
        }
        else
        {
            Debug.LogError(bulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBullet()
    {
        // Both SpawnBullet overloads draw from bulletPool, so this one despawn serves either.
        bulletPool.Despawn();
    }




    //Medium enemies
    public void SpawnDrainer(Vector3 pos)
    {
        if (!drainerPool.dontLoadOnThisLevel)
        {
            drainerPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(drainerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnDrainer()
    {
        drainerPool.Despawn();
    }
    public void SpawnMedic(Vector3 pos)
    {
        if (!medicPool.dontLoadOnThisLevel)
        {
            medicPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(medicPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnMedic()
    {
        medicPool.Despawn();
    }
    public void SpawnWeenus(Vector3 pos)
    {
        if (!weenusPool.dontLoadOnThisLevel)
        {
            weenusPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(weenusPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnWeenus()
    {
        if (!weenusPool.dontLoadOnThisLevel)
        {
            // Like the other parameterless overloads, this forwards only the boolean, which
            // matches the positioned SpawnWeenus.
            weenusPool.Spawn(true);
        }
        else
        {
            Debug.LogError(weenusPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnWeenus()
    {
        weenusPool.Despawn();
    }

    public void SpawnElectric(Vector3 pos)
    {
        if (!electricPool.dontLoadOnThisLevel)
        {
            electricPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(electricPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnElectric()
    {
        if (!electricPool.dontLoadOnThisLevel)
        {
            electricPool.Spawn(true);
        }
        else
        {
            Debug.LogError(electricPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnElectric()
    {
        electricPool.Despawn();
    }

    public void SpawnThief(Vector3 pos)
    {
        if (!thiefPool.dontLoadOnThisLevel)
        {
            // Thieves pass false to Spawn and are counted only on this branch.
            thiefPool.Spawn(pos, false);
            totalSpawnedThieves++;
        }
        else
        {
            Debug.LogError(thiefPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnThief()
    {
        thiefPool.Despawn();
        // This decrement is unconditional, so each call must pair with one SpawnThief that
        // actually reached the pool.
        totalSpawnedThieves--;
    }
    public void SpawnSpike(Vector3 pos)
    {
        if (!spikePool.dontLoadOnThisLevel)
        {
            // Only this wrapper raises totalSpawnedSpikes; SpawnSpike2 leaves it alone.
            spikePool.Spawn(pos, true);
            totalSpawnedSpikes++;
        }
        else
        {
            Debug.LogError(spikePool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    /// <summary>
    /// Must pair with a successful SpawnSpike.
    /// </summary>
    public void DespawnSpike()
    {
        spikePool.Despawn();
        totalSpawnedSpikes--;
    }

    public void SpawnSpike2(Vector3 pos)
    {
        if (!spike2Pool.dontLoadOnThisLevel)
        {
            // spike2Pool has no counter, so its spawns and despawns never affect
            // totalSpawnedSpikes or the maxSpikes comparison.
            spike2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(spike2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnSpike2()
    {
        spike2Pool.Despawn();
    }
    public void SpawnMuddler(Vector3 pos)
    {
        if (!muddlerPool.dontLoadOnThisLevel)
        {
            muddlerPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(muddlerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnMuddler()
    {
        if (!muddlerPool.dontLoadOnThisLevel)
        {
            muddlerPool.Spawn(true);
        }
        else
        {
            Debug.LogError(muddlerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnMuddler()
    {
        muddlerPool.Despawn();
    }
    public void SpawnCharger(Vector3 pos)
    {
        if (!chargerPool.dontLoadOnThisLevel)
        {
            chargerPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(chargerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnCharger()
    {
        if (!chargerPool.dontLoadOnThisLevel)
        {
            chargerPool.Spawn(true);
        }
        else
        {
            Debug.LogError(chargerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }

    public void DespawnCharger()
    {
        chargerPool.Despawn();
    }
    public void SpawnBouncer(Vector3 pos)
    {
        if (!bouncerPool.dontLoadOnThisLevel)
        {
            bouncerPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(bouncerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnBouncer()
    {
        if (!bouncerPool.dontLoadOnThisLevel)
        {
            bouncerPool.Spawn(true);
        }
        else
        {
            Debug.LogError(bouncerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBouncer()
    {
        bouncerPool.Despawn();
    }
    public void SpawnBouncer2(Vector3 pos)
    {
        if (!bouncer2Pool.dontLoadOnThisLevel)
        {
            bouncer2Pool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(bouncer2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnBouncer2()
    {
        if (!bouncer2Pool.dontLoadOnThisLevel)
        {
            bouncer2Pool.Spawn(true);
        }
        else
        {
            Debug.LogError(bouncer2Pool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBouncer2()
    {
        bouncer2Pool.Despawn();
    }

    public void SpawnAbsorber(Vector3 pos)
    {
        if (!absorberPool.dontLoadOnThisLevel)
        {
            absorberPool.Spawn(pos, true);
        }
        else
        {
            Debug.LogError(absorberPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnAbsorber()
    {
        if (!absorberPool.dontLoadOnThisLevel)
        {
            absorberPool.Spawn(true);
        }
        else
        {
            Debug.LogError(absorberPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnAbsorber()
    {
        absorberPool.Despawn();
    }
    public void SpawnBoomer(Vector3 pos)
    {
        if (!boomerPool.dontLoadOnThisLevel)
        {
            boomerPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(boomerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnBoomer()
    {
        if (!boomerPool.dontLoadOnThisLevel)
        {
            // The parameterless boomer overload passes false, just as its positioned version does.
            boomerPool.Spawn(false);
        }
        else
        {
            Debug.LogError(boomerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBoomer()
    {
        boomerPool.Despawn();
    }

    public void SpawnBubbler(Vector3 pos)
    {
        if (!bubblerPool.dontLoadOnThisLevel)
        {
            bubblerPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(bubblerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void SpawnBubbler()
    {
        if (!bubblerPool.dontLoadOnThisLevel)
        {
            // The bubbler also passes false in both overloads.
            bubblerPool.Spawn(false);
        }
        else
        {
            Debug.LogError(bubblerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBubbler()
    {
        bubblerPool.Despawn();
    }


    //boss attack projectiles
    public void SpawnDisappearAnimation(Vector3 pos)
    {
        if (!disappearAnimationPool.dontLoadOnThisLevel)
        {
            // From here on, the boss and shock projectile wrappers pass false to Spawn.
            disappearAnimationPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(disappearAnimationPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnDisappearAnimation()
    {
        disappearAnimationPool.Despawn();
    }
    public void SpawnBawsBomb(Vector3 pos)
    {
        if (!bawsBombPool.dontLoadOnThisLevel)
        {
            bawsBombPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(bawsBombPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBawsBomb()
    {
        bawsBombPool.Despawn();
    }
    public void SpawnBawsMineFlash(Vector3 pos)
    {
        if (!bawsMineFlashPool.dontLoadOnThisLevel)
        {
            bawsMineFlashPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(bawsMineFlashPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBawsMineFlash()
    {
        bawsMineFlashPool.Despawn();
    }

    public void SpawnBawsBombExplosion(Vector3 pos)
    {
        if (!bawsBombExplosionPool.dontLoadOnThisLevel)
        {
            bawsBombExplosionPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(bawsBombExplosionPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnBawsBombExplosion()
    {
        bawsBombExplosionPool.Despawn();
    }
    public void SpawnBawsBullet(Vector3 pos)
    {
        if (!bawsBulletPool.dontLoadOnThisLevel)
        {
            bawsBulletPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(bawsBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnBawsBullet()
    {
        bawsBulletPool.Despawn();
    }

    //Shock attack bullets
    public void SpawnMiniBoomer(Vector3 pos, Quaternion rotation)
    {
        if (!miniBoomerPool.dontLoadOnThisLevel)
        {
            // SpawnWithRotation takes the caller's rotation and no boolean. It is the same call
            // the friendly bullet wrapper uses, but on miniBoomerPool.
            miniBoomerPool.SpawnWithRotation(pos, rotation);
        }
        else
        {
            Debug.LogError(miniBoomerPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }


    }
    public void DespawnMiniBoomer()
    {
        miniBoomerPool.Despawn();
    }

    public void SpawnHealBullet(Vector3 pos)
    {
        if (!healBulletPool.dontLoadOnThisLevel)
        {
            // Unlike the weenus bullet, the heal bullet gets only a position: no firing enemy,
            // damage or speed.
            healBulletPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(healBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnHealBullet()
    {
        healBulletPool.Despawn();
    }

    public void SpawnWeenusBullet(Vector3 pos, Enemy firingEnemy, int dmg, float speed, bool doNotPointToFocus)
    {
        if (!weenusBulletPool.dontLoadOnThisLevel)
        {
            // doNotPointToFocus has no default here, so every caller must choose it.
            weenusBulletPool.SpawnWithGameObject(pos, firingEnemy, dmg, speed, doNotPointToFocus);
        }
        else
        {
            Debug.LogError(weenusBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }
    }
    public void DespawnWeenusBullet()
    {
        weenusBulletPool.Despawn();
    }

    public void SpawnOscillationBullet(Vector3 pos)
    {
        if (!oscillationBulletPool.dontLoadOnThisLevel)
        {
            oscillationBulletPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(oscillationBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnOscillationBullet()
    {
        oscillationBulletPool.Despawn();
    }

    public void SpawnSpiralBullet(Vector3 pos)
    {
        if (!spiralBulletPool.dontLoadOnThisLevel)
        {
            spiralBulletPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(spiralBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnSpiralBullet()
    {
        spiralBulletPool.Despawn();
    }

    public void SpawnShotgunBundle(Vector3 pos)
    {
        if (!shotgunBundlePool.dontLoadOnThisLevel)
        {
            shotgunBundlePool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(shotgunBundlePool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnShotgunBundle()
    {
        shotgunBundlePool.Despawn();
    }

    public void SpawnSinewaveBullet(Vector3 pos, int dmg)
    {
        if (!sinewaveBulletPool.dontLoadOnThisLevel)
        {
            // The pool is sent no firing enemy and a speed of 0. Only the position and dmg come
            // from the caller.
            sinewaveBulletPool.SpawnWithGameObject(pos, null, dmg, 0, false);
        }
        else
        {
            Debug.LogError(sinewaveBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnSinewaveBullet()
    {
        sinewaveBulletPool.Despawn();
    }

    public void SpawnSpeedupBullet(Vector3 pos)
    {
        if (!speedupBulletPool.dontLoadOnThisLevel)
        {
            speedupBulletPool.Spawn(pos, false);
        }
        else
        {
            Debug.LogError(speedupBulletPool.gameObject.name + " was told not to load on this level, turn that on to spawn it.");
        }

    }
    public void DespawnSpeedupBullet()
    {
        speedupBulletPool.Despawn();
    }



    public void SpawnFriendBullet(Vector3 pos, Quaternion rotation)
    {
        // There is no flag check, because friendlyBulletPool always loads in Awake. The same holds
        // for every wrapper from here to the end of the class.
        friendlyBulletPool.SpawnWithRotation(pos, rotation);
    }
    public void DespawnFriendBullet()
    {
        friendlyBulletPool.Despawn();
    }
    //Tap Collider

    public void SpawnTapCollider(Vector3 pos)
    {
        // SpawnTap takes only a position.
        tapColliderPool.SpawnTap(pos);
    }
    public void DespawnTapCollider()
    {
        tapColliderPool.Despawn();
    }
    //Smacks

    public void SpawnSmack(Vector3 pos)
    {
        // smackPool and immuneSmack always load, so their spawns go straight to the pool with
        // false as the second argument.
        smackPool.Spawn(pos, false);
    }
    public void DespawnSmack()
    {
        smackPool.Despawn();
    }
    
    public void SpawnImmuneSmack(Vector3 pos)
    {
        immuneSmack.Spawn(pos, false);
    }
    public void DespawnImmuneSmack()
    {
        immuneSmack.Despawn();
    }
    //focus hits
    public void SpawnFocusHit(Vector3 pos)
    {
        // focusHitPool is another always-loaded pool and also passes false.
        focusHitPool.Spawn(pos, false);
    }
    public void DespawnFocusHit()
    {
        focusHitPool.Despawn();
    }
    //Swipe Colliders
    public void SpawnSwipeCollider(Vector3 spawnPos, Quaternion rotation, float swipeLength)
    {
        // Position, rotation and swipeLength go to Pool.SpawnSwipe unchanged.
        swipeColliderPool.SpawnSwipe(spawnPos, rotation, swipeLength);
    }
    public void DespawnSwipeCollider()
    {
        swipeColliderPool.Despawn();
    }

    //GreyBarriers
    public void SpawnGreyBarrier(Vector3 spawnPos, Quaternion rotation, float swipeLength)
    {
        // This uses the same SpawnSwipe call as the swipe collider but on greyBarrierPool, so it
        // takes the same three arguments.
        greyBarrierPool.SpawnSwipe(spawnPos, rotation, swipeLength);
    }
    public void DespawnGreyBarrier()
    {
        greyBarrierPool.Despawn();
    }

    public int GetCurrentSwipes()
    {
        // This reports only swipeColliderPool's active count. Grey barriers spawned through the
        // same SpawnSwipe call on their own pool are not included.
        return swipeColliderPool.currentActiveObjs;
    }

    //bombs
    public void SpawnBomb(Vector3 pos, float chargeMultiplier)
    {
        // Both bomb wrappers call SpawnBomb with the same arguments but on different pools.
        // Spawning one never spawns the other, so a caller that needs both must call each.
        bombPool.SpawnBomb(pos, chargeMultiplier);
    }
    public void DespawnBomb()
    {
        bombPool.Despawn();
    }

    //bomb colliders
    public void SpawnBombCollider(Vector3 pos, float chargeMultiplier)
    {
        bombExplosionCollider.SpawnBomb(pos, chargeMultiplier);
    }
    public void DespawnBombCollider()
    {
        bombExplosionCollider.Despawn();
    }

    //Beans
    public void SpawnBean(Vector3 pos, int value)
    {
        // The bean's value goes to the pool with the position; this wrapper does not check it.
        beanPool.SpawnBean(pos, value);
    }
    public void DespawnBean()
    {
        beanPool.Despawn();
    }

    //EnemyPopPartis
    public void SpawnEnemyPopParti(Vector3 pos) {
        // This is a silent cap with no log. With the cap of 30, a call at count 29 spawns and
        // brings it to 30. The next call does nothing until a DespawnEnemyPopParti brings the
        // count back to 29.
        if (totalSpawnedEnemyPopPartis < maxEnemyPopPartis)
        {
            enemyPopParti.Spawn(pos, false);
            totalSpawnedEnemyPopPartis++;
        }

    }

    public void DespawnEnemyPopParti() {
        // The count drops before the pool call and without any check. Each call must match one
        // spawn that passed the cap, or the gate above lets extra particles through.
        totalSpawnedEnemyPopPartis--;
        enemyPopParti.Despawn();
    }
    //Dmg Nums
    public void SpawnDmgNum(Vector3 position, int dmg, Color color)
    {
        // Damage numbers come from the pool found by the DmgTxtPool tag. SpawnFocusDmgNum has the
        // same signature but uses a separate pool.
        dmgNumPool.SpawnDmgNumbers(position, dmg, color);
    }
    public void DeSpawnDmgNum()
    {
        dmgNumPool.Despawn();
    }
    public void SpawnFocusDmgNum(Vector3 position, int dmg, Color color)
    {
        // This uses the pool found by the FocusDmgNmbPool tag, separate from dmgNumPool.
        focusDmgNumPool.SpawnDmgNumbers(position, dmg, color);
    }
    public void DeSpawnFocusDmgNum()
    {
        focusDmgNumPool.Despawn();
    }
    //Hp Bars
    public void SpawnHpBar(Enemy enemy)
    {
        // This passes the Enemy itself rather than a position, leaving the Pool to decide how the
        // bar relates to it.
        hpBarPool.SpawnHealthBar(enemy);
    }
    public void DeSpawnHpBar()
    {
        hpBarPool.Despawn();
    }
}
