/*
 * Drives enemy spawning with four independent random timers, one per enemy type, layered on top of
 * the base spawn manager. StartTimers launches a coroutine for each enabled type, both at Start
 * and each time spawning is turned back on. Each coroutine loops while the inherited spawning flag
 * is set. On each pass it waits a random time drawn from that type's min/max pair and then asks
 * the pool manager for one enemy. Walkers take their position from GetRandomSpawnPoint, while the
 * other three types use a randomly picked entry of spawnerArray. In debug mode, holding L calls a
 * weighted one-off spawn every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomizedSpawnManager : SpawnManager
{
    public bool spawnHex = true;
    public bool spawnRazor = true;
    public bool spawnJet = true;
    public bool spawnWalker = true;

    public float minHexTime;
    public float maxHexTime;
    public float minRazTime;
    public float maxRazTime;
    public float minJetTime;
    public float maxJetTime;
    public float minWalkTime;
    public float maxWalkTime;

    public override void Start()
    {
        base.Start();
        StartTimers();
    }

    public override void TurnOnSpawning()
    {
        base.TurnOnSpawning();
        StartTimers();
    }

    /// <summary>
    /// Each enabled type gets its own coroutine, so the types spawn on separate clocks and can
    /// overlap.
    /// </summary>
    void StartTimers()
    {
        if (spawnHex)
        {
            StartCoroutine(HexTimer());
        }
        if (spawnJet)
        {
            StartCoroutine(JetTimer());
        }
        if (spawnRazor)
        {
            StartCoroutine(RazTimer());
        }
        if (spawnWalker)
        {
            StartCoroutine(WalkTimer());
        }
    }

    IEnumerator HexTimer()
    {
        // The spawning flag is checked only before each wait, so a wait that is already running
        // still ends in one more spawn after spawning is switched off. The same holds for the
        // other three timers.
        while (spawning)
        {
            // Random.Range with floats can return either bound, so for example min 2 and max 5
            // gives a delay anywhere from 2 to 5 seconds.
            yield return new WaitForSeconds(GenerateRandomSpawnTime(minHexTime, maxHexTime));
            int randomSpawner = Random.Range(0, spawnerArray.Length);
            PoolManager.Instance.SpawnHexRing(spawnerArray[randomSpawner].position);
        }
    }

    IEnumerator RazTimer()
    {
        while(spawning)
        {
            yield return new WaitForSeconds(GenerateRandomSpawnTime(minRazTime, maxRazTime));
            int randomSpawner = Random.Range(0, spawnerArray.Length);
            PoolManager.Instance.SpawnRazor(spawnerArray[randomSpawner].position);
        }
    }

    IEnumerator JetTimer()
    {
        while(spawning)
        {
            yield return new WaitForSeconds(GenerateRandomSpawnTime(minJetTime, maxJetTime));
            int randomSpawner = Random.Range(0, spawnerArray.Length);
            PoolManager.Instance.SpawnJet(spawnerArray[randomSpawner].position);
        }
    }

    IEnumerator WalkTimer()
    {
        while(spawning)
        {
            yield return new WaitForSeconds(GenerateRandomSpawnTime(minWalkTime, maxWalkTime));
            PoolManager.Instance.SpawnWalker(GetRandomSpawnPoint());
        }
    }


    float GenerateRandomSpawnTime(float minSpawnTime, float maxSpawnTime)
    {
        return Random.Range(minSpawnTime, maxSpawnTime);
    }

    /// <summary>
    /// Picks one spawner and one roll per call, so at most one enemy appears per call. If the type
    /// the roll lands on is disabled, nothing spawns.
    /// </summary>
    void SpawnTime()
    {
        int spawnerToSpawnFrom = Random.Range(0, spawnerArray.Length);
        // The integer Random.Range excludes its upper bound, so the roll is 0 to 99. That gives
        // hex 60%, razor 20%, jet 15% and walker 5%.
        int randomNumberToSpawnSomething = Random.Range(0, 100);
        if(randomNumberToSpawnSomething >= 40)
        {
            if (spawnHex)
            {
                PoolManager.Instance.SpawnHexRing(spawnerArray[spawnerToSpawnFrom].position);
            }
        }
        else if(randomNumberToSpawnSomething >= 20 && randomNumberToSpawnSomething < 40)
        {
            if(spawnRazor)
            {
                PoolManager.Instance.SpawnRazor(spawnerArray[spawnerToSpawnFrom].position);
            }
        }
        else if(randomNumberToSpawnSomething >= 5 && randomNumberToSpawnSomething < 20)
        {
            if(spawnJet)
            {
                PoolManager.Instance.SpawnJet(spawnerArray[spawnerToSpawnFrom].position);
            }    

        }
        else if(randomNumberToSpawnSomething < 5)
        {
            if(spawnWalker)
            {
                PoolManager.Instance.SpawnWalker(GetRandomSpawnPoint());
            }
        }

        else
        {
            Debug.Log("Not sure how this happened, but the randomizer dropped a number larger than 101: " + randomNumberToSpawnSomething);
        }
    }

    private void Update()
    {
        // The check runs in Update with GetKey, so one enemy spawns every frame while L is held.
        if(Input.GetKey(KeyCode.L) && GameState.playerStats.debugModeOn)
        {
            print("L");
            SpawnTime();
        }
    }
}
