/*
 * Turret enemy. It collects its launcher children by name and, at setup, faces the focus,
 * sometimes with a 45-degree offset. After it stops growing, it starts a 45-degree turn every 2 s
 * and fires one bullet from each launcher at the end of each turn. Every loop stops once hp
 * reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Rotator : Enemy {

	private Vector3 curEuler;
	private Transform[] launcherTransforms;
	private int launcherNumber;
	public float bulletSpeed = 140;
	public int bulletDamage = 2;

	public override void Awake ()
	{
		base.Awake ();
		// There are two passes because the array size must be known before filling it, and
		// launcherNumber ends equal to the number of launchers.
		foreach (Transform child in gameObject.transform) {
			if (child.gameObject.name == "RotatorBulletLauncher") {
				launcherNumber += 1;
			}
		}

		launcherTransforms = new Transform[launcherNumber];
		launcherNumber = 0;
		foreach (Transform child in gameObject.transform) {
			if (child.gameObject.name == "RotatorBulletLauncher") {
				launcherTransforms [launcherNumber] = child;
				launcherNumber += 1;
			}
		}
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		thisSprite.color = Color.clear;
	}

	public override void Start ()
	{
		base.Start ();
		thisSprite.color = Color.clear;
	}


	public override void GetSetUp ()
	{
		base.GetSetUp ();
		SetupRotation ();
		StartCoroutine (RotateTimer ());
	}

	private void SetupRotation ()
	{
		//establish gamble for aiming at focus or not
		int doesAimAtFocus = Random.Range (0, 2);
		float toFocusAngle = 0;
		if (doesAimAtFocus == 1) {
			toFocusAngle = 45;
		}
		float AngleRad = Mathf.Atan2 (Focus.focusPos.y - transform.position.y, Focus.focusPos.x - transform.position.x);
		float AngleDeg = (180 / Mathf.PI) * AngleRad;
		transform.localEulerAngles = new Vector3 (0, 0, AngleDeg + toFocusAngle);
		curEuler = transform.eulerAngles;
	}

	private IEnumerator RotateTimer ()
	{
		while (growing) {
			if (hp <= 0) {
				break;
			}
			yield return null;
		}

		while (gameObject.activeSelf) {
			if (hp <= 0) {
				break;
			}
			// A new turn starts every 2 s whatever the speed. For example, at speed 45 each turn
			// takes 1 s and then 1 s of rest follows.
			StartCoroutine (RotateAngle (45));
			yield return new WaitForSeconds (2);
		}
	}

	private IEnumerator RotateAngle (float angle)
	{
		// The target builds on curEuler and may go past 360. MoveTowards lands exactly on
		// newAngle, which ends the loop.
		float newAngle = curEuler.z + angle;
		while (curEuler.z < newAngle) {
			if (hp <= 0) {
				break;
			}
			curEuler.z = Mathf.MoveTowards (curEuler.z, newAngle, speed * Time.deltaTime);
			transform.eulerAngles = curEuler;
			yield return null;
		}
		SFXHelper.PlaySFX (SFX.instance.rotatorShot, 0.25f);
		foreach (Transform launcher in launcherTransforms) {
			if (hp <= 0) {
				break;
			}
			Quaternion launcherRotation = Quaternion.Euler (0, launcher.rotation.eulerAngles.y, launcher.rotation.eulerAngles.z);
			PoolManager.Instance.SpawnBullet (launcher.position, this, bulletDamage, bulletSpeed, launcherRotation, true);
		}
	}

	public override void Dead (bool silent)
	{
		// Coroutines are stopped first so no further turns or shots happen after death.
		StopAllCoroutines ();
		base.Dead (silent);
		if (!startsActive) {
			PoolManager.Instance.DespawnRotator ();
		}
	}
}
