/*
 * Runs the shared behaviour of every enemy: spawning, the intro grow, taking damage from each
 * player weapon, status effects and death. Trigger callbacks route each weapon to its own
 * Take…Damage method. Each of these builds a damage number from GameState.playerStats and global
 * multipliers, then passes it through AdjustHealth, which calls Dead once hp reaches zero. Dead
 * drops beans, counts the kill, raises the static events and deactivates the object, so pooled
 * enemies are reset in OnEnable rather than rebuilt. While an overlap check runs, Update and
 * OnTriggerStay2D keep the enemy invisible and move it until it sits clear of the listed enemy
 * types for a full second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Entity {
	public enum Version {
		one,
		two,
		three,
		four
	}

	public delegate void DeadEnemyEvent();
	public delegate void HitEnemyEvent();
	public delegate void BarrierHitEnemyEvent();
	public delegate void BombHitEnemyEvent();
	public delegate void BulletKillEvent();
	public delegate void BossDeathEvent();
	public delegate void TapHitEvent(float value, int hp);

	/// <summary>
	/// These events are static, so each subscriber hears them from every enemy instance, not from
	/// one enemy.
	/// </summary>
	public static event DeadEnemyEvent theDeadEnemyEvent;
	public static event HitEnemyEvent theHitEnemyEvent;
	public static event BarrierHitEnemyEvent barrierHitEnemyEvent;
	public static event BombHitEnemyEvent bombHitEnemyEvent;
	public static event BulletKillEvent bulletKillEvent;
	public static event BossDeathEvent OnBossDeath;
	public static event TapHitEvent OnTapEnemy;

	/// <summary>
	/// Set the first time an Orbiter touches this enemy while the OrbiterDmgReduction skill is
	/// owned, so that 10% cut to collideDamage happens once per instance.
	/// </summary>
	private bool orbiterNerfed;

	protected float barrierTimer;
	private float orbiterTimer;

	protected bool walker;

	public Version version;

	public int beans = 1;
	public int beanValue = 1;
	/// <summary>
	/// Holds the Inspector bean value captured in Awake; OnEnable restores beanValue from it, which
	/// undoes the BarrierCells bonuses from the previous life.
	/// </summary>
	private int defaultBeanValue;
	public int collideDamage = 1;
	public static int ranged = 2;	// damage of the bullets SpawnManager fires without a shooter

	public bool growOnIntro;
	protected bool growing;
	public float growSpeed = 1f;

	protected Vector2 defaultSpriteSize;

	/// <summary>
	/// Sprite bounds recorded once in Awake; GetRandomAttackPosition adds them to a candidate point
	/// to test four corner points against the focus.
	/// </summary>
	private float boundsMinX, boundsMinY;
	private float boundsMaxX, boundsMaxY;
	public bool spawnInRandomPosition;
	public float spawnBufferX, spawnBufferY;

	public bool dieSilently;
	public bool startsActive;

	// Immunity flags
	public bool immuneToTap;
	public bool immuneToBarrier;
	public bool immuneToBomb;
	public bool immuneToOrbiter;
	public bool immuneToFriendBullet;
	public bool immuneToHarvester;
	public bool dontMakeImmunitySound;
	protected bool cantBeTouchedByPlayer;

	/// <summary>
	/// True during the spawn overlap check; Update clears it after positionCheckTimerMax seconds
	/// pass without OnTriggerStay2D resetting the timer.
	/// </summary>
	private bool checkingForSpawnOverlap;
	private float positionCheckTimer;
	private float positionCheckTimerMax = 1f;

	/// <summary>
	/// Scales tap, barrier and barrier-deflection damage only; bomb, orbiter, friendly-bullet and
	/// harvester damage ignore it.
	/// </summary>
	public float adjustDamageByThisPercent = 1f;

	public bool boss;
	public ParticleSystem popBossParti;

	/// <summary>
	/// Set to true on each successful explosion hit; this class never sets it back to false.
	/// </summary>
	public static bool hitCausedByBomb;

	// Status Stuff
	[HideInInspector]
	public float bombStatusDamageIncreasePercent = .3f;
	protected bool bombStatus;
	public float speed;
	protected float defaultSpeed;
	/// <summary>
	/// Speed to go back to when a bomb slow ends; TakeBombDamage saves it before cutting
	/// defaultSpeed, and OnEnable also resets from it.
	/// </summary>
	private float preSlowSpeed;

	[HideInInspector]
	public float barrierStatusTime = 2f;
	[HideInInspector]
	public float barrierStatusDamageIncreasePercent = 25f / 100f;
	private bool barrierStatus;

	[HideInInspector]
	public float stunTime = 2f;
	[HideInInspector]
	public float stunnedDamageIncreasePercent = 80f / 100f;
	private bool stunned;

	/// <summary>
	/// Semi-transparent white (alpha 0.58) that the status timers apply to both the sprite and the
	/// flash colour while a status lasts.
	/// </summary>
	private Color statusColor;
	private Color originalBrightColor;
	public bool immuneToSlow;
	private GameObject barrierFxGo;
	private ParticleSystem barrierFxParti;
	public GameObject bombFxGo;
	private ParticleSystem bombFxParti;
	private GameObject stunFxGo;
	private ParticleSystem stunFxParti;
	public bool dontMakeFXParticles;

	protected Focus focus;
	protected FocusShield focusShield;
	protected float focusColliderRadius;

	public float particleSize = 90F;
	protected Vector2 focusPos = new Vector2(960.0582f, 485.9934f);

	/// <summary>
	/// GetRandomAttackPosition rejects a point this close or closer to either the enemy's current
	/// position or the focus.
	/// </summary>
	public int minSpawnDistanceFromFocus = 200;

	public bool dontUseHPSlider;
	public float hpYOffset = 100f;
	[HideInInspector]
	public HPSlider hpBar;

	/// <summary>
	/// Caches the sprite size and bounds, the focus and shield references, and the default speed,
	/// bean value and flash colour that later resets restore.
	/// </summary>
	public override void Awake() {
		base.Awake();

		defaultSpriteSize = thisSprite.scale;

		boundsMinX = thisSprite.GetBounds().min.x;
		boundsMaxX = thisSprite.GetBounds().max.x;

		boundsMinY = thisSprite.GetBounds().min.y;
		boundsMaxY = thisSprite.GetBounds().max.y;

		if (GameObject.FindGameObjectWithTag("Focus") != null) {
			focus = GameObject.FindGameObjectWithTag("Focus").GetComponent<Focus>();
		}

		if (GameObject.FindGameObjectWithTag("FocusShield") != null) {
			focusShield = GameObject.FindGameObjectWithTag("FocusShield").GetComponent<FocusShield>();
			// The shield collider radius is read only when an object tagged FocusShield exists;
			// otherwise focusShield stays null.
			focusColliderRadius = focusShield.gameObject.GetComponent<CircleCollider2D>().radius;
		}

		defaultSpeed = speed;
		preSlowSpeed = defaultSpeed;
		defaultBeanValue = beanValue;

		originalBrightColor = brightFlashColor;

		statusColor = new Color(1f, 1f, 1f, 0.58f);

		// The bomb particle is set up only for enemies that can be bombed and slowed, that are not
		// bosses and that allow FX particles; elsewhere bombFxParti stays null and the status code
		// skips it.
		if (!dontMakeFXParticles && !immuneToBomb && !immuneToSlow && !boss) {
			SetupBombFXParticle();
		}

		if (spawnInRandomPosition) {
			spawnInRandomPosition = false;
		}
	}

	/// <summary>
	/// Reset for pooled reuse: every status flag, timer, speed, bean value and flash colour goes
	/// back to its default, so an enemy returned from the pool does not keep state from its last
	/// life.
	/// </summary>
	public override void OnEnable() {
		base.OnEnable();

		// On the first load, only enemies marked startsActive subscribe to the win and focus-death
		// events; the others subscribe when they are enabled again later.
		if (!firstLoad || startsActive) {
			UIManager.OnWin += EventDead;
			FocusShield.OnFocusDeath += ShutDown;

			barrierTimer = 0f;
			orbiterTimer = 0f;

			bombStatus = false;
			barrierStatus = false;
			stunned = false;

			// Overlap-checking enemies skip the grow here; Update starts it once the check ends,
			// so the grow does not run while the enemy may still be moved.
			if (worriedAboutOverlap) {
				growing = false;
				checkingForSpawnOverlap = true;
				positionCheckTimer = 0f;
			}

			if (spawnInRandomPosition) {
				thisTransform.position = GetRandomAttackPosition(spawnBufferX, spawnBufferY);
			}

			if (growOnIntro && !worriedAboutOverlap) {
				PrepForGrow();
			}

			defaultSpeed = preSlowSpeed;
			speed = defaultSpeed;
			beanValue = defaultBeanValue;

			brightFlashColor = originalBrightColor;
		}
	}

	/// <summary>
	/// Always unsubscribes; in C#, removing a handler that was never added leaves the event
	/// unchanged, so this is harmless for enemies that skipped the subscription.
	/// </summary>
	public override void OnDisable() {
		base.OnDisable();

		UIManager.OnWin -= EventDead;
		FocusShield.OnFocusDeath -= ShutDown;

		StopAllCoroutines();

		hpBar = null;
	}

	/// <summary>
	/// Enemies not marked startsActive switch themselves off after base setup, so they wait
	/// inactive until something enables them.
	/// </summary>
	public override void Start() {

		base.Start();

		if (!startsActive) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shrinks the sprite to 10% of its default scale, then grows it back with ResizeIntro; the
	/// coroutine is started only on an active object, because Unity cannot start one on an inactive
	/// object.
	/// </summary>
	protected void PrepForGrow() {
		growing = true;

		thisSprite.scale = new Vector2(defaultSpriteSize.x * .1f, defaultSpriteSize.y * .1f);

		if (gameObject.activeSelf) {
			StartCoroutine(ResizeIntro());
		}
	}

	private void SetupBombFXParticle() {
		bombFxParti = bombFxGo.GetComponent<ParticleSystem>();
		ParticleSystem.ShapeModule shapeModule = bombFxParti.GetComponent<ParticleSystem>().shape;
		shapeModule.radius = particleSize;
	}

	private void EventDead() {
		Dead(dieSilently);
	}

	/// <summary>
	/// Runs only while the object is active, so a second call in the same frame (for example a
	/// shield touch and a lethal hit together) cannot count the kill or drop beans twice.
	/// </summary>
	public virtual void Dead(bool silent) {
		if (hpBar != null) {
			hpBar.DeactivateHealthBar();
		}

		if (gameObject.activeSelf) {
			// A silent death also leaves this enemy out of the kill counts, along with the beans,
			// sound and particles in the branch below.
			if (silent) {
				discludeFromKillsThisPlay = true;
			}

			if (!discludeFromKillsThisPlay) {
				UIManager.killsThisPlay++;

				UIManager.enemyKillsTilVictory--;

				if (theDeadEnemyEvent != null) {
					theDeadEnemyEvent();
				}
			}

			if (!silent) {
				if (GameState.playerStats.Skills.Contains("BarrierCombo") && GetComponent<Bullet>() != null && bulletKillEvent != null) {
					bulletKillEvent();
				}

				DropBeans(beans, beanValue);

				SFXHelper.PlaySFX(SFX.instance.enemyExplosion, .2f);

				if (!boss) {
					PoolManager.Instance.SpawnEnemyPopParti(thisTransform.position);
				} 
				else {
					ParticleSystem popBossFx = Instantiate(popBossParti, thisTransform.position, Quaternion.identity);
					popBossFx.gameObject.name = "Boss Pop Parti";
				}
			}

			// Deactivating also runs OnDisable, which removes the event handlers. OnBossDeath is
			// raised only after the boss is already inactive.
			StopAllCoroutines();
			gameObject.SetActive(false);

			if (boss && OnBossDeath != null) {
				OnBossDeath();
			}
		}
	}

	/// <summary>
	/// With growSpeed 1, each unpaused frame adds 0.2% of the default scale, so growing from 10% to
	/// 100% takes 0.9 / 0.002 = 450 frames. The last step snaps to the exact default size and ends
	/// the loop.
	/// </summary>
	protected IEnumerator ResizeIntro() {
		while (growing) {
			if (!GameState.isPaused) {
				thisSprite.scale = new Vector2(thisSprite.scale.x + defaultSpriteSize.x * .002f * growSpeed, thisSprite.scale.y + defaultSpriteSize.y * .002f * growSpeed);

				if (thisSprite.scale.x >= defaultSpriteSize.x) {
					thisSprite.scale = defaultSpriteSize;
					growing = false;
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Maps distance to a value from 2 (at the shield edge, 90 units) down to 1 (at 900 or beyond),
	/// using a square-root curve. Example: distance 292.5 gives (292.5 − 90) / 810 = 0.25, whose
	/// root is 0.5, so the result is 1.5.
	/// </summary>
	protected float CalcMeleeSpeedFromDistance(float distance) {
		// The lower this is, the faster the speed will be

		float focusShieldDiameter = 180f;
		float minDistance = focusShieldDiameter/2;
		float maxDistance = 900f;
		float distanceRange = maxDistance - minDistance;

		// Maximum speed for melees based on an arbitrary value
		float minSpeed = 2f;
		float maxSpeed = 1f;

		// Because the clamp upper bound is 900 and the divisor is 810, t can go above 1;
		// Mathf.Lerp clamps t to 1, so any distance from 900 up returns exactly maxSpeed.
		float clampedDistance = Mathf.Clamp(distance - minDistance, 0, maxDistance) / distanceRange;
		float speedValue = Mathf.Lerp(minSpeed, maxSpeed, Mathf.Pow(clampedDistance, .5f));

		return speedValue;
	}

	protected void ImmuneToThisDamage(bool dontMakeSound) {
		PoolManager.Instance.SpawnImmuneSmack(thisTransform.position);

		if (!dontMakeSound) {
			SFXHelper.PlaySFX(SFX.instance.immune, .25f);
		}
	}

	/// <summary>
	/// Every bean gets the same value, scaled by the combo cells multiplier and truncated; for
	/// example, value 1 with a multiplier of 1.5 gives 1. A beans count of zero or less spawns
	/// nothing.
	/// </summary>
	public virtual void DropBeans(int beans, int value) {
		value = (int)(value * ComboDamageText.cellsMultiplier);
		for (int i=0; i<beans; i++) {
			PoolManager.Instance.SpawnBean(thisTransform.position, value);
		}
	}

	/// <summary>
	/// The health bar is shown only while the enemy has hp left, is active and is not in its spawn
	/// overlap check; the smack effect spawns in every case.
	/// </summary>
	public virtual void GotHit(int dmg) {
		if (hp > 0) {
			if (!gameObject.activeSelf) {
				return;
			}

			if (!dontUseHPSlider) {
				if (!checkingForSpawnOverlap) { // don't activate health bar if we're overlapping
					UseHealthBar();
				}
			}
		}

		PoolManager.Instance.SpawnSmack(thisTransform.position);
	}

	/// <summary>
	/// The float cast avoids integer division; for example, hp 30 of maxHp 120 gives a fill of
	/// 0.25. With no bar yet, the pool is asked for one, and the fill is not set on this hit.
	/// </summary>
	private void UseHealthBar() {
		if (hpBar != null) { // we already have a health bar
			if (hpBar.gameObject.activeSelf) {
				hpBar.AdjustSlider(hp/(float)maxHp);
			}
		}
		else { // we need to pool a health bar
			PoolManager.Instance.SpawnHpBar(this);
		}
	}

	/// <summary>
	/// A single trigger can match more than one weapon check below, and each check runs
	/// independently. Each weapon type first checks this enemy's matching immune flag, and an
	/// immune hit plays only the smack and, for some types, a sound.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D other) {
		if (!cantBeTouchedByPlayer) { // if we check that we can be touched by player, then we don't have to use conditional collider on child objects
			// Touching the shield always kills the enemy, and it dies silently if dieSilently is
			// set. The player then loses collideDamage, but only while the player still has hp.
			if (other.GetComponent<FocusShield>() != null) {
				Dead(dieSilently);

				if (GameState.playerStats.hp > 0) {
					focusShield.AdjustPlayerstatsHp(-collideDamage);
				}
			}

			if (other.GetComponent<Harvester>() != null) {
				if (GameState.playerStats.Skills.Contains("HarvesterDmg")) {
					if (!immuneToHarvester) {
						SFXHelper.PlaySFX(SFX.instance.harvesterHit, .1f);
						TakeHarvesterDamage();
					}
					else {
						ImmuneToThisDamage(true);
					}
				}
			}

			if (other.GetComponent<Orbiter>() != null) {
				if (!orbiterNerfed) {
					if (GameState.playerStats.Skills.Contains("OrbiterDmgReduction")) {
						orbiterNerfed = true;
						// A 10% cut truncated to int, with a floor of 1. Example: 5 becomes 4, and
						// 1 becomes 0, which then rises back to 1.
						collideDamage = (int)(collideDamage - collideDamage * .1f);

						if (collideDamage < 1) {
							collideDamage = 1;
						}
					}
				}

				if (!immuneToOrbiter) {
					TakeOrbiterDamage();
				}
				else {
					ImmuneToThisDamage(true);
				}
			}

			// With StrikeDouble, a second tap lands 0.1 s later through DoubleTap, which checks
			// immunity again.
			if (other.GetComponent<TapCollider>() != null) {
				if (!immuneToTap) {
					TakeTapDamage();
					if (GameState.playerStats.Skills.Contains("StrikeDouble")) {
						StartCoroutine(DoubleTap());
					}
				}
				else {
					ImmuneToThisDamage(false);
				}
			}

			if (other.GetComponent<FriendlyBullet>() != null) {
				if (!immuneToFriendBullet) {
					TakeFriendBulletDmg();
				}
				else {
					ImmuneToThisDamage(true);
				}
			}

			if (other.GetComponent<ExplosionCollider>() != null) {
				// An explosion that meets an inactive or already dead enemy takes the immune path
				// below, so it plays the immune smack and sound too.
				if (!immuneToBomb && gameObject.activeSelf && hp > 0) {
					TakeBombDamage(other);
					hitCausedByBomb = true;

					if (theHitEnemyEvent != null) {
						theHitEnemyEvent();
					}
				}
				else {
					ImmuneToThisDamage(false);
				}
			}
		}
	}

	/// <summary>
	/// orbiterTimer is a single field, so every Orbiter overlapping this enemy adds to it. Damage
	/// lands each time the total reaches orbiterDmgFrequency, and the timer then resets to zero.
	/// </summary>
	public virtual void OnTriggerStay2D(Collider2D other) {
		if (!cantBeTouchedByPlayer) {
			if (other.GetComponent<Orbiter>() != null) {
				orbiterTimer += Time.deltaTime;

				if (orbiterTimer >= GameState.playerStats.orbiterDmgFrequency) {
					if (!immuneToOrbiter) {
						TakeOrbiterDamage();
					}
					else {
						ImmuneToThisDamage(true);
					}
					orbiterTimer = 0f;
				}
			}
		}

		// Each frame the enemy overlaps one of these enemy types during the check, it moves to a
		// new random spot and restarts the one-second wait in Update.
		if (worriedAboutOverlap && checkingForSpawnOverlap) {
			if (other.GetComponent<Electric>() != null || other.GetComponent<Rotator>() != null || other.GetComponent<Muddler>() != null || other.GetComponent<Charger>() != null || other.GetComponent<Weenus>() != null) {
				positionCheckTimer = 0f;
				thisTransform.position = GetRandomAttackPosition(spawnBufferX, spawnBufferY);
			}
		}
	}

	public virtual void GetSetUp() {
		// used when setting enemies up with different types/behavior
	}

	/// <summary>
	/// The number is placed 20–99 units above the enemy and −30 to 29 units to the side. Integer
	/// Random.Range excludes its upper bound. The point is then converted to viewport coordinates.
	/// </summary>
	protected void DmgNumbers(int dmg, Color32 color) {
		PoolManager.Instance.SpawnDmgNum(Camera.main.WorldToViewportPoint(thisTransform.position + Vector3.up * UnityEngine.Random.Range(20, 100) + Vector3.right * (UnityEngine.Random.Range(0, 60) - 30)), dmg, color);
	}

	private IEnumerator DoubleTap() {
		yield return new WaitForSeconds(0.1f);

		if (!immuneToTap) {
			TakeTapDamage();
		}
	}

	/// <summary>
	/// Keeps rolling until the point is more than minSpawnDistanceFromFocus from the current
	/// position, from the focus, and from each corner offset point.
	/// </summary>
	public Vector2 GetRandomAttackPosition(float extraX, float extraY) {
		Vector2 pos = RollRandomPosition(extraX, extraY);
		while (Vector3.Distance(thisTransform.position, pos) <= minSpawnDistanceFromFocus ||
		       Vector3.Distance(Focus.focusPos, pos) <= minSpawnDistanceFromFocus ||
		       Vector3.Distance(Focus.focusPos, pos + new Vector2(boundsMinX, boundsMaxY)) <= minSpawnDistanceFromFocus ||
		       Vector3.Distance(Focus.focusPos, pos + new Vector2(boundsMaxX, boundsMaxY)) <= minSpawnDistanceFromFocus ||
		       Vector3.Distance(Focus.focusPos, pos + new Vector2(boundsMinX, boundsMinY)) <= minSpawnDistanceFromFocus ||
		       Vector3.Distance(Focus.focusPos, pos + new Vector2(boundsMaxX, boundsMinY)) <= minSpawnDistanceFromFocus) {

			pos = RollRandomPosition(extraX, extraY);
		}
		return pos;
	}

	private Vector2 RollRandomPosition(float extraX, float extraY) {
		float xMax = thisSprite.GetBounds().max.x + extraX;
		float yMax = thisSprite.GetBounds().max.y + extraY;

		// The margin comes from the sprite's current bounds max plus the extra buffer. For
		// example, a width of 1920 with xMax 150 gives x in [150, 1770].
		Vector2 pos = new Vector2(UnityEngine.Random.Range(xMax, Focus.screenWidth - xMax), UnityEngine.Random.Range(yMax, Focus.screenHeight - yMax));

		return pos;
	}

	/// <summary>
	/// hp always changes, but clamping, death and the damage flash happen only while the entity is
	/// active. Reaching zero disables flashing before Dead, so no flash starts on a dying enemy.
	/// </summary>
	protected void AdjustHealth(int amountToChange) {
		hp += amountToChange;

		if (isActive) {
			if (hp > maxHp) {
				hp = maxHp;
			}

			if (hp <= 0) {
				ableToFlash = false;
				Dead(dieSilently);
			}

			if (hp > 0 && amountToChange < 0 ) {
				if (ableToFlash) {
					StartFlashColors();
				}
			}
		}
	}

	/// <summary>
	/// An empty hook for subclasses; among the damage methods here, only TakeTapDamage calls it,
	/// passing the damage as a negative number.
	/// </summary>
	public virtual void NotifyDamageTaken(int damage) {
		
	}

	/// <summary>
	/// Pipeline: base strike power plus up to 20% random, times the weakened and combo multipliers,
	/// plus the bomb-vulnerable bonus, then scaled by adjustDamageByThisPercent and tap charge.
	/// After that come the floor of 1, the flat strikeBase, a crit and the confused doubling.
	/// </summary>
	public virtual void TakeTapDamage() {
		if (theHitEnemyEvent != null) {
			theHitEnemyEvent();
		}

		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.strikePower * .2f);
		ChooseTapSound(TouchManager.tapChargeMultiplier);

		float rawDamage = (GameState.playerStats.strikePower + varietyOfDamage) * Focus.weakenedMultiplier * ComboDamageText.damageMultiplier;

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) { // check if we're BOMBED AND the focus has the BombVulnerable skill
			rawDamage += (rawDamage * GameState.playerStats.bombDamageUp);
		}

		// Example: strikePower 10 with a roll of 1 and multipliers of 1 gives 11. Then 11 × 1 ×
		// 0.5 charge = 5.5, which truncates to 5, before strikeBase is added.
		int damageToTake = (int)(rawDamage * adjustDamageByThisPercent * TouchManager.tapChargeMultiplier);

		if (damageToTake < 1) {
			damageToTake = 1;
		}

		damageToTake += (int)GameState.playerStats.strikeBase;

		Color damageColor = Color.white;
		// ChanceToHappen(10) is a 10% roll. A crit adds half of the current damage, truncated, so
		// 8 becomes 12, and the number shows in yellow.
		if (GameState.playerStats.Skills.Contains("StrikeCrit")) {
			if (ChanceToHappen(10)) {
				damageToTake += (int)(damageToTake * .5f);
				damageColor = Color.yellow;
			}
		}

		if (GameState.playerStats.confused) {
			damageToTake *= 2;
		}

		AdjustHealth(-(damageToTake));

		NotifyDamageTaken(-(damageToTake));

		if (GameState.playerStats.Skills.Contains("StrikeCombo1") || GameState.playerStats.Skills.Contains("StrikeCombo2")) {
			if (OnTapEnemy != null) {
				OnTapEnemy(TouchManager.tapChargeMultiplier, hp);
			}
		}

		DmgNumbers(damageToTake, damageColor);
		shake.Shaker((5f + ComboDamageText.damageMultiplier) * (TouchManager.tapChargeMultiplier * 10f));
		GotHit(damageToTake);

		// The shared tap timer resets after every tap hit, including each DoubleTap follow-up.
		TouchManager.currentTaptimer = 0f;
	}

	/// <summary>
	/// Charge bands: below 0.25 plays tap1 at volume 0.2, 0.25–0.5 plays tap2 at 0.35, 0.5–0.75
	/// plays tap3 at 0.5, and 0.75 or more plays tap4 at 0.75.
	/// </summary>
	private void ChooseTapSound(float tapCharge) {
		AudioClip tapSound = null;
		float volume = .1f;
		if (tapCharge < .25f) {
			tapSound = SFX.instance.tap1;
			volume = .2f;
		}
		else if (tapCharge < .5f && tapCharge >= .25) {
			tapSound = SFX.instance.tap2;
			volume = .35f;
		}
		else if (tapCharge < .75f && tapCharge >= .5) {
			tapSound = SFX.instance.tap3;
			volume = .50f;
		}
		else if (tapCharge >= .75f) {
			tapSound = SFX.instance.tap4;
			volume = .75f;
		}
		SFXHelper.PlaySFX(tapSound, volume);
	}

	protected float CalcDistanceFromFocus(Vector2 centerPoint) {
		return Vector2.Distance(Focus.focusPos, centerPoint);
	}

	/// <summary>
	/// Uses the same curve as CalcMeleeSpeedFromDistance, but rising from 1 to 6. For example, at
	/// distance 292.5 the square-root factor is 0.5, which gives a multiplier of 3.5.
	/// </summary>
	protected float CalcMultiplierBasedOnDistance(float distance) {
		// The higher this is, the higher the multiplier will be

		float focusShieldDiameter = 180f;
		float minDistance = focusShieldDiameter/2;
		float maxDistance = 900f;
		float distanceRange = maxDistance - minDistance;

		// Minimum bonus for barrier deflection if at minDistance
		// Maximum bonus for barrier deflection if at maxDistance
		float minMultiplier = 1f;
		float maxMultiplier= 6f;

		float clampedDistance = Mathf.Clamp(distance - minDistance, 0, maxDistance) / distanceRange;
		float multiplier = Mathf.Lerp(minMultiplier, maxMultiplier, Mathf.Pow(clampedDistance, .5f));

		return multiplier;
	}

	/// <summary>
	/// Raises both the general hit event and the barrier hit event. Damage is barrier power plus up
	/// to 10% random, with the weakened, combo and bomb-vulnerable multipliers.
	/// </summary>
	public void TakeBarrierDamage() {
		if (theHitEnemyEvent != null) {
			theHitEnemyEvent();
		}

		if (barrierHitEnemyEvent != null) {
			barrierHitEnemyEvent();
		}

		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.barrierPower * .1f);
		float rawDamage = (GameState.playerStats.barrierPower + varietyOfDamage) * Focus.weakenedMultiplier * ComboDamageText.damageMultiplier;

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) { // check if we're BOMBED AND focus has the BombVulnerable skill
			rawDamage += (rawDamage * GameState.playerStats.bombDamageUp);
		}

		int damageToTake = (int)(rawDamage * adjustDamageByThisPercent);

		// BarrierCells raises beanValue before AdjustHealth, because a lethal hit calls Dead,
		// which reads beanValue when it drops beans. Example: 10 becomes 10 + ceil(3) = 13, and 1
		// becomes 2.
		if (hp <= damageToTake && GameState.playerStats.Skills.Contains("BarrierCells")) {
			beanValue += Mathf.CeilToInt((beanValue * .30f));
		}

		AdjustHealth(-(damageToTake));

		// This is checked after AdjustHealth, so only a hit that actually brought hp to zero adds
		// one eighth of barrier fuel.
		if (hp <= 0 && GameState.playerStats.Skills.Contains("BarrierRecharge")) { // if I kill, recharge barrier 1/8th
			TouchManager.barrierFuel += .125f;
		}

		DmgNumbers(damageToTake, Color.white);
		shake.Shaker(1 + ComboDamageText.damageMultiplier);
		SFXHelper.PlaySFX(SFX.instance.barrier, .2f);

		GotHit(damageToTake);
	}

	/// <summary>
	/// Integer Random.Range(1, 101) returns 1–100 inclusive, so a chance of 10 is true on 10 of the
	/// 100 results, which is 10%.
	/// </summary>
	private bool ChanceToHappen(int chanceToHappen) {
		bool output = false;

		int numberRolled = UnityEngine.Random.Range(1, 101);

		if (numberRolled <= chanceToHappen) {
			output = true;
		}

		return output;
	}

	/// <summary>
	/// Unlike TakeBarrierDamage, this raises no events. It can scale damage by the distance
	/// multiplier and can turn the hit into an exact kill.
	/// </summary>
	public void TakeBarrierDeflectionDamage(float distanceFromFocus) {
		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.barrierDeflectionPower * .2f);
		float rawDamage = (GameState.playerStats.barrierDeflectionPower + varietyOfDamage) * Focus.weakenedMultiplier * ComboDamageText.damageMultiplier;

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) { // check if we're BOMBED AND focus has the BombVulnerable skill
			rawDamage += (rawDamage * GameState.playerStats.bombDamageUp);
		}

		int damageToTake = (int)(rawDamage * adjustDamageByThisPercent);

		// This is big
		if (GameState.playerStats.Skills.Contains("BarrierDistance")) {
			float multiplier = CalcMultiplierBasedOnDistance(distanceFromFocus);
			damageToTake = (int)(damageToTake * multiplier);
		}

		// Insta Kill
		if (GameState.playerStats.Skills.Contains("BarrierInstaKill")) {
			if (ChanceToHappen(5)) { // 5% chance lol
				damageToTake = hp;
				SFXHelper.PlaySFX(SFX.instance.bust, .5f);
			}
		}

		if (hp <= damageToTake && GameState.playerStats.Skills.Contains("BarrierCells")) {
			beanValue += Mathf.CeilToInt((beanValue * .30f));
		}

		AdjustHealth(-(damageToTake));

		DmgNumbers(damageToTake, new Color32(8, 219, 173, 255));
		shake.Shaker(1 + ComboDamageText.damageMultiplier);
		SFXHelper.PlaySFX(SFX.instance.barrier, .2f);

		GotHit(damageToTake);

		// These rewards are checked after GotHit, and only when the enemy died and the player is
		// still alive. BarrierDrain heals 1 hp on a 50% roll, and BarrierExplode spawns a bomb
		// where the enemy was.
		if (GameState.playerStats.hp > 0 && hp <= 0) {
			if (GameState.playerStats.Skills.Contains("BarrierDrain")) {
				if (ChanceToHappen(50)) {
					focusShield.AdjustPlayerstatsHp(1);
				}
			}

			if (GameState.playerStats.Skills.Contains("BarrierExplode")) {
				PoolManager.Instance.SpawnBomb(thisTransform.position, 0);
				SFXHelper.PlaySFX(SFX.instance.bombSet, .3f);
			}
		}
	}

	/// <summary>
	/// Takes the charge-777 path when the collider's chargeMultiplier equals 777. That path gives
	/// half of power plus up to 60% random, boosted by powerupEffectiveness, and skips the slow.
	/// Example: power 20 with a roll of 4 gives 12, and effectiveness 0.5 raises it to 18.
	/// </summary>
	protected void TakeBombDamage(Collider2D other) {
		if (bombHitEnemyEvent != null) {
			bombHitEnemyEvent();
		}

		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.bombPower * .6f);
		int output = 0;

		if (other.GetComponent<ExplosionCollider>().chargeMultiplier == 777f) {
			float additionalEffectiveness = (GameState.playerStats.bombPower + varietyOfDamage) * .5f;
			additionalEffectiveness += additionalEffectiveness * GameState.playerStats.powerupEffectiveness;
			output = (int)(additionalEffectiveness);
		}
		else {
			float rawDamage = GameState.playerStats.bombPower + varietyOfDamage;

			if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) { // check if we're already BOMBED AND focus has BombVulnerable skill
				rawDamage += (rawDamage * GameState.playerStats.bombDamageUp);
			}

			output = (int)(rawDamage * ComboDamageText.damageMultiplier);

			// The slow applies only when the enemy is not already bombed or stunned, so repeated
			// bombs during one status do not stack the slow. Example: slowPercentage 0.25 turns
			// speed 4 into 3 and speed −4 into −3.
			if (GameState.playerStats.Skills.Contains("BombSlow") && !bombStatus && !stunned) {
				if (!immuneToSlow) {
					// The pre-slow speed is saved first so that EndBombStatus can restore it.
					preSlowSpeed = defaultSpeed;
					defaultSpeed -= defaultSpeed * GameState.playerStats.slowPercentage;
					if (speed < 0) {
						speed -= speed * GameState.playerStats.slowPercentage;
						if (speed >= 0) {
							speed = 0f;
						}
						if (defaultSpeed >= 0) {
							defaultSpeed = 0f;
						}
					}
					else {
						speed -= speed * GameState.playerStats.slowPercentage;
						if (speed <= 0) {
							speed = 0f;
						}
						if (defaultSpeed <= 0) {
							defaultSpeed = 0f;
						}
					}
				}

				// Without barrier status, the enemy becomes bombed. With barrier status and the
				// StunStatus skill, it is stunned instead, and stunning skips the bomb timer.
				if (!barrierStatus) {
					bombStatus = true;
				}
				else {
					if (GameState.playerStats.Skills.Contains("StunStatus")) {
						GetStunned();
					}
				}

				if (gameObject.activeSelf) {
					if (!stunned) {
						StartCoroutine(BombStatusTimer());
					}
				}
			}
		}

		AdjustHealth(-output);

		DmgNumbers(output, new Color32(233, 70, 0, 255));
		SFXHelper.PlaySFX(SFX.instance.sear, .2f);
		shake.Shaker(1 + ComboDamageText.damageMultiplier * 4);

		// BombDefense cuts contact damage by 25% on each bomb hit against a non-boss, with a floor
		// of 1. Example: 4 becomes 3, and 3 becomes 2.
		if (GameState.playerStats.Skills.Contains("BombDefense")) { // extra check to not take away from bosses, very low contact dmg anyway
			if (!boss) {
				collideDamage = (int)(collideDamage - collideDamage * .25f);

				if (collideDamage < 1) {
					collideDamage = 1;
				}
			}
		}

		GotHit(output);
	}

	/// <summary>
	/// Orbiter and harvester damage use no weakened or combo multiplier. A friendly bullet applies
	/// only the weakened multiplier. All three add the bomb-vulnerable bonus.
	/// </summary>
	protected void TakeOrbiterDamage() {
		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.orbiterDefenseDamage * .4f);
		int damageToTake =(int)(GameState.playerStats.orbiterDefenseDamage + varietyOfDamage);

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) {
			damageToTake += (int)(damageToTake * GameState.playerStats.bombDamageUp);
		}

		AdjustHealth(-damageToTake);

		DmgNumbers(damageToTake, Color.white);
		GotHit(damageToTake);
	}

	protected void TakeFriendBulletDmg() {
		SFXHelper.PlaySFX(SFX.instance.friendBulletHit, .1f);

		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.orbBulletPwr * .25f);
		int damageToTake = (int)((GameState.playerStats.orbBulletPwr + varietyOfDamage) * Focus.weakenedMultiplier);

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) {
			damageToTake += (int)(damageToTake * GameState.playerStats.bombDamageUp);
		}

		AdjustHealth(-damageToTake);

		DmgNumbers(damageToTake, Color.white);
		GotHit(damageToTake);
	}

	protected void TakeHarvesterDamage() {
		float varietyOfDamage = UnityEngine.Random.Range(0, GameState.playerStats.harvesterDmg * .6f);
		int damageToTake = (int)(GameState.playerStats.harvesterDmg + varietyOfDamage);

		if (bombStatus && GameState.playerStats.Skills.Contains("BombVulnerable")) {
			damageToTake += (int)(damageToTake * GameState.playerStats.bombDamageUp);
		}

		AdjustHealth(-damageToTake);

		DmgNumbers(damageToTake, Color.white);
		GotHit(damageToTake);
	}

	/// <summary>
	/// After slowTime seconds, the bomb status ends and the slow, colour and particle are restored.
	/// </summary>
	private IEnumerator BombStatusTimer() {
		if (bombFxParti != null) {
			bombFxParti.Play();
		}

		brightFlashColor = statusColor;
		thisSprite.color = statusColor;

		yield return new WaitForSeconds(GameState.playerStats.slowTime);

		EndBombStatus();
	}

	/// <summary>
	/// Example for the line below: speed −3 with defaultSpeed 4 restored gives −4.
	/// </summary>
	private void EndBombStatus() {
		bombStatus = false;

		if (!immuneToSlow) {
			defaultSpeed = preSlowSpeed;
			// The speed keeps its direction, as an Absorber turned by a wall may be moving either way.
			speed = Mathf.Sign(speed) * Mathf.Abs(defaultSpeed);
		}

		if (bombFxParti != null) {
			bombFxParti.Stop();
		}

		brightFlashColor = originalBrightColor;
		thisSprite.color = defaultColor;
	}

	/// <summary>
	/// Uses slowTime for its duration, not barrierStatusTime.
	/// </summary>
	private IEnumerator BarrierStatusTimer() {
		if (barrierFxParti != null) {
			barrierFxParti.Play();
		}

		brightFlashColor = statusColor;
		thisSprite.color = statusColor;

		yield return new WaitForSeconds(GameState.playerStats.slowTime);

		EndBarrierStatus();
	}

	private void EndBarrierStatus() {
		barrierStatus = false;

        if (barrierFxParti != null) {
			barrierFxParti.Stop();
		}

		brightFlashColor = originalBrightColor;
		thisSprite.color = defaultColor;
    }

	private void EndStunStatus() {
		barrierStatus = false;

		if (barrierFxParti != null) {
			barrierFxParti.Stop();
		}

		brightFlashColor = originalBrightColor;
		thisSprite.color = defaultColor;
	}

	/// <summary>
	/// Ends both statuses first, which restores speed and colour. The stun then zeroes speed for
	/// non-boss enemies, and a boss keeps moving.
	/// </summary>
	private void GetStunned() {
		StopCoroutine("BombStatusTimer");
		StopCoroutine("BarrierStatusTimer");

		if (barrierFxParti != null) {
			barrierFxParti.Stop();
		}
		if (bombFxParti != null) {
			bombFxParti.Stop();
		}
		if (stunFxParti != null) {
			stunFxParti.Play();
		}

		EndBombStatus();
		EndBarrierStatus();

		bombStatus = false;
		barrierStatus = false;
			
		stunned = true;

		if (!boss) { // bosses are the only one that can get stunned, so this only applies to them
			speed = 0;
		}

		if (gameObject.activeSelf) {
			StartCoroutine(StunnedStatusTimer());
		}
	}

	/// <summary>
	/// After stunTime seconds, speed returns to defaultSpeed unless the enemy is immune to slow.
	/// </summary>
	private IEnumerator StunnedStatusTimer() {
		yield return new WaitForSeconds(stunTime);

		if (stunFxParti != null) {
			stunFxParti.Stop();
		}

		if (!immuneToSlow) {
			speed = defaultSpeed;
		}

		stunned = false;
	}

	/// <summary>
	/// Runs on focus death and deactivates the enemy without Dead, so no beans, kill count or death
	/// events follow.
	/// </summary>
	private void ShutDown () {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Once the focus is dead, none of the overlap handling below runs.
	/// </summary>
	public override void Update() {

		base.Update();

		if (Focus.focusDead) {
			return;
		}

		// For the first positionCheckTimerMax seconds the sprite stays clear. When the wait ends
		// with checkingForSpawnOverlap still true, the enemy grows, runs GetSetUp once and becomes
		// visible again.
		if (worriedAboutOverlap) {
			if (!firstLoad || startsActive) {
				if (positionCheckTimer < positionCheckTimerMax) {
					positionCheckTimer += Time.deltaTime;

					if (thisSprite.color != Color.clear) {
						thisSprite.color = Color.clear;
					}
				}

				if ((positionCheckTimer >= positionCheckTimerMax) && checkingForSpawnOverlap) {
					checkingForSpawnOverlap = false;
					PrepForGrow();
					GetSetUp();
					thisSprite.color = defaultColor;
				}

			}
		}
	}

	public override void FixedUpdate() {
		base.FixedUpdate();

		if (Focus.focusDead) {
			return;
		}
	}
}
