/*
 * Runs the final splitter phase as a shield cycle. A circle attack starts with both shields fresh
 * while the boss teleports and fires on timers. A shield's StunSplitter call halves rotation and
 * starts a reset timer. Breaking a shield stops fire, exposes the body collider and starts a
 * replace timer that ramps rotation back up. Either timer ends with a disappear, a 1.8-second
 * pause and a fresh circle attack; each repeating coroutine is kept in a handle and stopped before
 * a restart so only one copy runs.
 */
using UnityEngine;
using System.Collections;

public class Splitter3 : Splitter {
	private SongSwitcher songSwitcher;
	public CircleAttack circleAttack;
	private bool sinewave;
	public GameObject circleExplosion;
	public GameObject shield;
	public Splitter3Shield shield2;
	private SpawnManager spawnManager;
	private CircleCollider2D circleCol;
	private Rotate rotate;
	private float defaultRotateSpeed;


	private Coroutine fireBulletsCo;
	private Coroutine teleportCo;
	private Coroutine replaceShield2Co;
	private Coroutine resetShield1Co;
	private Coroutine circleExploCo;
	private Coroutine circleResetCo;
	private Coroutine reappearCo;
	private Coroutine rotationCo;



	Vector2 extraOffset = new Vector2(100,100);
	private bool firstTeleport = true;

	public override void Awake() {
		base.Awake();
		circleCol = GetComponent<CircleCollider2D>();
		spawnManager = GameObject.FindGameObjectWithTag ("WavesManager").GetComponent<SpawnManager> ();
		songSwitcher = GameObject.FindGameObjectWithTag ("MusicThing").GetComponent<SongSwitcher>();
		rotate = GetComponent<Rotate>();
		defaultRotateSpeed = rotate.speed;
	}

	public override void OnEnable() {
		base.OnEnable ();
		songSwitcher.ChangeSong (SongSwitcher.CreateMusicClip (SFX.instance.lastBoss), false, false, 0.5f, 4f, 4f);
		StartCoroutine(RunWaitCoroutine());
	}

	IEnumerator RunWaitCoroutine() {
		shield.SetActive(true);
		shield2.gameObject.SetActive(true);
		yield return new WaitForSeconds(delayTime + 2);
		InitiateCircleAttack();
	}

	private void InitiateCircleAttack() {
		if (rotationCo != null) {
			StopCoroutine(rotationCo);
		}
		rotate.speed = defaultRotateSpeed;
	
		if (replaceShield2Co != null) {
			StopCoroutine(replaceShield2Co);
		}
		// The body collider stays off while shields are up, and only BreakShield enables it.
		circleCol.enabled = false;
		// Toggling each shield off and on reruns its OnEnable, restoring full hp and disabling the
		// second shield's collider again.
		shield.SetActive(false);
		shield.SetActive(true);
		shield2.gameObject.SetActive(false);
		shield2.gameObject.SetActive(true);
		// Makes the first Teleport pass reappear at once instead of waiting.
		firstTeleport = true;
		if (fireBulletsCo != null) {
			StopCoroutine(fireBulletsCo);
		}
		fireBulletsCo = StartCoroutine(FireBullets());
		if (teleportCo != null) {
			StopCoroutine(teleportCo);
		}
		teleportCo = StartCoroutine(Teleport());
		SFXHelper.PlaySFX(SFX.instance.circleAttack, 0.75f);
		circleAttack.gameObject.SetActive(true);
	}

	public void InteruptCircleAttack() {
		if (rotationCo != null) {
			StopCoroutine(rotationCo);
		}
		rotate.speed = defaultRotateSpeed * 0.5f;
		// Expects teleportCo to have been started by InitiateCircleAttack.
		StopCoroutine(teleportCo);
		circleAttack.gameObject.SetActive(false);
		if (resetShield1Co != null) {
			StopCoroutine(resetShield1Co);
		}
		// 8 − 1.25·(1 − sigmoid): about 7.77 s at full hp, about 6.81 s near zero.
		resetShield1Co = StartCoroutine(TimerToResetShield1(8f - ScaleBasedOnHp(0, 1.25f)));
		SFXHelper.PlaySFX(SFX.instance.splitterStunned, 0.5f);
	}


	public void BreakShield() {
		rotate.speed = 0;
		// Expects the reset and fire coroutines started earlier in this cycle.
		StopCoroutine(resetShield1Co);
		StopCoroutine(fireBulletsCo);
		circleCol.enabled = true;
		SFXHelper.PlaySFX(SFX.instance.splitterShieldBreaks, 0.5f);

		if (replaceShield2Co != null) {
			StopCoroutine(replaceShield2Co);
		}
		// About 7.36 s at full hp, shrinking to about 4.67 s near zero.
		replaceShield2Co = StartCoroutine(TimerToReplaceShield2(8f - ScaleBasedOnHp(0, 3.5f)));
	}

	IEnumerator Teleport() {
		while (gameObject.activeSelf) {
			Disappear();
			if (!firstTeleport) {
				// 2.25 − 0.25·(1 − sigmoid): about 2.20 s at full hp, about 2.01 s near zero.
				yield return new WaitForSeconds(2.25f - ScaleBasedOnHp(0, 0.25f));
			} else {
				firstTeleport = false;
			}
			// Only the latest reappearance is kept running.
			if (reappearCo != null) {
				StopCoroutine(reappearCo);
			}
			reappearCo = StartCoroutine(Reappear(0.5f, extraOffset));
		}
	}

	IEnumerator FireBullets() {
		while (gameObject.activeSelf) {
			// sinewave starts false, so the first pass fires only the single bullet and the six
			// sine bullets come every second pass.
			if (sinewave) {
				spawnManager.Spawn(SpawnManager.EnemyName.sinewaveBullet, 6);
			} 
			sinewave = !sinewave;
			spawnManager.Spawn(SpawnManager.EnemyName.singleRapidbullet, 1);
			// About 3.56 s between passes at full hp, about 1.71 s near zero.
			yield return new WaitForSeconds(4f - ScaleBasedOnHp(0, 2.4f));
		}
	}

	public void CircleAgainIfHits() {
		StartCoroutine(CircleExplosion());
		if (circleResetCo != null) {
			StopCoroutine(circleResetCo);
		}
		// Restarting the timer means repeated hits push the circle's return to 1 second after the
		// last hit.
		circleResetCo = StartCoroutine(CircleAgainTimer());
	}

	IEnumerator CircleAgainTimer() {
		yield return new WaitForSeconds(1f);
		circleAttack.gameObject.SetActive(true);
	}

	IEnumerator CircleExplosion() {
		for (int i = 0; i < 2; i++) {
			circleExplosion.SetActive(true);
			yield return new WaitForSeconds(0.05f);
			circleExplosion.SetActive(false);
			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator TimerToResetShield1(float time) {
		StartTimerBar(time);
		yield return new WaitForSeconds(time);
		StopCoroutine(fireBulletsCo);
		Disappear();
		yield return new WaitForSeconds(1.8f);
		InitiateCircleAttack();

	}

	IEnumerator TimerToReplaceShield2(float time) {
		if (rotationCo != null) {
			StopCoroutine(rotationCo);
		}
		rotationCo = StartCoroutine(SpeedUpRotation(time));
		StartTimerBar(time);
		yield return new WaitForSeconds(time);
		StopCoroutine(fireBulletsCo);
		Disappear();
		if (rotationCo != null) {
			StopCoroutine(rotationCo);
		}
		yield return new WaitForSeconds(1.8f);
		InitiateCircleAttack();
		
	}

	IEnumerator SpeedUpRotation(float time) {
		float rotateTime = 0;
		// The ramp adds 0.75·dt/time per frame after a quarter of time, so when
		// TimerToReplaceShield2 stops it at time the speed is about 56% of default;
		// InitiateCircleAttack then restores full speed.
		yield return new WaitForSeconds(time * 0.25f);
		while (rotate.speed < defaultRotateSpeed) {
			rotateTime += (Time.deltaTime/time) * 0.75f;

			rotate.speed = Mathf.Lerp(0, defaultRotateSpeed, rotateTime);
			yield return null;
		}
		
	}


}
