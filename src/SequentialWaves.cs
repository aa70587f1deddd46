/*
 * Runs enemy waves for a level by choosing, from the difficulty value, which enemies to pass to
 * the inherited Spawn method each time a new wave is due. A wave is requested once in Start, again
 * each time CheckForNextSpawn (fed by Enemy.theDeadEnemyEvent) brings enemiesLeft to zero, and
 * optionally on a fixed interval in Update. SpawnNextWave then does one of three things: it
 * follows a scripted list keyed by the wave counter, picks a random pattern different from the
 * previous one, or starts coroutines that feed enemies in over time. The victory flag is set by
 * UIManager.OnTurnOffSpawning or by running out of waves. It stops the wave chain and the
 * ContinuousSpawn and PowerupSpawnChance loops. OnEnable must run before the first wave, because
 * it resets wave, intensify, spawnIncreaser and the first-call flags that the branches test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds on SpawnManager, which supplies Spawn, enemiesLeft, spawning and the lifecycle methods;
/// every override here calls the base version first so the base setup runs before this class adds
/// its own state and subscriptions.
/// </summary>
public class SequentialWaves : SpawnManager {
    // UI
    [HideInInspector]
    public int wavesToWin;
    // WaveClearedEvent
    public delegate void WaveClearedEvent();
    /// <summary>
    /// Static, so one subscription hears clears from every SequentialWaves instance; it is raised
    /// only when seqWinCond is the waves condition, including on the clear that ends the run.
    /// </summary>
    public static event WaveClearedEvent OnWaveCleared;
    /// <summary>
    /// Serves two roles depending on difficulty: a step counter advanced once per call for scripted
    /// levels, or the last random pattern number for shuffled levels. WaitToSpawn compares against
    /// it to cancel delayed spawns when the next wave begins.
    /// </summary>
    private int wave;
    // Waves Left
    public static int wavesLeft;

    /// <summary>
    /// Guards one-time setup inside SpawnNextWave, such as starting the background ContinuousSpawn
    /// loops in difficulties 19, 21, 22 and 25; OnEnable sets it back to true.
    /// </summary>
    private bool firstTurn = true;
    /// <summary>
    /// Guards first-call setup for difficulties 26 to 35, where it zeroes wave and starts the
    /// powerup loops; Intensifier also clears it, so starting Intensifier before the first wave
    /// would skip that setup.
    /// </summary>
    private bool firstSpawn = true;
    /// <summary>
    /// Once true it stays true for this enable cycle, and it stops Update, CheckForNextSpawn,
    /// ContinuousSpawn and PowerupSpawnChance from spawning more; OnEnable resets it to false.
    /// </summary>
    private bool victory;

    // UI
    [HideInInspector]
    public int difficulty;
    /// <summary>
    /// When true, Update spawns a new wave every spawnTimer seconds regardless of how many enemies
    /// remain, on top of the waves triggered by clears.
    /// </summary>
    [HideInInspector]
    public bool useSpawnTimer;
    /// <summary>
    /// Interval in seconds for the timed waves; difficulties 5, 10 and 14 lower it by a small step
    /// on each wave down to a floor, so the timed waves speed up as play goes on.
    /// </summary>
    [HideInInspector]
    public float spawnTimer;
    /// <summary>
    /// Seconds elapsed since the last timed wave; it only grows while timed spawning is active, so
    /// pauses in spawning or victory freeze it rather than reset it.
    /// </summary>
    private float timeTilSpawn;

    /// <summary>
    /// Reused per difficulty: a growing enemy count in difficulties 1, 2 and 14, and in later
    /// difficulties a throwaway random roll that decides bonus bubbler and boomer spawns.
    /// </summary>
    private int spawnIncreaser;
    /// <summary>
    /// Holds the last randomly picked pattern so the shuffled difficulties can reroll until they
    /// get a different one; it starts at 0, which no roll produces, so the first pick is never
    /// rejected.
    /// </summary>
    private int previousSpawnNumber;
    /// <summary>
    /// Countdown in difficulty 5 and count-up in difficulty 10 that schedule extra enemies every
    /// few waves; Intensifier adds to it on a timer. OnEnable resets it to 0.
    /// </summary>
    private int intensify;
    /// <summary>
    /// A public flag flipped or tested by several difficulties: it picks the alternate wave in 1,
    /// alternates razorTut and walker in 33, adds a jet2 every other wave in 14, and delays the
    /// background loops by one wave in 25.
    /// </summary>
    public bool otherThing;
    /// <summary>
    /// When true, CheckForNextSpawn still counts deaths but no longer starts a wave on zero,
    /// leaving Update's timer and the background coroutines as the only wave sources; difficulty 25
    /// sets it and nothing in this class clears it.
    /// </summary>
    private bool dontSpawnNewWaveOnNoEnemies;

    /// <summary>
    /// Only the waves condition makes clears count down wavesLeft and raise OnWaveCleared; with any
    /// other value clears just spawn the next wave until victory comes from UIManager.
    /// </summary>
    public LevelData.WinningCondition seqWinCond;


    public override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// Resets per-run state and subscribes to the four static events; because it runs before Start,
    /// the first SpawnNextWave call from Start sees wave at 1 and both first-call flags set.
    /// </summary>
    public override void OnEnable() {
        base.OnEnable();
        firstTurn = true;
        firstSpawn = true;
        intensify = 0;
        // Each += here has a matching -= in OnDisable; adding a subscription without its removal
        // would leave this instance's handler attached to the static event after the object is
        // disabled.
        UIManager.OnTurnOffSpawning += SetVictory;
        Enemy.theDeadEnemyEvent += CheckForNextSpawn;
        UIManager.OnAlmostVictory += AlmostVictory;
        UIManager.OnVictoryImminent += VictoryImminent;
        // Scripted difficulties that start with firstSpawn rewrite this to 0 and then increment
        // it, so they also begin at 1; shuffled difficulties overwrite it with a random pick on
        // the first call.
        wave = 1;
        enemiesLeft = 0;
        victory = false;
        spawnIncreaser = 1;
    }

    /// <summary>
    /// Undoes the four subscriptions from OnEnable so a disabled spawner no longer counts deaths or
    /// reacts to victory events; coroutines started by StartCoroutine on this object are stopped by
    /// Unity when it is disabled.
    /// </summary>
    public override void OnDisable() {
        base.OnDisable();
        UIManager.OnTurnOffSpawning -= SetVictory;
        Enemy.theDeadEnemyEvent -= CheckForNextSpawn;
        UIManager.OnAlmostVictory -= AlmostVictory;
        UIManager.OnVictoryImminent -= VictoryImminent;
    }

    /// <summary>
    /// Unity calls Start once per object lifetime, after the first OnEnable; later re-enables reset
    /// state in OnEnable but do not spawn an opening wave or reload wavesLeft from here.
    /// </summary>
    public override void Start() {
        base.Start();
        // Must run before SpawnNextWave so that the count starts full; for example with wavesToWin
        // 3 the clears take wavesLeft 3 to 2 to 1 to 0, and the fourth clear sets victory.
        wavesLeft = wavesToWin;
        SpawnNextWave();
    }

    /// <summary>
    /// Adds timer-driven waves alongside clear-driven ones; it requires useSpawnTimer, no victory
    /// and the inherited spawning flag all at once, and the timer does not advance while any of
    /// them blocks.
    /// </summary>
    void Update() {
        if (useSpawnTimer && !victory && spawning) {
            timeTilSpawn += Time.deltaTime;
            if (timeTilSpawn >= spawnTimer) {
                SpawnNextWave();
                // Resetting to zero rather than subtracting spawnTimer drops any overshoot, so
                // with spawnTimer 2 and a frame that lands at 2.03 the next wave still waits a
                // full 2 seconds from that frame.
                timeTilSpawn = 0f;
            }
        }
    }

    /// <summary>
    /// Handler for UIManager.OnTurnOffSpawning; it only raises the flag, so loops that test victory
    /// finish their current wait before they exit, and StaggerSpawn and WaitToSpawn, which never
    /// test it, run to their own end.
    /// </summary>
    private void SetVictory() {
        victory = true;
    }

    /// <summary>
    /// Spawns one enemy at once and then one more after each interval, so number 3 with 2 seconds
    /// spawns at 0, 2 and 4 seconds; it ignores victory and wave changes, so every started stagger
    /// completes.
    /// </summary>
    IEnumerator StaggerSpawn(EnemyName enemy, int number, float timeBetweenSpawns) {
        WaitForSeconds waitTime = new WaitForSeconds(timeBetweenSpawns);
        for (int i = 0; i < number; i++) {
            Spawn(enemy, 1);
            yield return waitTime;
        }
    }

    /// <summary>
    /// Spawns one enemy immediately and then one every interval until victory, with no upper count
    /// and no tie to the wave number, so a loop started by one wave keeps running through all later
    /// waves.
    /// </summary>
    IEnumerator ContinuousSpawn(EnemyName enemy, float timeBetweenSpawns) {
        WaitForSeconds waitTime = new WaitForSeconds(timeBetweenSpawns);
        while (!victory) {
            Spawn(enemy, 1);
            yield return waitTime;
        }
    }

    /// <summary>
    /// Same loop as the two-argument form but with a single initial delay; for example rapid3 with
    /// 25 and 8 first appears after 8 seconds and then every 25 seconds until victory.
    /// </summary>
    IEnumerator ContinuousSpawn(EnemyName enemy, float timeBetweenSpawns, float timeToWaitBeforeSpawn) {
        WaitForSeconds waitTime = new WaitForSeconds(timeBetweenSpawns);
        yield return new WaitForSeconds(timeToWaitBeforeSpawn);
        while (!victory) {
            Spawn(enemy, 1);
            yield return waitTime;
        }
    }


    /// <summary>
    /// Waits before each spawn, so the first enemy arrives one interval after the call; for example
    /// bouncer2 with 0.6 and 8 spawns at 0.6, 1.2 and so on up to 4.8 seconds. It records wave at
    /// start and stops before spawning once wave has changed, which ties its remaining spawns to
    /// the current wave.
    /// </summary>
    IEnumerator WaitToSpawn(EnemyName enemy, float timeToWaitForEach, int howMany) {
        WaitForSeconds waitTime = new WaitForSeconds(timeToWaitForEach);
        // Every SpawnNextWave branch that uses this coroutine changes wave on the next call,
        // either by incrementing it or by rerolling a different number, so this copy is what lets
        // the next wave cancel pending spawns.
        int currentWave = wave;
        for (int i = 0; i < howMany; i++) {
            yield return waitTime;
            // Checked after the wait and before the spawn, so a wave change during the wait
            // prevents that spawn; victory is not checked here, so pending spawns still arrive
            // after victory if the wave number stays the same.
            if (currentWave != wave) {
                break;
            }
            Spawn(enemy, 1);
        }
    }

    /// <summary>
    /// Runs the same wait, compare and spawn loop as the three-argument form, capturing wave at
    /// start and stopping once it changes.
    /// </summary>
    IEnumerator WaitToSpawn(EnemyName enemy, float timeToWaitForEach, int howMany, int removeThisLater) {
        WaitForSeconds waitTime = new WaitForSeconds(timeToWaitForEach);
        int currentWave = wave;
        for (int i = 0; i < howMany; i++) {
            yield return waitTime;
            if (currentWave != wave) {
                break;
            }
            Spawn(enemy, 1);
        }
    }

    /// <summary>
    /// Every interval, rolls an integer in 0 to 99 and spawns when it is below percentChance, so 10
    /// gives a 10 percent chance per roll; the first roll happens immediately, before the first
    /// wait.
    /// </summary>
    IEnumerator PowerupSpawnChance(EnemyName powerup, int percentChance, float timeIntervals) {
        WaitForSeconds waitTime = new WaitForSeconds(timeIntervals);
        while (!victory) {
            // Unity's integer Random.Range excludes its upper bound, so the roll covers exactly
            // 100 values and percentChance 100 or more always spawns, while 0 or less never does.
            int roll = Random.Range(0, 100);
            if (roll < percentChance) {
                Spawn(powerup, 1);
            }
            yield return waitTime;
        }
    }

    /// <summary>
    /// Called through Enemy.theDeadEnemyEvent once per enemy death. Each death lowers enemiesLeft,
    /// and reaching zero counts as a cleared wave: it plays a sound, updates the waves win
    /// condition and, unless victory was just reached, spawns the next wave.
    /// </summary>
    public void CheckForNextSpawn() {
        enemiesLeft--;
        // Clamping means that once the count is at zero every further death goes 0 to -1 to 0 and
        // is treated as another clear, so deaths not matched by a counted spawn each trigger a new
        // wave.
        if (enemiesLeft < 0)
            enemiesLeft = 0;
        // The dontSpawnNewWaveOnNoEnemies guard also skips the sound and the wave countdown, so
        // under difficulty 25 clears no longer move wavesLeft or raise OnWaveCleared.
        if (enemiesLeft <= 0 && !dontSpawnNewWaveOnNoEnemies) {
            SFXHelper.PlaySFX(SFX.instance.bawsSummon, 0.4f);
            enemiesLeft = 0;

            // Decrement first and set victory only when already at zero, so the run lasts
            // wavesToWin plus one cleared waves: with wavesToWin 2, clears take it 2 to 1, 1 to 0,
            // and the third clear wins.
            if (seqWinCond == LevelData.WinningCondition.waves) {

                if (wavesLeft > 0) {
                    wavesLeft--;
                } else {
                    victory = true;
                }

                // The null test avoids invoking a static event that has no subscribers; it fires
                // on the winning clear too, before victory stops the next spawn.
                if (OnWaveCleared != null) {
                    OnWaveCleared();
                }
            }

            // Victory is tested after the countdown, so the clear that wins does not start another
            // wave; the inherited spawning flag can also block the chain without setting victory.
            if (!victory && spawning) {
                SpawnNextWave();
            }
        }
    }

    /// <summary>
    /// Adds increase to intensify after each interval for as long as the GameObject is active,
    /// raising the same counter that difficulties 5 and 10 use to schedule extra enemies; it never
    /// stops on victory.
    /// </summary>
    IEnumerator Intensifier(float seconds, int increase) {
        WaitForSeconds waitTime = new WaitForSeconds(seconds);
        // Clearing firstSpawn here means a later SpawnNextWave in difficulties 26 to 35 will not
        // take its first-call branch, so wave is not zeroed and the powerup loops are not started.
        if (firstSpawn)
            firstSpawn = false;
        while (gameObject.activeSelf) {
            yield return waitTime;

            intensify += increase;
        }
    }


    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so the roll is 1 to maxCheck minus 1
    /// and a thief appears with odds of one in maxCheck minus 1; 24 gives one in 23, 90 gives one
    /// in 89.
    /// </summary>
    void ThiefSpawnChance(int maxCheck) {
        int chance = Random.Range(1, maxCheck);
        if (chance == 1) {
            Spawn(EnemyName.thief, 1);
        }
    }

    /// <summary>
    /// Handler for UIManager.OnAlmostVictory; only difficulty 25 reacts, adding a razor3 every 8
    /// seconds that runs until victory, and any other difficulty ignores the event.
    /// </summary>
    private void AlmostVictory() {
        switch (difficulty) {
            case 25:
            StartCoroutine(ContinuousSpawn(EnemyName.razor3, 8f));
            break;
            default:
            break;
        }
    }

    /// <summary>
    /// Handler for UIManager.OnVictoryImminent; again only difficulty 25 reacts, this time adding a
    /// hex3 every second until victory, on top of the loops it already runs.
    /// </summary>
    private void VictoryImminent() {
        switch(difficulty) {
            case 25:
            StartCoroutine(ContinuousSpawn(EnemyName.hex3, 1f));
            break;
            default:
            break;
        }
    }

    /// <summary>
    /// Spawns one wave for the current difficulty. Scripted branches read wave and advance it;
    /// shuffled branches reroll wave until it differs from previousSpawnNumber; timed branches
    /// start coroutines once and add random extras each call. Unity's integer Random.Range excludes
    /// its upper bound throughout, so Random.Range(1, 13) yields 1 to 12.
    /// </summary>
    private void SpawnNextWave() {

        switch (difficulty) {
            // Selects by wave, which this branch does not change.
            case 0:  // tutorial wave
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.hex, 1);
                        break;
                    case 2:
                        print("hit case 2");
                        break;
                    default:
                        break;
                }
                break;
            case 1:  // Tutorial 3
                // With otherThing set, every wave is the fixed 3 hex and 1 boomer; otherwise the
                // hex count grows by one per wave and caps at 5, giving 1, 2, 3, 4, 5, 5 and so
                // on.
                if (otherThing) {
                    Spawn(EnemyName.hex, 3);
                    Spawn(EnemyName.boomer, 1);
                }
                else {
                    Spawn(EnemyName.hex, spawnIncreaser);
                    if (spawnIncreaser < 5)
                        spawnIncreaser++;
                }
                break;
            case 2:  // Tutorial 4
                // Jet count is 1 on the first wave and 2 on every wave after, since spawnIncreaser
                // starts at 1 from OnEnable and stops climbing at 2.
                Spawn(EnemyName.jet, spawnIncreaser);
                if (spawnIncreaser < 2)
                    spawnIncreaser++;
                break;
            case 3:  // Tutorial 5
                // Jets are added only while TutorialInstructions.canSummonJets is set, so before
                // that each wave is a single swarm.
                if (TutorialInstructions.canSummonJets) {
                    Spawn(EnemyName.jet, 1);
                }
                Spawn(EnemyName.swarm, 1);
                if (firstTurn)
                    firstTurn = false;
                break;
            case 33: // Razor and walker tut
                // Toggled before the test, so a starting value of false makes the first wave a
                // razorTut, the second a walker, and so on alternately.
                otherThing = !otherThing;
                if (otherThing) {
                    Spawn(EnemyName.razorTut, 1);
                }
                else {
                    Spawn(EnemyName.walker, 1);
                }
                break;
            case 4: // Normal Sequential
                // Seeding wave with the previous pick forces the loop to run at least once and
                // keeps rerolling until the number differs, so the same pattern never plays twice
                // in a row. The range must hold at least two values or this loop never exits.
                wave = previousSpawnNumber;
                while ((wave == previousSpawnNumber)) {
                    wave = Random.Range(1, 13);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.hex, 4);
                        break;
                    case 3:
                        Spawn(EnemyName.jet, 1);
                        Spawn(EnemyName.hex, 3);
                        break;
                    case 4:
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.hex, 4);
                        break;
                    case 5:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.jet, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.hex, 3);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.hex, 7);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.jet, 1);
                        Spawn(EnemyName.hex, 3);
                        break;
                    case 10:
                        Spawn(EnemyName.jet, 1);
                        Spawn(EnemyName.hex, 6);
                        break;
                    case 11:
                        Spawn(EnemyName.jet, 1);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.hex, 4);
                        break;
                    case 12:
                        Spawn(EnemyName.hex, 5);
                        Spawn(EnemyName.razor, 1);
                        break;
                    default:
                        break;
                }
                break;
            case 5:
                // Shortens the timed interval by 0.05 each wave while it is above 0.5; the floor
                // is approximate because float steps can leave the value just above 0.5 and allow
                // one more step.
                if (spawnTimer > 0.5f) {
                    spawnTimer -= 0.05f;
                }
                Spawn(EnemyName.hex, 2);
                Spawn(EnemyName.boomer, 1);
                // intensify counts down one per wave: at 0 or below a swarm spawns and it is set
                // to 10, and at 6 a razor spawns. From intensify 0 the first wave brings a swarm,
                // the fifth a razor, the eleventh the next swarm, so swarms come every 10 waves
                // with a razor 4 waves after each.
                if (intensify <= 0) {
                    Spawn(EnemyName.swarm, 1);
                    intensify = 10;
                }
                if (intensify == 6) {
                    Spawn(EnemyName.razor, 1);
                }
                intensify--;
                break;
            case 6:
                // Same no-repeat reroll as difficulty 4 but over patterns 1 to 10.
                wave = previousSpawnNumber;
                while ((wave == previousSpawnNumber)) {
                    wave = Random.Range(1, 11);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.razor, 3);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 2:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.jet, 2);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.boomer, 2);
                        Spawn(EnemyName.hex, 3);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.hex, 6);
                        Spawn(EnemyName.jet, 2);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.jet, 2);
                        break;
                    case 7:
                        Spawn(EnemyName.hex, 6);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.rapid, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.jet, 2);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.hex, 6);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.hex, 3);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 11:
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 12:
                        Spawn(EnemyName.boomer, 2);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.razor, 1);
                        break;
                    default:
                        break;
                }
                break;
            case 7:
                // No-repeat reroll over patterns 1 to 4; each pattern also brings hex2 enemies.
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 5);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.hex2, 2);
                        break;
                    case 2:
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.hex, 4);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.hex2, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.hex2, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.hex2, 3);
                        break;
                }
                break;
            // Rerolls over patterns 1 to 3; each pattern adds a random 1 or 2 boomers, since
            // Random.Range(1, 3) yields only 1 or 2.
            case 8:
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 4);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.hex2, 2);
                        Spawn(EnemyName.boomer, Random.Range(1, 3));
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.hex2, 2);
                        Spawn(EnemyName.boomer, Random.Range(1, 3));
                        Spawn(EnemyName.razor, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.hex2, 2);
                        Spawn(EnemyName.boomer, Random.Range(1, 3));
                        Spawn(EnemyName.rapid, 1);
                        break;
                }
                break;
            // No-repeat reroll over patterns 1 to 8; after the pattern, a thief may also appear.
            case 9:
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 9);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.hex2, 6);
                        break;
                    case 2:
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.spike, 1);
                        Spawn(EnemyName.hex2, 5);
                        break;
                    case 4:
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.hex2, 5);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.razor, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.hex, 5);
                        Spawn(EnemyName.boomer, 2);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.hex2, 5);
                        break;
                    case 7:
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.hex2, 5);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 8:
                        Spawn(EnemyName.hex, 6);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.razor, 3);
                        Spawn(EnemyName.boomer, 2);
                        break;
                }
                // Rolled every wave whatever pattern was chosen, giving a thief one time in 23.
                ThiefSpawnChance(24);
                break;
            case 10:
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 4);
                }
                previousSpawnNumber = wave;

                // Interval shrinks by 0.05 per wave while above 0.8; floating-point steps may
                // allow one extra step below that.
                if (spawnTimer > .8f) {
                    spawnTimer -= .05f;
                }
                // intensify counts up one per wave starting from 0: the sixth wave sees 5 and adds
                // a rapid, the twenty-second sees 21 and adds a walker and resets to 0, so
                // afterwards a walker arrives every 21 waves and a rapid five waves after each
                // reset.
                if (intensify > 20) {
                    Spawn(EnemyName.walker, 1);
                    intensify = 0;
                }
                if (intensify == 5) {
                    Spawn(EnemyName.rapid, 1);
                }
                intensify++;

                switch (wave) {
                    case 1:
                        Spawn(EnemyName.bouncer, 2);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.bouncer, 3);
                        Spawn(EnemyName.boomer, 1);
                        break;
                }
                break;
            // No-repeat reroll over patterns 1 to 9, each a small single-type group; the thief
            // roll after it uses 90, so a thief appears one time in 89.
            case 11:
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 10);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.bouncer, 2);
                        break;
                    case 2:
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.hex2, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.jet2, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.hex2, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.bouncer, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.hex2, 2);
                        break;
                }
                ThiefSpawnChance(90);
                break;
            case 34:
                // Scripted by wave from 1 to 10, advanced once per call; after wave 10 no case
                // matches, so later waves bring only the thief roll.
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.bouncer, 2);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.hex2, 3);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.bouncer, 4);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.hex2, 5);
                        Spawn(EnemyName.rapid, 2);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.bouncer, 6);
                        Spawn(EnemyName.jet2, 2);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.walker, 2);
                        break;
                    case 6:
                        Spawn(EnemyName.boomer, 6);
                        Spawn(EnemyName.bouncer, 12);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.bouncer, 7);
                        Spawn(EnemyName.hex2, 2);
                        Spawn(EnemyName.jet2, 2);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.rapid, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.boomer, 6);
                        Spawn(EnemyName.bouncer, 14);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.jet2, 2);
                        break;
                    case 9:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.rapid, 1);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.rapid, 2);
                        Spawn(EnemyName.razor, 2);
                        Spawn(EnemyName.boomer, 1);
                        break;
                }
                ThiefSpawnChance(24);
                wave++;
                break;
            case 12:
                Spawn(EnemyName.hex2, 2);
                break;
            // Scripted by wave from 1 to 12, advanced after the spawns; wave 13 and beyond match
            // no case and spawn only what the bonus roll adds, and the bonus roll itself stops
            // once wave reaches 9.
            case 13:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.razor, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.razor, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.razor, 3);
                        break;
                    case 4:
                        Spawn(EnemyName.razor2, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.razor2, 2);
                        break;
                    case 6:
                        Spawn(EnemyName.razor2, 2);
                        break;
                    case 7:
                        Spawn(EnemyName.razor2, 3);
                        break;
                    case 8:
                        Spawn(EnemyName.razor2, 3);
                        break;
                    case 9:
                        Spawn(EnemyName.razor2, 3);
                        break;
                    case 10:
                        Spawn(EnemyName.razor2, 3);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 11:
                        Spawn(EnemyName.razor2, 3);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.jet2, 2);
                        break;
                    case 12:
                        Spawn(EnemyName.razor2, 3);
                        Spawn(EnemyName.spike, 1);
                        Spawn(EnemyName.rapid2, 1);
                        break;
                }
                // For waves 1 to 8 only, a roll of 1 to 6 adds a bubbler when it comes up 3, a
                // one-in-six chance per wave.
                if (wave < 9) {
                    spawnIncreaser = Random.Range(1, 7);
                    if (spawnIncreaser == 3) {
                        Spawn(EnemyName.bubbler, 1);
                    }
                }
                wave++;
                break;
            case 14:
                // On the first call the counter starts at 1, so the first two waves each bring an
                // extra swarm, moving it to 2 then 3; from the third wave on, every wave brings a
                // swarm2 and every other wave also a jet2.
                if (firstTurn)
                    spawnIncreaser = 1;
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.swarm, 1);
                    spawnIncreaser++;
                }
                else {
                    // Tested before the toggle, so whether the first swarm2 wave gets a jet2
                    // depends on otherThing's incoming value; after that jet2 waves alternate.
                    if (otherThing)
                        Spawn(EnemyName.jet2, 1);
                    Spawn(EnemyName.swarm2, 1);
                    otherThing = !otherThing;
                }
                Spawn(EnemyName.boomer, 2);
                // Interval shrinks by 0.1 per wave while above 4 seconds, with the usual float
                // caveat on the exact floor.
                if (spawnTimer > 4f) {
                    spawnTimer -= 0.1f;
                }
                if (firstTurn)
                    firstTurn = false;
                ThiefSpawnChance(24);
                break;
            // Scripted by wave from 1 to 10 with a bubbler added on every call, including calls
            // past wave 10 where no pattern matches.
            case 15:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.rapid2, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.rapid2, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.walker, 2);
                        break;
                    case 5:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.swarm, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.razor, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.rapid2, 3);
                        Spawn(EnemyName.walker, 2);
                        Spawn(EnemyName.swarm, 1);
                        Spawn(EnemyName.razor, 1);
                        Spawn(EnemyName.spike, 1);
                        break;
                }
                Spawn(EnemyName.bubbler, 1);
                wave++;
                break;
            // Scripted by wave from 1 to 14, nearly every pattern including an absorber; the
            // extras after the switch apply on every call.
            case 16:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.hex2, 8);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.absorber, 2);
                        Spawn(EnemyName.bubbler, 2);
                        break;
                    case 5:
                        Spawn(EnemyName.jet2, 2);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.spike, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid2, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.bouncer, 4);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid2, 2);
                        break;
                    case 9:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.spike, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.walker, 1);
                        break;
                    case 11:
                        Spawn(EnemyName.bouncer, 6);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.razor2, 2);
                        break;
                    case 12:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.razor2, 1);
                        break;
                    case 13:
                        Spawn(EnemyName.bouncer, 8);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.spike, 1);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 14:
                        Spawn(EnemyName.absorber, 2);
                        Spawn(EnemyName.jet2, 2);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.razor2, 1);
                        break;
                }
                // Roll of 1 to 10 adds a bubbler on 1 to 3, a 30 percent chance.
                spawnIncreaser = Random.Range(1, 11);
                if (spawnIncreaser < 4) {
                    Spawn(EnemyName.bubbler, 1);
                }
                // Random.Range(0, 2) yields 0 or 1, so this adds a boomer on about half the waves
                // and sometimes spawns none.
                Spawn(EnemyName.boomer, Random.Range(0, 2));
                wave++;
                break;
            // Scripted by wave from 1 to 10, built around rotators; wave advances before the bonus
            // roll, which uses the same 30 percent bubbler odds as difficulty 16.
            case 17:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.rotator, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rotator, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.bouncer, 6);
                        Spawn(EnemyName.rotator, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.razor2, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.absorber, 2);
                        Spawn(EnemyName.swarm2, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.bouncer, 8);
                        Spawn(EnemyName.rapid2, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.swarm2, 1);
                        Spawn(EnemyName.razor2, 1);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.spike, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.rapid2, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.swarm2, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.razor2, 1);
                        Spawn(EnemyName.absorber, 2);
                        break;
                    case 10:
                        Spawn(EnemyName.rotator, 3);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.swarm2, 1);
                        break;
                }
                wave++;
                spawnIncreaser = Random.Range(1, 11);
                if (spawnIncreaser < 4) {
                    Spawn(EnemyName.bubbler, 1);
                }
                break;
            case 18:
                // Caps rotators through PoolManager before the pattern runs, since several
                // patterns here spawn rotators.
                PoolManager.maxRotators = 3;
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 13);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.swarm2, 1);
                        Spawn(EnemyName.bouncer, 2);
                        break;
                    case 2:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.hex2, 3);
                        Spawn(EnemyName.spike, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.bouncer, 6);
                        break;
                    case 5:
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.bouncer, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.hex2, 4);
                        Spawn(EnemyName.boomer, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.bouncer, 8);
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.razor2, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.razor2, 2);
                        break;
                    case 9:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.boomer, 1);
                        Spawn(EnemyName.jet2, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.swarm2, 1);
                        Spawn(EnemyName.bouncer, 1);
                        Spawn(EnemyName.spike, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.swarm2, 1);
                        Spawn(EnemyName.razor2, 1);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 11:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.walker, 1);
                        Spawn(EnemyName.bouncer, 6);
                        break;
                    case 12:
                        Spawn(EnemyName.swarm2, 2);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.hex2, 4);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                }
                // One roll of 1 to 10 decides both extras: 1 to 3 adds a bubbler and 8 to 10 adds
                // a boomer, so the two never appear together and each has a 30 percent chance.
                spawnIncreaser = Random.Range(1, 11);
                if (spawnIncreaser < 4) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 7) {
                    Spawn(EnemyName.boomer, 1);
                }
                ThiefSpawnChance(24);
                break;
            case 19:
                PoolManager.maxRotators = 3;
                // The two background loops start only on the first wave and then run until
                // victory, so the rerolled patterns below are added on top of a steady hex2 and
                // razor2 stream.
                if (firstTurn) {
                    StartCoroutine(ContinuousSpawn(EnemyName.hex2, 4f));
                    StartCoroutine(ContinuousSpawn(EnemyName.razor2, 5f));
                    firstTurn = false;
                }
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 8);
                }
                previousSpawnNumber = wave;
                switch (wave) {
                    case 1:
                        // Patterns here are spread out with StaggerSpawn, whose first enemy
                        // arrives at once; for example rotator 2 with 4 seconds gives rotators at
                        // 0 and 4 seconds. Staggers keep going after the next wave starts.
                        StartCoroutine(StaggerSpawn(EnemyName.jet2, 3, 2f));
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 2:
                        StartCoroutine(StaggerSpawn(EnemyName.rotator, 2, 4f));
                        break;
                    case 3:
                        Spawn(EnemyName.swarm2, 1);
                        break;
                    case 4:
                        StartCoroutine(StaggerSpawn(EnemyName.boomer, 3, 3f));
                        break;
                    case 5:
                        StartCoroutine(StaggerSpawn(EnemyName.rapid2, 2, 2f));
                        Spawn(EnemyName.spike, 1);
                        break;
                    case 6:
                        StartCoroutine(StaggerSpawn(EnemyName.bouncer, 10, .3f));
                        break;
                    case 7:
                        StartCoroutine(StaggerSpawn(EnemyName.walker, 2, 6f));
                        break;
                }
                spawnIncreaser = Random.Range(1, 11);
                if (spawnIncreaser < 4) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 7) {
                    Spawn(EnemyName.boomer, 1);
                }
                break;
            // Spawns nothing.
            case 20:
                break;
            case 21:
                // Three loops start on the first wave and run until victory, so the level is
                // mostly a steady stream; later calls only add the random bubbler and the thief
                // roll.
                if (firstTurn) {
                    StartCoroutine(ContinuousSpawn(EnemyName.boomer, 3f));
                    StartCoroutine(ContinuousSpawn(EnemyName.hex3, 1.7f));
                    StartCoroutine(ContinuousSpawn(EnemyName.rapid2, 12f));
                    firstTurn = false;
                }
                // Roll of 1 to 15 adds a bubbler on 1 or 2, a chance of two in 15.
                spawnIncreaser = Random.Range(1, 16);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                ThiefSpawnChance(24);
                break;
            case 22:
                // Four loops start once and run until victory; each later call only rolls the
                // bonus spawns.
                if (firstTurn) {
                    StartCoroutine(ContinuousSpawn(EnemyName.rotator, 22f));
                    StartCoroutine(ContinuousSpawn(EnemyName.bouncer, 1.7f));
                    StartCoroutine(ContinuousSpawn(EnemyName.walker2, 16f));
                    StartCoroutine(ContinuousSpawn(EnemyName.spike2, 16f));
                    firstTurn = false;
                }
                // Roll of 1 to 14: 1 adds a bubbler, one in 14, and 13 or 14 add a boomer, two in
                // 14.
                spawnIncreaser = Random.Range(1, 15);
                if (spawnIncreaser < 2) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 12) {
                    Spawn(EnemyName.boomer, 1);
                }
                break;
            // Scripted by wave from 1 to 10, every pattern including at least one electric; past
            // wave 10 only the bonus rolls spawn anything.
            case 23:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.electric, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.bouncer, 10);
                        Spawn(EnemyName.electric, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.hex3, 6);
                        Spawn(EnemyName.electric, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.razor2, 2);
                        break;
                    case 5:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.hex3, 4);
                        break;
                    case 6:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.bouncer, 10);
                        Spawn(EnemyName.rapid2, 2);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.walker2, 1);
                        break;
                    case 8:
                        Spawn(EnemyName.electric, 2);
                        Spawn(EnemyName.razor2, 1);
                        Spawn(EnemyName.rotator, 2);
                        break;
                    case 9:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.razor2, 2);
                        Spawn(EnemyName.hex3, 8);
                        break;
                    case 10:
                        Spawn(EnemyName.electric, 2);
                        Spawn(EnemyName.walker2, 1);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rapid2, 1);
                        Spawn(EnemyName.spike2, 1);
                        break;
                }
                wave++;
                // Roll of 1 to 15: 1 or 2 adds a bubbler and 14 or 15 adds a boomer, each two in
                // 15; the thief roll after it uses 30, so one in 29.
                spawnIncreaser = Random.Range(1, 16);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 13) {
                    Spawn(EnemyName.boomer, 1);
                }
                ThiefSpawnChance(30);
                break;
            // Scripted by wave from 1 to 10, all built around medics.
            case 24:
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.medic, 1);
                        Spawn(EnemyName.absorber, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.medic, 1);
                        break;
                    case 3:
                        Spawn(EnemyName.medic, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.medic, 3);
                        break;
                    case 5:
                        Spawn(EnemyName.medic, 1);
                        Spawn(EnemyName.razor3, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.medic, 2);
                        Spawn(EnemyName.razor3, 2);
                        break;
                    case 7:
                        Spawn(EnemyName.medic, 2);
                        Spawn(EnemyName.razor3, 3);
                        break;
                    case 8:
                        Spawn(EnemyName.medic, 3);
                        Spawn(EnemyName.razor3, 3);
                        break;
                    case 9:
                        Spawn(EnemyName.medic, 3);
                        Spawn(EnemyName.razor3, 3);
                        break;
                    case 10:
                        Spawn(EnemyName.medic, 3);
                        Spawn(EnemyName.razor3, 3);
                        Spawn(EnemyName.hex3, 2);
                        break;
                }
                // Wave stops at 10 instead of passing it, so every call from then on repeats the
                // wave 10 pattern.
                if (wave < 10) {
                    wave++;
                }
                // Roll of 1 to 39: 1 or 2 adds a bubbler and 38 or 39 adds a boomer, each two in
                // 39.
                spawnIncreaser = Random.Range(1, 40);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 37) {
                    Spawn(EnemyName.boomer, 1);
                }
                break;
            case 25:
                // Turning this on makes CheckForNextSpawn ignore clears from now on, so after the
                // first call new waves come only from Update's timer while the coroutines below
                // supply the bulk of the enemies.
                if (!dontSpawnNewWaveOnNoEnemies) {
                    dontSpawnNewWaveOnNoEnemies = true;
                }
                // Needs otherThing true, which the block below sets on a call where it was false,
                // so with otherThing starting false the first call spawns a single rapid3 and the
                // five loops start on the second call.
                if (firstTurn && otherThing) {
                    StartCoroutine(ContinuousSpawn(EnemyName.rapid3, 12f));
                    StartCoroutine(ContinuousSpawn(EnemyName.hex3, 7f));
                    StartCoroutine(ContinuousSpawn(EnemyName.hex3, 20f));
                    StartCoroutine(ContinuousSpawn(EnemyName.swarm2, 25f));
                    StartCoroutine(ContinuousSpawn(EnemyName.drainer, 15f));
                    firstTurn = false;
                }
                // wave advances once per call from 1, so this fires on the eighth call, adding a
                // delayed rapid3 loop and a walker2 loop that run until victory.
                if (wave == 8) {
                    StartCoroutine(ContinuousSpawn(EnemyName.rapid3, 25f, 8f));
                    StartCoroutine(ContinuousSpawn(EnemyName.walker2, 30f));
                }
                if (!otherThing) {
                    Spawn(EnemyName.rapid3, 1);
                    otherThing = true;
                }
                // Roll of 1 to 29: 1 or 2 adds a bubbler and 28 or 29 a boomer, each two in 29;
                // the thief roll with 45 gives one in 44.
                spawnIncreaser = Random.Range(1, 30);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 27) {
                    Spawn(EnemyName.boomer, 1);
                }
                ThiefSpawnChance(45);
                wave++;
                break;
            case 26:
                // First call zeroes wave so the increment below makes the opening wave 1,
                // overriding whatever value wave had; later calls just increment.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.muddler, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.muddler, 1);
                        break;
                    case 3:
                        StartCoroutine(ContinuousSpawn(EnemyName.hex3, 5f));
                        Spawn(EnemyName.muddler, 1);
                        // Delayed spawns are cancelled when wave next changes, so the three hex3
                        // here arrive at 1, 2 and 3 seconds only if the wave is still 3 by then;
                        // the ContinuousSpawn started above keeps going after that.
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1f, 3, 3));
                        break;
                    case 4:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.bouncer2, 2);
                        // Eight bouncer2 at 0.6 second steps, up to 4.8 seconds after the call,
                        // cut short if the next wave starts first.
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .6f, 8, 4));
                        break;
                    case 5:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.hex3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .6f, 8, 5));
                        break;
                    case 6:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.hex3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 7, 7));
                        StartCoroutine(WaitToSpawn(EnemyName.absorber, 2f, 2, 7));
                        break;
                    case 8:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 7, 8));
                        break;
                    case 9:
                        // Starts a razor3 loop that waits 4 seconds and then spawns every 12
                        // seconds until victory, lasting past the end of wave 9.
                        StartCoroutine(ContinuousSpawn(EnemyName.razor3, 12f, 4f));
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1f, 3, 9));
                        break;
                    case 10:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.walker2, 10f, 1, 10));
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1f, 4, 10));
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 6, 10));
                        break;
                }
                // Roll of 1 to 19: 1 or 2 adds a bubbler and 18 or 19 a boomer, each two in 19;
                // past wave 10 these are the only spawns.
                spawnIncreaser = Random.Range(1, 20);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 17) {
                    Spawn(EnemyName.boomer, 1);
                }
                break;
            case 27:
                // Same first-call reset as difficulty 26, so waves run 1 to 10 from the first call
                // onward.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.rapid3, 1);
                        Spawn(EnemyName.jet3, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.jet3, 1);
                        // Two razor3, at 2 and 4 seconds, only while wave is still 2.
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 2f, 2, 5));
                        break;
                    case 3:
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.muddler, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1f, 4, 3));
                        break;
                    case 4:
                        Spawn(EnemyName.rapid3, 1);
                        Spawn(EnemyName.bouncer2, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 10, 4));
                        StartCoroutine(WaitToSpawn(EnemyName.rapid3, 2f, 1, 4));
                        break;
                    case 5:
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.drainer, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 2f, 2, 5));
                        break;
                    case 6:
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.drainer, 1);
                        Spawn(EnemyName.rotator, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.medic, 5f, 1, 6));
                        break;
                    case 7:
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.jet3, 2);
                        break;
                    case 8:
                        Spawn(EnemyName.jet3, 3);
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.spike2, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 7, 8));
                        break;
                    case 9:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.electric, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, 1f, 3, 9));
                        break;
                    case 10:
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.jet3, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, .5f, 6, 10));
                        break;
                }
                // Roll of 1 to 14: 1 or 2 adds a bubbler and 13 or 14 a boomer, each two in 14;
                // the thief roll with 45 gives one in 44.
                spawnIncreaser = Random.Range(1, 15);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 12) {
                    Spawn(EnemyName.boomer, 1);
                }
                ThiefSpawnChance(45);
                break;
            case 28:
                // First call zeroes wave so the scripted waves start at 1 and run to 8; later
                // calls past 8 only roll the extras.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.walker, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 1));
                        // Up to 30 hex3, one every 3 seconds for up to 90 seconds, stopped as soon
                        // as the next wave changes wave.
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 3f, 30, 1));
                        break;
                    case 2:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 2f, 1, 2));
                        Spawn(EnemyName.razor3, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 4f, 2, 2));
                        break;
                    case 3:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.hex3, 2);
                        Spawn(EnemyName.jet3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 2f, 6, 3));
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 6f, 1, 3));
                        break;
                    case 4:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 4));
                        Spawn(EnemyName.medic, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.medic, 6f, 1, 4));
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 3f, 30, 1));
                        break;
                    case 5:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 5));
                        Spawn(EnemyName.swarm3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.muddler, 5f, 1, 5));
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 3f, 2, 5));
                        break;
                    case 6:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 6));
                        Spawn(EnemyName.walker2, 2);
                        Spawn(EnemyName.swarm3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 4f, 2, 6));
                        StartCoroutine(WaitToSpawn(EnemyName.walker2, 8f, 1, 6));
                        break;
                    case 7:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 7));
                        Spawn(EnemyName.swarm3, 1);
                        Spawn(EnemyName.jet3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 4f, 2, 7));
                        StartCoroutine(WaitToSpawn(EnemyName.muddler, 5f, 1, 7));
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 10f, 1, 7));
                        StartCoroutine(WaitToSpawn(EnemyName.muddler, 20f, 1, 7));
                        break;
                    case 8:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1, 8));
                        Spawn(EnemyName.spike2, 1);
                        Spawn(EnemyName.jet3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 10f, 2, 8));
                        StartCoroutine(WaitToSpawn(EnemyName.jet3, 15f, 2, 8));
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 14f, 1, 8));
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 24f, 1, 8));
                        // Unlike the delayed spawns above, this hex3 loop waits 8 seconds and then
                        // runs every 6 seconds until victory, so it keeps going through any later
                        // wave.
                        StartCoroutine(ContinuousSpawn(EnemyName.hex3, 6f, 8f));
                        break;
                }
                // Roll of 1 to 11: 1 or 2 adds a bubbler and 10 or 11 a boomer, each two in 11;
                // the thief roll with 40 gives one in 39.
                spawnIncreaser = Random.Range(1, 12);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                if (spawnIncreaser > 9) {
                    Spawn(EnemyName.boomer, 1);
                }
                ThiefSpawnChance(40);
                break;
            case 37:
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                }
                // Advances only up to 7, so every call after the seventh repeats wave 7, which
                // spawns nothing but the bonus roll.
                if (wave < 7) {
                    wave++;
                }
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.walker2, 2);
                        Spawn(EnemyName.spike2, 1);
                        Spawn(EnemyName.boomer, 2);
                        // Large counts such as 200 boomers every half second effectively mean
                        // until the wave changes, since the coroutine stops at the first check
                        // after wave moves to 2.
                        StartCoroutine(WaitToSpawn(EnemyName.boomer, 0.5f, 200, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.walker2, 2f, 20, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.spike2, 5f, 20, 1));
                        break;
                    case 2:
                        Spawn(EnemyName.medic, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.medic, 2);
                        break;
                    case 4:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.boomer, 2);
                        // These two loops run until victory rather than until the next wave, so
                        // waves 5 onward add medics and hex3 on top of a continuing electric and
                        // boomer stream.
                        StartCoroutine(ContinuousSpawn(EnemyName.electric, 15f));
                        StartCoroutine(ContinuousSpawn(EnemyName.boomer, 0.5f));
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 4f, 20, 4));
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 5.5f, 20, 4));
                        break;
                    case 5:
                        Spawn(EnemyName.medic, 2);
                        break;
                    case 6:
                        StartCoroutine(ContinuousSpawn(EnemyName.hex3, 2f));
                        StartCoroutine(ContinuousSpawn(EnemyName.hex3, 4f));
                        Spawn(EnemyName.swarm3, 2);
                        Spawn(EnemyName.boomer, 2);
                        StartCoroutine(ContinuousSpawn(EnemyName.spike2, 5f));
                        break;
                    case 7:
                        break;
                }
                // Roll of 1 to 9 adds a bubbler on 1 or 2, a chance of two in 9.
                spawnIncreaser = Random.Range(1, 10);
                if (spawnIncreaser < 3) {
                    Spawn(EnemyName.bubbler, 1);
                }
                break;
            case 29:
                // First call resets wave and starts three powerup loops that run until victory: a
                // boomer roll every 10 seconds at 10 percent, a bubbler every 12 seconds at 5
                // percent, and a thief every 20 seconds at 1 percent.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                    StartCoroutine(PowerupSpawnChance(EnemyName.boomer, 10, 10f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.bubbler, 5, 12f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.thief, 1, 20f));
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.weenus, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.rotator, 1);
                        break;
                    case 3:
                        // Uses the three-argument WaitToSpawn, which is likewise cancelled when
                        // wave changes; 10 bouncer2 at 2 second steps span up to 20 seconds.
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, 2f, 10));
                        StartCoroutine(WaitToSpawn(EnemyName.rotator, 4f, 1));
                        Spawn(EnemyName.weenus, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.rapid3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 2f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.rapid3, 8f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.electric, 6f, 1));
                        break;
                    case 5:
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 3f, 1));
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.medic, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 12f, 1));
                        break;
                    case 6:
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 3f, 1));
                        Spawn(EnemyName.weenus, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 2f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.absorber, 2f, 1));
                        Spawn(EnemyName.swarm3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 4f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 16f, 1));
                        break;
                    case 7:
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.rapid3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.electric, 6f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.electric, 18f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 10f, 2));
                        StartCoroutine(WaitToSpawn(EnemyName.absorber, 10f, 2));
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 10f, 1));
                        break;
                    case 8:
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.medic, 1);
                        Spawn(EnemyName.walker2, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.medic, 6f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 3f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 18f, 1));
                        break;
                }
                break;
            case 30:
                // Same first-call reset and three powerup loops as difficulty 29; waves run 1 to
                // 6, and later calls spawn nothing from this branch.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                    StartCoroutine(PowerupSpawnChance(EnemyName.boomer, 10, 10f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.bubbler, 5, 12f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.thief, 1, 20f));
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 2);
                        // A count of 2000 at 0.5 seconds would span 1000 seconds, so in practice
                        // this muddler stream lasts until wave changes on the next call.
                        StartCoroutine(WaitToSpawn(EnemyName.muddler, 0.5f, 2000));
                        StartCoroutine(WaitToSpawn(EnemyName.walker2, 2.5f, 32));
                        break;
                    case 2:
                        Spawn(EnemyName.rotator, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.rotator, 10f, 5));
                        // Bubbler and boomer streams with counts of 2000 run for the whole of wave
                        // 2 and stop only when the next wave begins.
                        StartCoroutine(WaitToSpawn(EnemyName.bubbler, 8f, 2000));
                        StartCoroutine(WaitToSpawn(EnemyName.boomer, 6f, 2000));
                        StartCoroutine(WaitToSpawn(EnemyName.drainer, 14f, 20));
                        StartCoroutine(WaitToSpawn(EnemyName.absorber, 6f, 20));
                        break;
                    case 3:
                        Spawn(EnemyName.hex3, 4);
                        Spawn(EnemyName.walker2, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 2.4f, 20));
                        StartCoroutine(WaitToSpawn(EnemyName.boomer, 8f, 20));
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 5.6f, 5));
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 2.2f, 20));
                        break;
                    case 4:
                        Spawn(EnemyName.medic, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.medic, 1.4f, 2));
                        break;
                    case 5:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.charger, 1);
                        Spawn(EnemyName.weenus, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 2f, 2));
                        break;
                    case 6:
                        Spawn(EnemyName.razor3, 12);
                        Spawn(EnemyName.bubbler, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 0.5f, 60));
                        StartCoroutine(WaitToSpawn(EnemyName.bubbler, 4.5f, 2000));
                        break;
                }
                break;
            case 31:
                // No-repeat reroll over patterns 1 to 16, done before the first-call block, so
                // this branch never zeroes wave and the reroll decides the first pattern too.
                wave = previousSpawnNumber;
                while (wave == previousSpawnNumber) {
                    wave = Random.Range(1, 17);
                }
                previousSpawnNumber = wave;
                // Starts the same three powerup loops as difficulties 29 and 30, once per enable
                // cycle.
                if (firstSpawn) {
                    firstSpawn = false;
                    StartCoroutine(PowerupSpawnChance(EnemyName.boomer, 10, 10f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.bubbler, 5, 12f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.thief, 1, 20f));
                }
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.hex3, 6);
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.swarm3, 1);
                        break;
                    case 2:
                        Spawn(EnemyName.bouncer2, 20);
                        Spawn(EnemyName.boomer, 2);
                        break;
                    case 3:
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.absorber, 1);
                        Spawn(EnemyName.walker2, 1);
                        break;
                    case 4:
                        Spawn(EnemyName.jet3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.jet3, 2f, 2));
                        Spawn(EnemyName.drainer, 1);
                        break;
                    case 5:
                        Spawn(EnemyName.medic, 1);
                        break;
                    case 6:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.drainer, 1);
                        Spawn(EnemyName.hex3, 6);
                        Spawn(EnemyName.swarm3, 1);
                        break;
                    case 7:
                        Spawn(EnemyName.weenus, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 2f, 2));
                        break;
                    case 8:
                        Spawn(EnemyName.absorber, 4);
                        Spawn(EnemyName.rotator, 1);
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 9:
                        Spawn(EnemyName.charger, 1);
                        Spawn(EnemyName.razor3, 1);
                        Spawn(EnemyName.swarm3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 1f, 3));
                        Spawn(EnemyName.electric, 1);
                        break;
                    case 10:
                        Spawn(EnemyName.razor3, 3);
                        Spawn(EnemyName.bubbler, 1);
                        break;
                    case 11:
                        Spawn(EnemyName.swarm3, 2);
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.walker2, 1);
                        break;
                    case 12:
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.walker2, 2);
                        Spawn(EnemyName.hex3, 6);
                        break;
                    case 13:
                        Spawn(EnemyName.drainer, 1);
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.jet3, 1);
                        Spawn(EnemyName.hex3, 3);
                        StartCoroutine(WaitToSpawn(EnemyName.jet3, 4f, 1));
                        break;
                    case 14:
                        Spawn(EnemyName.walker2, 1);
                        Spawn(EnemyName.razor3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 2f, 4));
                        break;
                    case 15:
                        Spawn(EnemyName.electric, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.bouncer2, 0.5f, 12));
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1f, 6));
                        break;
                    case 16:
                        Spawn(EnemyName.spike2, 1);
                        Spawn(EnemyName.razor3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.rapid3, 1f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 2f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.rapid3, 4f, 1));
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 6f, 1));
                        break;
                }
                break;
            case 35:
                // Same first-call reset and powerup loops as difficulty 29; waves run 1 to 10 and
                // later calls add nothing.
                if (firstSpawn) {
                    wave = 0;
                    firstSpawn = false;
                    StartCoroutine(PowerupSpawnChance(EnemyName.boomer, 10, 10f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.bubbler, 5, 12f));
                    StartCoroutine(PowerupSpawnChance(EnemyName.thief, 1, 20f));
                }
                wave++;
                switch (wave) {
                    case 1:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.charger, 1);
                        Spawn(EnemyName.weenus, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 10f, 5));
                        break;
                    case 2:
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.walker2, 1);
                        Spawn(EnemyName.charger, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.walker2, 7f, 6));
                        break;
                    case 3:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.weenus, 2);
                        Spawn(EnemyName.muddler, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.electric, 10f, 5));
                        break;
                    case 4:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.rotator, 2);
                        Spawn(EnemyName.weenus, 2);
                        break;
                    case 5:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.charger, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.charger, 10f, 2));
                        break;
                    case 6:
                        Spawn(EnemyName.hex3, 8);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 1.7f, 40));
                        Spawn(EnemyName.medic, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.medic, 4f, 6));
                        break;
                    case 7:
                        Spawn(EnemyName.electric, 1);
                        Spawn(EnemyName.weenus, 1);
                        Spawn(EnemyName.muddler, 1);
                        Spawn(EnemyName.razor3, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.razor3, 5f, 6));
                        break;
                    case 8:
                        Spawn(EnemyName.rapid3, 2);
                        Spawn(EnemyName.electric, 2);
                        // Up to 500 electric at 2 second steps, in practice until wave 9 begins
                        // and the coroutine sees the changed wave.
                        StartCoroutine(WaitToSpawn(EnemyName.electric, 2f, 500));
                        StartCoroutine(WaitToSpawn(EnemyName.rapid3, 6f, 10));
                        break;
                    case 9:
                        Spawn(EnemyName.hex3, 6);
                        Spawn(EnemyName.muddler, 1);
                        StartCoroutine(WaitToSpawn(EnemyName.hex3, 2f, 20));
                        StartCoroutine(WaitToSpawn(EnemyName.muddler, 0.5f, 2000));
                        break;
                    case 10:
                        Spawn(EnemyName.weenus, 2);
                        Spawn(EnemyName.swarm3, 2);
                        StartCoroutine(WaitToSpawn(EnemyName.swarm3, 6f, 10));
                        StartCoroutine(WaitToSpawn(EnemyName.weenus, 8f, 10));
                        break;
                }
                break;
            // Difficulties 32 and 99 and any value without a case spawn nothing from this method.
            case 32:
                break;
            case 99:
                break;
            default:
                break;
        }
    }
}
