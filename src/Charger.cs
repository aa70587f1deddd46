/*
 * Turret that faces the focus on enable, then after GetSetUp waits four seconds, charges for two
 * and turns on its laser. Each hit while active starts another attack countdown, and a hit that
 * uses up hitsTilReset while not growing first shuts the laser and cancels pending attacks.
 */
using System.Collections;
using UnityEngine;

public class Charger : Enemy
{
	public ChargerLaser laser;

	public ParticleSystem chargicle;

	private int hitsTilReset;

	private int maxHitsTilReset = 1;

	private float timeBetweenAttacks = 4f;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (!firstLoad || startsActive)
		{
			hitsTilReset = maxHitsTilReset;
			// No -90 offset here, so the local x axis points at the focus.
			float angleToFocus = Mathf.Atan2(Focus.focusPos.y - transform.position.y, Focus.focusPos.x - transform.position.x) * 57.29578f;
			transform.rotation = Quaternion.Euler(0f, 0f, angleToFocus);
		}
	}

	public override void GetSetUp()
	{
		base.GetSetUp();
		StartCoroutine(InitiateAttack(timeBetweenAttacks));
	}

	public override void GotHit(int dmg)
	{
		base.GotHit(dmg);
		hitsTilReset--;
		if (!growing && hitsTilReset <= 0)
		{
			StopLaser();
			hitsTilReset = maxHitsTilReset;
		}
		if (gameObject.activeSelf)
		{
			StartCoroutine(InitiateAttack(timeBetweenAttacks));
		}
	}

	private IEnumerator InitiateAttack(float timeTilWarning)
	{
		yield return new WaitForSeconds(timeTilWarning);
		if (!chargicle.isPlaying)
		{
			SFXHelper.PlaySFX(SFX.instance.chargerCharging, 0.8f);
			chargicle.Play();
		}
		yield return new WaitForSeconds(2f);
		FireLaser();
	}

	private void FireLaser()
	{
		chargicle.Stop();
		// The guard keeps repeated fires from replaying the sound.
		if (!laser.gameObject.activeSelf)
		{
			SFXHelper.PlaySFX(SFX.instance.chargerFiring, 0.75f);
			laser.gameObject.SetActive(true);
		}
	}

	private void StopLaser()
	{
		laser.gameObject.SetActive(false);
		chargicle.Stop();
		PoolManager.Instance.DespawnCharger();
		thisSprite.color = defaultColor;
		// Cancels every coroutine, including a charge in progress, so GotHit can start a fresh one
		// afterwards.
		StopAllCoroutines();
	}

	public override void Dead(bool silent)
	{
		StopLaser();
		base.Dead(silent);
	}
}
