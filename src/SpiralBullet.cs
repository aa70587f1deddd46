/*
 * Steers a bullet that turns to face the focus point every physics step, orbits it in a randomly
 * chosen direction and advances toward it at a randomly jittered speed.
 */
using UnityEngine;

public class SpiralBullet : Bullet {
	int directionRandomizer;
	public float rotationSpeed = 1f;
	float speedJitter;

	public override void OnEnable() {
		base.OnEnable();
		if (!firstLoad || startsActive) {
			// Int Random.Range excludes its maximum, so this yields 1 or 2, an even chance of
			// orbiting either way; until this block runs, the direction and jitter both stay 0.
			int rand = UnityEngine.Random.Range (1, 3);
			if (rand == 1) {
				directionRandomizer = 1;
			} else {
				directionRandomizer = -1;
			}
			speedJitter = UnityEngine.Random.Range (0.75f, 1.25f);
		}
	}

	public override void FixedUpdate() {
		base.FixedUpdate();
		float turnAngle = Mathf.Atan2(Focus.focusPos.y-thisTransform.position.y,
		                              Focus.focusPos.x-thisTransform.position.x) * Mathf.Rad2Deg - 90;
		thisTransform.localEulerAngles = new Vector3(0, 0, turnAngle);
		// RotateAround takes degrees, so with rotationSpeed 1 the orbit turns about 1.57 degrees
		// per second.
		thisTransform.RotateAround(Focus.focusPos, Vector3.forward, 
		                           Mathf.PI/2 * rotationSpeed * directionRandomizer * Time.deltaTime);
		thisTransform.Translate(Vector3.up * (this.speed * speedJitter)* Time.deltaTime);

	}

	public override void Dead(bool silent) {
		PoolManager.Instance.DespawnWeenusBullet();
		cantBeTouchedByPlayer = false;
		base.Dead(silent);
	}
}
