/*
 * Runs the second splitter phase with a second half, Splitter2pt2, that shares this object's hp.
 * Phase 1 hides both halves and waits for SpawnManager.enemiesLeft to reach zero. It then grows
 * back and locks the player to one skill while spawning matching enemies. When enemy-death events
 * bring the count to zero, skills unlock and phase 2 splits into two small halves that alternate
 * shots for three rounds before phase 1 runs again. Each hit flips tap immunity on both halves,
 * with particles and alpha marking the state.
 */
using UnityEngine;
using System.Collections;

public class Splitter2 : Splitter {
	public SkillLockManager skillLock;
	private bool phase1;
	private SpawnManager spawnManager;
	private int skillToLock;
	private int previousSkillLock;
	public CircleCollider2D combinedCollider;
	private CircleCollider2D thisCircleCol;
	public Splitter2pt2 splitter2pt2;
	private Vector2 defaultScale;
	private int timesToAttack;
	private int maxTimesToAttack = 2;
	public ParticleSystem parti;
	private Color trueDefaultColor;
	public float bulletSpeed = 200;
	public Transform bulletSpawnPoint;
	private int phase = 1;

	public override void Awake() {
		base.Awake();
		spawnManager = GameObject.FindGameObjectWithTag ("WavesManager").GetComponent<SpawnManager> ();
		thisCircleCol = GetComponent<CircleCollider2D>();
		defaultScale = new Vector2(thisSprite.scale.x,
		                               thisSprite.scale.y);
		// Activated here so the partner's own setup has run before this half starts driving it.
		splitter2pt2.gameObject.SetActive(true);
		// Captured before any SetDark call overwrites defaultColor, so SetLight can restore the
		// original.
		trueDefaultColor = defaultColor;
	}

	public override void OnEnable() {
		base.OnEnable();
		// Paired with the removals in OnDisable, so each enable adds one handler per event.
		Enemy.theDeadEnemyEvent += CheckForNoEnemies;
		OscillationBullet.onDeadOscil += CheckForNoEnemies;
		StartCoroutine (RunWaitCoroutine ());
	}

	IEnumerator RunWaitCoroutine() {
		// This runs alongside the base DelayAppearance, which waits the same delayTime.
		yield return new WaitForSeconds (delayTime);
		StartCoroutine (RunPhase1 ());
	}


	public override void OnDisable() {
		base.OnDisable();
		Enemy.theDeadEnemyEvent -= CheckForNoEnemies;
		OscillationBullet.onDeadOscil -= CheckForNoEnemies;
	}

	IEnumerator RunPhase1() {

		float waitTime = 4;
		StartTimerBar(waitTime);
		splitter2pt2.StartTimerBar(waitTime);
		yield return new WaitForSeconds (waitTime);
		Disappear ();
		if (splitter2pt2.gameObject.activeInHierarchy) {
			splitter2pt2.ActivateDisappear ();

		}
		// Polled every frame, so enemies left over from phase 2, such as the swarm3 spawns, must
		// all die before the next skill lock.
		while (SpawnManager.enemiesLeft > 0) {
			yield return null;
		}
		yield return new WaitForSeconds (2);
		GetBig ();
		StartCoroutine (LockSkill ());
	}

	void RunPhase2() {
			phase = 2;
			Split ();
	}

	IEnumerator LockSkill() {
		// phase stays 2 through RunPhase1's waits and only returns to 1 here, so enemy deaths
		// during that time cannot trigger the split.
		phase = 1;
		// Both fields start at 0, so the first lock is tap-only or barrier-only; every later call
		// differs from the previous lock.
		while (skillToLock == previousSkillLock) {
			skillToLock = Random.Range (0, 3);
		}
		previousSkillLock = skillToLock;
		switch (skillToLock) {
			case (0):
				skillLock.BombOnly();
				yield return new WaitForSeconds(2);
				StartCoroutine (SpawnEnemy (10, SpawnManager.EnemyName.hex3));
				break;
			case (1):
				skillLock.TapOnly();
				yield return new WaitForSeconds(2);
				StartCoroutine (SpawnEnemy (3, SpawnManager.EnemyName.swarm2));
				break;
			case (2):
				skillLock.BarrierOnly();
				yield return new WaitForSeconds(2);
				StartCoroutine (SpawnEnemy (2, SpawnManager.EnemyName.rapid3));
				StartCoroutine (SpawnEnemy (1, SpawnManager.EnemyName.jet3));
				break;
		}
	}

	void CheckForNoEnemies() {
		// RunPhase2 sets phase to 2, so later deaths in the same round don't split again; a count
		// that dropped below zero is reset to 0.
		if (!firstLoad && phase == 1 && SpawnManager.enemiesLeft <= 0) {
			skillLock.UnlockSkills();
			SpawnManager.enemiesLeft = 0;
			RunPhase2();
		}
	}

	IEnumerator SpawnEnemy(int number, SpawnManager.EnemyName enemy) {
		for (int i = 0; i < number; i++){
			spawnManager.Spawn(enemy, 1);
			// The interval runs from about 0.65 s at full hp down to about 0.23 s near zero.
			yield return new WaitForSeconds(ScaleBasedOnHp(0.75f, 0.2f));
		}
	}

	void GetSmall() {
		thisSprite.scale = defaultScale * 0.5f;
		
	}

	void GetBig() {
		thisSprite.scale = defaultScale;

	}


	void Split() {
		// With maxTimesToAttack 2, FireBullet runs three rounds: the counter goes 2→1 and 1→0 and
		// the round repeats, then 0→−1 returns to phase 1.
		timesToAttack = maxTimesToAttack;
		GetSmall();
		combinedCollider.enabled = false;
		if (!splitter2pt2.gameObject.activeSelf) {
			splitter2pt2.gameObject.SetActive(true);
		}
		thisCircleCol.enabled = true;
		StartCoroutine(Reappear(1.0f, Vector2.zero));
		splitter2pt2.FindNewPosition();
		StartCoroutine (FireBullet ());
		
	}

	IEnumerator FireBullet() {
		float timeBetweenShots = 0.25f;
		float waitTime = 2;
		float waitBeforeShooting = 1.25f;
		int bulletsToFire = 2;
		int bulletDamage = 3;
		// Timer covers the wait before shooting, all shot intervals and the trailing wait: 2 +
		// 0.25*4 + 1.25 = 4.25 seconds.
		float timerBarTime = waitTime + timeBetweenShots * bulletsToFire * 2 + waitBeforeShooting;
		StartTimerBar(timerBarTime);
		splitter2pt2.StartTimerBar (timerBarTime);
		// The lerp gives about 1.18 at full hp and about 1.95 near zero, and the int cast
		// truncates both to 1.
		int swarms2Spawn = (int)ScaleBasedOnHp (1, 2);

		StartCoroutine (SpawnEnemy (swarms2Spawn, SpawnManager.EnemyName.swarm3));


		yield return new WaitForSeconds(waitBeforeShooting);
		bool fireOther = true;
		// fireOther starts true, so the other half fires first and the two alternate, two shots
		// each.
		for (int i=0; i < bulletsToFire * 2; i++) {
			if (fireOther) {
				splitter2pt2.FireBullet(bulletDamage);
			}
			else {
				PoolManager.Instance.SpawnBullet(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed);
			}
			SFXHelper.PlaySFX(SFX.instance.rapidShoot, 0.3f);
			fireOther = !fireOther;
			yield return new WaitForSeconds(timeBetweenShots);
		}
		yield return new WaitForSeconds (waitTime);
		timesToAttack--;
		if (timesToAttack >= 0) {
			splitter2pt2.ActivateDisappear();
			Disappear();
			StartCoroutine(Reappear(1.0f, Vector2.zero));
			splitter2pt2.FindNewPosition();
			StartCoroutine (FireBullet ());
		} else {
			StartCoroutine (RunPhase1());
			// The colliders swap back: the combined collider takes hits while the halves are
			// joined, and this half's own collider only while split.
			combinedCollider.enabled = true;
			thisCircleCol.enabled = false;
		}

	}

	/// <summary>
	/// Toggles both halves on every hit this half reports; the partner's ActivateToggleTapImmunity
	/// calls ToggleTapImmunity directly, so the toggle doesn't come back here.
	/// </summary>
	public override void NotifyDamageTaken(int damage) {
		ToggleTapImmunity();
		splitter2pt2.ActivateToggleTapImmunity();
	}

	public void ActivateToggleTapImmunity() {
		ToggleTapImmunity();
	}

	void SetDark() {
		// Also written to defaultColor, so wherever defaultColor is reapplied the half stays
		// dimmed.
		defaultColor = new Color (thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, 0.5f);
		thisSprite.color = new Color (thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, 0.5f);
	}

	void SetLight() {
		defaultColor = trueDefaultColor;
		thisSprite.color = defaultColor;
	}

	public override void ToggleTapImmunity() {
		base.ToggleTapImmunity();
		if (immuneToTap) {
			parti.Stop();
			splitter2pt2.parti.Play();
			SetDark();
		} else {
			parti.Play();
			splitter2pt2.parti.Stop();
			SetLight();
		}
	}

	public void CombinedColliderHit(Collider2D other) {
		// Routes hits on the combined collider through this half's trigger handling.
		OnTriggerEnter2D(other);
	}

	public override void Dead(bool silent) {
		// The partner is deactivated before base.Dead, so it doesn't stay in play once the shared
		// hp runs out.
		splitter2pt2.gameObject.SetActive(false);
		base.Dead(silent);
	}

}
