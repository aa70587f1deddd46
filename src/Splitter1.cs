/*
 * Runs the first splitter phase as a loop: a four-second timer bar, a disappear, then one of three
 * patterns, never the same one twice in a row. Bullet bursts and the spiral restart the pause and
 * reappear on their own when they finish. The wall charge waits for CheckForWalls to find both
 * walls down. Shot intervals and charge speed tighten as hp falls through ScaleBasedOnHp.
 */
using UnityEngine;
using System.Collections;

public class Splitter1 : Splitter {
	BawsBulletManager bulletManager;
	int previousRound = -1;
	int funcToChoose = -1;
	public EvilWall wall1;
	public EvilWall wall2;

	public override void Awake() {
		base.Awake ();
		bulletManager = GameObject.FindGameObjectWithTag ("BawsBulletManager").GetComponent<BawsBulletManager>();

	}

	public override void OnEnable() {
		base.OnEnable ();
		StartCoroutine (PauseBetweenPatterns());
	}

	IEnumerator PauseBetweenPatterns() {
		float pauseTime = 4f;
		StartTimerBar (pauseTime);
		yield return new WaitForSeconds(pauseTime);
		Disappear ();
		yield return new WaitForSeconds (0.5f);
		SelectMode1Pattern();
	}

	private void SelectMode1Pattern() {
		// Both fields start at -1, and previousRound is set to the pick just after, so this loop
		// always rerolls until the pattern differs from the last one.
		while (funcToChoose == previousRound) {
			funcToChoose = Random.Range (0, 3);
		}
		previousRound = funcToChoose;
		switch (funcToChoose) {
			case (0):
				StartCoroutine (BulletTimer());
				break;
			case (1):
				StartCoroutine (SpiralBullets());
				break;
			case (2):
				StartCharge();
				break;
		}
	}

	IEnumerator BulletTimer() {
		int timesToFireBullets = 8;
		for (int i = 0; i < timesToFireBullets; i++) {
			bulletManager.SpawnBawsBullet();
			SFXHelper.PlaySFX(SFX.instance.jetShoot, 0.75f);
			// The interval shrinks from about 1.36 s at full hp toward about 0.79 s near zero.
			yield return new WaitForSeconds(ScaleBasedOnHp(1.5f, 0.75f));
		}
		StartCoroutine (PauseBetweenPatterns());
		StartCoroutine(Reappear(1.0f, Vector2.zero));
	}

	IEnumerator SpiralBullets() {
		// Bullets are spaced by a roughly equal chord along an Archimedean spiral around the focus
		// position captured once below: awayStep = 100000 / (1000 * 2π) ≈ 15.92, so the first
		// theta ≈ 40.8 rad puts the first bullet 650 units out.
		float radius = 100000;
		float coils =1000;
		float rotation = 0;
		float chord = 650;
		float spawnSpeed = 0.2f;
		int numberOfBulletsToShoot = 30;
		SFXHelper.PlaySFX(SFX.instance.charge, 0.75f);
		yield return new WaitForSeconds(1f);
		SFXHelper.PlaySFX(SFX.instance.electricBarrierUp, 0.75f);
		float thetaMax = coils * 2 * Mathf.PI;

		float awayStep = radius/thetaMax;
		float theta = chord / awayStep;
		Vector2 center = Focus.focusPos;
		for (int i = 0; i < numberOfBulletsToShoot; i++) {
			float away = awayStep * theta;
			float around = theta + rotation;
			float x = center.x + Mathf.Cos(around) * away;
			float y = center.y + Mathf.Sin(around) * away;
			PoolManager.Instance.SpawnSpiralBullet(new Vector2(x,y));
			SFXHelper.PlaySFX(SFX.instance.rotatorShot, 0.25f);
			yield return new WaitForSeconds(spawnSpeed);
			// This is the positive root of (awayStep/2)·d² + away·d − chord = 0, the angle step
			// that keeps spacing near chord; for away 650 it gives about 0.99 rad, which grows the
			// radius by about 15.7.
			float delta = (-2*away + Mathf.Sqrt(4*away*away + 8*awayStep*chord))/(2*awayStep);
			theta += delta;

			// Only after the last bullet: a 3-second hold, then the pattern cycle restarts.
			if (i == numberOfBulletsToShoot - 1) {
				yield return new WaitForSeconds (3);
				StartCoroutine (PauseBetweenPatterns ());
				StartCoroutine (Reappear (1.0f, Vector2.zero));
			}
		}
	}

	void StartCharge(){
		SFXHelper.PlaySFX(SFX.instance.wallsSpawn, 0.5f);
		// The field is static, so this sets the speed for every EvilWall: about 4910 at full hp,
		// rising toward about 8760 near zero.
		EvilWall.chargeSpeed = ScaleBasedOnHp (4000, 9000);
		if (!wall1.gameObject.activeSelf) {
			wall1.gameObject.SetActive(true);
		}
		if (!wall2.gameObject.activeSelf) {
			wall2.gameObject.SetActive(true);
		}
		}

		public void CheckForWalls() {
		// The charge pattern schedules no follow-up itself; the cycle only resumes once both walls
		// have hp at or below zero when this is called.
		if (wall1.hp <= 0 && wall2.hp <= 0) {
			StartCoroutine (PauseBetweenPatterns ());
			StartCoroutine (Reappear (1.0f, Vector2.zero));
		}

		}
}
