/*
 * Tracks the player's kill combo. Once Level1-4 is beaten, enemy death, bullet-kill and tap events
 * feed points into CheckExcitement. Passing 20 points per combo level raises the level, fires the
 * static excitement events, flashes the screen, shakes the camera and speeds up the combo
 * particles. Every counted kill refills buzzKillTimer, and when Update drains it to zero,
 * EndExcitement resets the level and raises theEndExcitementEvent.
 */
using UnityEngine;
using System.Collections;

public class Excitement : MonoBehaviour 
{
	public GameObject excitementParticle;
	
	tk2dSprite thisSprite;
	public ParticleSystem exciteParti;
	Shake shake;
	
	int excitePts = 0;
	int excitePtsTilAdd = 20;
	
	bool exciting;
	public delegate void ExcitementEvent();
	public static event ExcitementEvent theExcitementEvent;
	
	public delegate void EndxcitementEvent();
	public static event EndxcitementEvent theEndExcitementEvent;

	public delegate void MaxExcitementEvent();
	public static event MaxExcitementEvent maxExcitementEvent;
	
	public static float buzzKillTimer;
	float maxBuzzKillTimer;
	public UISlider buzzKillProgBar;
	float baseBuzzKill = 2.2f;

	float bonusBuzzKillTime;

	int comboLevel = 1;
	int maxComboLevel = 10;

	/// <summary>
	/// A copy of the particle system's main module; Unity forwards setters on this struct to the
	/// live system, so assigning startSpeedMultiplier later takes effect.
	/// </summary>
	ParticleSystem.MainModule excitePartiMainModule;

	float defaultPartiStartSpeed = 1f;
	float partiStartSpeedMultiplier = 1f;
	float startSpeedIncrement = 0.1f;

	void Awake()
	{
		thisSprite = GetComponent<tk2dSprite>();
		shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Shake>();
		
		exciteParti = excitementParticle.GetComponent<ParticleSystem>();
		excitePartiMainModule = exciteParti.GetComponent<ParticleSystem>().main;

		defaultPartiStartSpeed = 1800f;
		partiStartSpeedMultiplier = defaultPartiStartSpeed;
		// buzzKillMultiplier is static, so each Awake puts the shared drain rate back to 1.
		buzzKillMultiplier = 1f;
	}
	
	void OnEnable()
	{
		excitePts = 0;		
		// The combo window is the base 2.2 s plus the player's comboTime stat, read fresh on every
		// enable.
		maxBuzzKillTimer = baseBuzzKill + GameState.playerStats.comboTime;

		if (GameState.playerStats.LevelsBeaten.Contains("Level1-4"))
		{
			Enemy.theDeadEnemyEvent += CheckExcitement;
			Enemy.bulletKillEvent += CheckExcitement;
			Enemy.OnTapEnemy += AddBonusComboPts;
			UIManager.LoseMusic += EndExcitement;
		}
		
	}

	void OnDisable()
	{
		// Unsubscribing runs even if OnEnable skipped subscribing; removing a handler that was
		// never added leaves a C# event unchanged.
		Enemy.theDeadEnemyEvent -= CheckExcitement;
		Enemy.bulletKillEvent -= CheckExcitement;
		Enemy.OnTapEnemy -= AddBonusComboPts;
		UIManager.LoseMusic -= EndExcitement;
	}
	
	void Start()
	{
		buzzKillTimer = 0;
	}

	IEnumerator FlashScreen()
	{
		thisSprite.color = new Color(1, 1, 1, 0.2f);
		yield return new WaitForSeconds(0.1f);	
		thisSprite.color = Color.clear;
	}

	void AddBonusComboPts(float value, int hp)
	{
		int hitBonus = 0;
		if (value >= 1 && GameState.playerStats.Skills.Contains("StrikeCombo2"))
		{
			hitBonus = 1;
		}

		// A killing tap is worth four times its value, and the StrikeCombo2 bonus is added after.
		// For example, value 1 with both skills gives 1*4+1 = 5.
		if (hp <= 0 && GameState.playerStats.Skills.Contains("StrikeCombo1"))
		{
			value = value * 4; 
		}
		
		value = value + hitBonus;
		
		// A plain one-point tap with no bonus adds nothing. The cast truncates, so 2.7 adds 2, and
		// CheckExcitement then adds one more point.
		if (value > 1)
		{
			ComboDamageText.killsInCombo += (int)value;
			excitePts += (int)value;
			CheckExcitement();
		}
	}

	void CheckExcitement()
	{
		// The bonus is (level*0.1)^2 seconds, e.g. level 5 adds 0.25 s, level 10 adds 1 s to the
		// refilled timer.
		bonusBuzzKillTime = comboLevel * 0.1f * (comboLevel * 0.1f);
		buzzKillTimer = maxBuzzKillTimer + bonusBuzzKillTime;
		excitePts++;
	
		// Points are counted before the test, so at level 1 the 21st point raises the level, and
		// at level 3 the 61st does. Level 10 is the last one that can trigger, and it fires
		// maxExcitementEvent.
		if (excitePts > excitePtsTilAdd * comboLevel && comboLevel < (maxComboLevel + 1))
		{	
			excitePts = 0;
			
			if (theExcitementEvent != null)
			{
				theExcitementEvent();
			}

			if (comboLevel >= maxComboLevel && maxExcitementEvent != null)
			{
				maxExcitementEvent();
			}

			if (Enemy.hitCausedByBomb && GameState.playerStats.Skills.Contains("BombCombo"))
			{
				PoolManager.Instance.SpawnBomb(TouchManager.comboBombLocation, 0);
			}

			AddExcitement();
		}
	
		// The bomb flag is cleared on every check, so it only counts for the kill that set it.
		Enemy.hitCausedByBomb = false;
	}
	
	public void AddExcitement()
	{
		comboLevel++;

		if (!exciting)
		{
			exciting = true;
		}
		
		SFXHelper.PlaySFX(SFX.instance.combo, 0.5f);
		StartCoroutine(FlashScreen());
		
		shake.ShakeForever(0.5f);
		
		if (!excitementParticle.activeSelf)
		{
			excitementParticle.SetActive(true);
		}
		
		if (comboLevel == 1)
		{
			partiStartSpeedMultiplier = defaultPartiStartSpeed;
		}

		else
		{
			// Each raise above level 1 multiplies the start speed by 1.1, e.g. 1800, then 1980,
			// then 2178.
			partiStartSpeedMultiplier = partiStartSpeedMultiplier + (partiStartSpeedMultiplier * startSpeedIncrement);		

			excitePartiMainModule.startSpeedMultiplier = partiStartSpeedMultiplier;
		}
		
		if (!exciteParti.isPlaying)
		{
			exciteParti.Play();
		}
	}
	
	public void EndExcitement()
	{
		bonusBuzzKillTime = 0;
		comboLevel = 1;

		excitePts = 0;
		partiStartSpeedMultiplier = defaultPartiStartSpeed;

		ComboDamageText.killsInCombo = 0;

		// The end event, shake stop and end sound only happen if a level-up happened since the
		// last reset, so a combo that never leveled ends silently.
		if (exciting)
		{
			if (theEndExcitementEvent != null)
			{
				theEndExcitementEvent();
			}
			
			shake.EndShakeForever();

			if (!UIManager.victory && !GameState.playerStats.focusDead)
			{
				SFXHelper.PlaySFX(SFX.instance.comboEnd, 0.25f);
			}
			exciting = false;
		}
	}
	
	void Update()
	{
		if (!GameState.isPaused && !UIManager.victory && !GameState.playerStats.focusDead)
		{
			if (buzzKillTimer > 0)
			{
				// The timer only drains while positive, so once it has ended it stays at 0 until
				// the next kill refills it.
				buzzKillTimer -= Time.deltaTime * buzzKillMultiplier;
			
				if (buzzKillTimer < 0)
				{
					buzzKillTimer = 0;
					EndExcitement();
				}
			}
		}
	}
	
	/// <summary>
	/// A shared scale on how fast the combo window drains; 2 halves the time left.
	/// </summary>
	public static float buzzKillMultiplier = 1;
}
