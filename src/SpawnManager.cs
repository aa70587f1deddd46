/*
 * Spawns enemies and enemy bullets at spawn points placed around the screen edges. Awake flattens
 * the grandchildren of flankingSpawners into two arrays: spawnerArray, which can leave out the Top
 * and Bottom groups, and allSpawnerArray, which always holds every point. Spawn takes an EnemyName
 * and a count, picks a random point for each enemy and hands it to the PoolManager singleton,
 * switching to hex rings when a capped type has reached its PoolManager limit. UIManager events
 * switch the spawning flag off on stop or pause and back on at unpause. Subclasses can override
 * the virtual lifecycle methods and use GetRandomSpawnPoint for on-screen positions.
 */
using UnityEngine;
using System.Collections;

public class SpawnManager : MonoBehaviour 
{
	/// <summary>
	/// Each value maps to one case in Spawn. Numbered values such as jet2 and jet3 go to matching
	/// numbered PoolManager methods.
	/// </summary>
	public enum EnemyName
	{
		jet, jet2, jet3,
		hex, hex2, hex3,
		rapid, rapid2, rapid3,
		razorTut, razor, razor2, razor3,
		swarm, swarm2, swarm3,
		walker, walker2,
		rotator,
		absorber, boomer, charger, drainer, electric, medic, muddler,
		spike, spike2,
		thief, bouncer, bouncer2, weenus, bubbler,
		speedUpBullet, sinewaveBullet, rapidBullet, singleRapidbullet, oscillationBullet
	};

	[HideInInspector]
	public Transform[] spawnerAreaHolder;
	[HideInInspector]
	public Transform[] spawnerArray;
	[HideInInspector]
	public bool spawning;

	/// <summary>
	/// A static count shared by all spawners. It is only reset here in Awake, and Spawn stops
	/// adding enemies once it is above 100.
	/// </summary>
	public static int enemiesLeft;

	/// <summary>
	/// Counts the points kept in spawnerArray. It is only added to, so it relies on Awake running
	/// once per instance.
	/// </summary>
	int spawnerArraySize;
	[HideInInspector]
	public Transform[] allSpawnerArray;
	int allSpawnerArraySize;
	/// <summary>
	/// A fixed screen position that GetRandomSpawnPoint keeps new points at least 400 units away
	/// from.
	/// </summary>
	protected Vector2 focusPos = new Vector2(900f, 539f);
	/// <summary>
	/// Starts at (0,0), so the first random point must also be over 300 units from the origin.
	/// </summary>
	Vector2 previousSpawnPosition;

	public bool dontUseTopBottomSpawners;

	// (parent is just an orgainizational clarification)
	public Transform flankingSpawners;

	[HideInInspector]
	public EnemyName enemyName;

	public float bulletSpeed = 180;
	
	public virtual void Awake()
	{
		enemiesLeft = 0;

		// Both builders walk the same hierarchy, so flankingSpawners must be assigned before Awake
		// runs.
		SetupOnlyLeftRightSpawners();
		SetupAllSpawners();
	}

	void SetupOnlyLeftRightSpawners()
	{
		int index = 0;

		// The first pass only sizes the array, and the second pass fills it using the same name
		// test, so the size and the fill count agree.
		foreach (Transform side in flankingSpawners.transform)
		{
			if (dontUseTopBottomSpawners)
			{
				// The match is by exact GameObject name. A group named top in lower case would
				// still be included.
				if (side.gameObject.name != "Top" && side.gameObject.name != "Bottom")
				{
					spawnerArraySize += side.childCount;
				}
			}

			else
			{
				spawnerArraySize += side.childCount;
			}
		}

		spawnerArray = new Transform[spawnerArraySize];

		foreach (Transform spawnSide in flankingSpawners.transform)
		{
			foreach (Transform spawnPoint in spawnSide.transform)
			{
				if (dontUseTopBottomSpawners)
				{
					if (spawnSide.gameObject.name != "Top" && spawnSide.gameObject.name != "Bottom")
					{
						spawnerArray[index] = spawnPoint.transform;
						index++;
					}
				}

				else
				{
					spawnerArray[index] = spawnPoint.transform;
					index++;
				}
			}
		}
	}

	void SetupAllSpawners()
	{
		int index = 0;

		foreach (Transform side in flankingSpawners.transform)
		{
			allSpawnerArraySize += side.childCount;
		}

		allSpawnerArray = new Transform[allSpawnerArraySize];

		// No name filter applies here, so this array always holds every point, including Top and
		// Bottom.
		foreach (Transform spawnSide in flankingSpawners.transform)
		{
			foreach (Transform spawnPoint in spawnSide.transform)
			{
				allSpawnerArray[index] = spawnPoint.transform;
				index++;
			}
		}
	}

	public virtual void OnEnable()
	{
		// Both a stop and a pause turn spawning off, and only unpause turns it back on.
		UIManager.OnTurnOffSpawning += TurnOffSpawning;
		UIManager.OnPauseLevelAndGUI += TurnOffSpawning;
		UIManager.OnUnpause += TurnOnSpawning;
	}
	
	public virtual void OnDisable()
	{
		// Cleared on disable so a re-enabled spawner stays off until Start or an unpause sets it
		// again.
		spawning = false;
		UIManager.OnTurnOffSpawning -= TurnOffSpawning;
		UIManager.OnPauseLevelAndGUI -= TurnOffSpawning;
		UIManager.OnUnpause -= TurnOnSpawning;
	}
	
	public virtual void Start()
	{
		spawning = true;
	}

	void TurnOffSpawning()
	{
		spawning = false;
	} 

	public virtual void TurnOnSpawning()
	{
		spawning = true;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so with 8 points this returns 0 to 7. It
	/// needs at least one point, because Range(0,0) returns 0.
	/// </summary>
	public int GenerateRandomSpawnNumber()
	{
		return Random.Range(0, spawnerArraySize);
	}
	
	public int GenerateRandomAllSpawnNumber()
	{
		return Random.Range(0, allSpawnerArraySize);
	}

	/// <summary>
	/// Each requested unit normally draws its own random point, so a batch of several jets is
	/// spread over the edges rather than stacked.
	/// </summary>
	public void Spawn(EnemyName enemyName, int howMany)
	{
		// The check is <= 100, so a batch starts whenever 100 or fewer are alive, and the whole
		// batch runs even if it passes 100.
		if (enemiesLeft <= 100)
		{
			switch (enemyName)
			{
				case EnemyName.hex:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnHexRing(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.hex2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.hex3:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnHexRing3(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.jet:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnJet(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.jet2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnJet2(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.jet3:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnJet3(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.rapid:
					for (int i = 0; i < howMany; i++)
					{
						// Once the rapid cap is reached, each requested rapid becomes two hex
						// rings of the same tier, so asking for 3 rapids at the cap gives 6 hex
						// rings.
						if (PoolManager.totalSpawnedRapids < PoolManager.maxRapids)
						{
							PoolManager.Instance.SpawnRapid(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing(spawnerArray[GenerateRandomSpawnNumber()].position);
							PoolManager.Instance.SpawnHexRing(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
					
				case EnemyName.rapid2:
					for (int i = 0; i < howMany; i++)
					{
						if (PoolManager.totalSpawnedRapids < PoolManager.maxRapids)
						{
							PoolManager.Instance.SpawnRapid2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
					
				case EnemyName.rapid3:
					for (int i = 0; i < howMany; i++)
					{
						if (PoolManager.totalSpawnedRapids < PoolManager.maxRapids)
						{
							PoolManager.Instance.SpawnRapid3(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing3(spawnerArray[GenerateRandomSpawnNumber()].position);
							PoolManager.Instance.SpawnHexRing3(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
					
				case EnemyName.razorTut:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnTutRazor(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.razor:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnRazor(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.razor2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnRazor2(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.razor3:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnRazor3(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;

				case EnemyName.walker:
					for (int i = 0; i < howMany; i++)
					{
						// Walkers and the others spawned with no position pick their own placement
						// inside PoolManager, not from spawnerArray.
						PoolManager.Instance.SpawnWalker();
					}
					break;
					
				case EnemyName.walker2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnWalker2();
					}
					break;
									
				case EnemyName.swarm:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnSwarm(spawnerArray[GenerateRandomSpawnNumber()].position);					
					}
					break;
					
				case EnemyName.swarm2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnSwarm2(spawnerArray[GenerateRandomSpawnNumber()].position);					
					}
					break;
					
				case EnemyName.swarm3:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnSwarm3(spawnerArray[GenerateRandomSpawnNumber()].position);					
					}
					break;
					
				case EnemyName.rotator:
					for (int i = 0; i < howMany; i++)
					{
						// Rotators at their cap fall back to two tier-2 hex rings each.
						if (PoolManager.totalSpawnedRotators < PoolManager.maxRotators)
						{
							PoolManager.Instance.SpawnRotator();
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
				
				case EnemyName.absorber:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnAbsorber();
					}
					break;
				
				case EnemyName.boomer:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnBoomer();
					}
					break;
				
				case EnemyName.bubbler:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnBubbler();
					}
					break;
				
				case EnemyName.charger:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnCharger();
					}
					break;
				
				case EnemyName.drainer:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnDrainer(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
				
				case EnemyName.electric:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnElectric();
					}
					break;
				
				case EnemyName.medic:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnMedic(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
				
				case EnemyName.muddler:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnMuddler();
					}
					break;
				
				case EnemyName.spike:
					for (int i = 0; i < howMany; i++)
					{
						// Spikes and thieves at their cap fall back to one hex ring each; spike
						// and thief use tier 2, and spike2 uses tier 3.
						if (PoolManager.totalSpawnedSpikes < PoolManager.maxSpikes)
						{
							PoolManager.Instance.SpawnSpike(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
					
				case EnemyName.spike2:
					for (int i = 0; i < howMany; i++)
					{
						if (PoolManager.totalSpawnedSpikes < PoolManager.maxSpikes)
						{
							PoolManager.Instance.SpawnSpike2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing3(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
				
				case EnemyName.thief:
					for (int i = 0; i < howMany; i++)
					{
						if (PoolManager.totalSpawnedThieves < PoolManager.maxThieves)
						{
							PoolManager.Instance.SpawnThief(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
						
						else
						{
							PoolManager.Instance.SpawnHexRing2(spawnerArray[GenerateRandomSpawnNumber()].position);
						}
					}
					break;
				
				case EnemyName.bouncer:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnBouncer();
					}
					break;
				
				case EnemyName.bouncer2:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnBouncer2();
					}
					break;
				
				case EnemyName.weenus:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnWeenus();
					}
					break;
					
				case EnemyName.speedUpBullet:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnSpeedupBullet(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.sinewaveBullet:
					// This is not a loop: howMany goes to one call at one point, with a single
					// sound.
					SFXHelper.PlaySFX(SFX.instance.fireSinewaveBullet, 0.75f);

					PoolManager.Instance.SpawnSinewaveBullet(spawnerArray[GenerateRandomSpawnNumber()].position,
																						howMany);
					break;
					
				case EnemyName.oscillationBullet:
					for (int i = 0; i < howMany; i++)
					{
						PoolManager.Instance.SpawnOscillationBullet(spawnerArray[GenerateRandomSpawnNumber()].position);
					}
					break;
					
				case EnemyName.rapidBullet:
					// Each unit starts its own coroutine with its own random point, so 2 units
					// fire 6 bullets from two points.
					for (int i = 0; i < howMany; i++)
					{
						StartCoroutine( StaggerBullets() );
					}
					break;
					
				case EnemyName.singleRapidbullet:
					for (int i = 0; i < howMany; i++)
					{
						// Uses allSpawnerArray, so single bullets can also come from Top and
						// Bottom points even when dontUseTopBottomSpawners is set.
						PoolManager.Instance.SpawnBullet(allSpawnerArray[GenerateRandomAllSpawnNumber()].position,
																	null, Enemy.ranged, bulletSpeed, false);
					}
					break;
			}		
		}
		
		else
		{
			Debug.Log("Too many enemies spawned, preventing another spawn");
		}
	}

	IEnumerator StaggerBullets()
	{
		// The point is chosen once, so all three bullets leave from the same place.
		var spawnPoint = spawnerArray[GenerateRandomSpawnNumber()].position;

		// Pause is checked only at the start; a pause during the 0.6 s burst does not stop the
		// remaining shots.
		if (!GameState.isPaused)
		{
			for (int i = 0; i < 3; i++)
			{
				SFXHelper.PlaySFX(SFX.instance.rapidShoot, 0.3f);

				PoolManager.Instance.SpawnBullet(spawnPoint, null, Enemy.ranged, bulletSpeed, false);
				// Coroutines stop when this GameObject is deactivated, which can cut a burst
				// short.
				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	protected Vector2 GetRandomSpawnPoint()
	{
		int spawnMargin = 100;
		// x is drawn from [25, screenWidth - 100] and y from [50, screenHeight - 25], a margin
		// that is uneven on purpose per side.
		Vector2 sPoint = new Vector2(Random.Range(spawnMargin * 0.25f, Focus.screenWidth - spawnMargin),
												Random.Range(spawnMargin * 0.5f, Focus.screenHeight - spawnMargin * 0.25f));				
		
		// Rejection sampling: it keeps redrawing until the point is over 400 units from focusPos
		// and over 300 from the last returned point, and it has no retry limit.
		while ((Vector3.Distance(focusPos, sPoint) <= 400f) ||
					(Vector3.Distance(previousSpawnPosition, sPoint) <= 300f) ||
						(sPoint.x == 0 && sPoint.y == 0))
		{
			sPoint = new Vector2(Random.Range(spawnMargin * 0.25f, Focus.screenWidth - spawnMargin),
														Random.Range(spawnMargin * 0.5f, Focus.screenHeight - spawnMargin * 0.25f));	
		}
		
		// Remembered so the next call avoids landing near this one.
		previousSpawnPosition = sPoint;
		return sPoint;
	}
}
