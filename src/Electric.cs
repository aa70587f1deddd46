/*
 * Enemy that, after GetSetUp, runs two loops: one cycles through warning, electrified and plain
 * states, and the other spawns Swarm2 at its position every 6 to 9 seconds. While electrified it
 * sets its four immunity flags, and a tap on it costs the player collideDamage hp.
 */
using System.Collections;
using UnityEngine;

public class Electric : Enemy
{
	private bool electric;

	public GameObject electricParticle;

	public GameObject warningParticle;

	public float warningTime = 1f;

	public override void OnDisable()
	{
		// Resets the electric state and stops both loops so a pooled reuse starts plain.
		base.OnDisable();
		DeElectrify();
		warningParticle.SetActive(false);
		StopAllCoroutines();
	}

	public override void GetSetUp()
	{
		base.GetSetUp();
		StartCoroutine(BehaviorTimer());
		StartCoroutine(SpawnSwarms());
	}

	private IEnumerator BehaviorTimer()
	{
		while (gameObject.activeSelf)
		{
			// With the defaults, one cycle is 1.5 s idle, 1 s warning and 2 s electrified, 4.5 s
			// in all.
			yield return new WaitForSeconds(1.5f);
			if (!warningParticle.activeSelf)
			{
				warningParticle.SetActive(true);
			}
			SFXHelper.PlaySFX(SFX.instance.electricChargeUp, 0.25f);
			yield return new WaitForSeconds(warningTime);
			if (warningParticle.activeSelf)
			{
				warningParticle.SetActive(false);
			}
			Electrify();
			yield return new WaitForSeconds(2f);
			DeElectrify();
		}
	}

	private IEnumerator SpawnSwarms()
	{
		while (gameObject.activeSelf)
		{
			// This is the float Range, so any delay from 6 to 9 seconds.
			float timeTilSpawn = Random.Range(6f, 9f);
			yield return new WaitForSeconds(timeTilSpawn);
			PoolManager.Instance.SpawnSwarm2(transform.position);
		}
	}

	private void Electrify()
	{
		if (!electricParticle.activeSelf)
		{
			electricParticle.SetActive(true);
		}
		SFXHelper.PlaySFX(SFX.instance.electricBarrierUp, 0.5f);
		electric = true;
		immuneToBomb = true;
		immuneToFriendBullet = true;
		immuneToOrbiter = true;
		immuneToHarvester = true;
	}

	private void DeElectrify()
	{
		if (electricParticle.activeSelf)
		{
			electricParticle.SetActive(false);
		}
		electric = false;
		immuneToBomb = false;
		immuneToFriendBullet = false;
		immuneToOrbiter = false;
		immuneToHarvester = false;
	}

	public override void Dead(bool silent)
	{
		PoolManager.Instance.DespawnElectric();
		StopAllCoroutines();
		base.Dead(silent);
	}

	public override void OnTriggerEnter2D(Collider2D other)
	{
		base.OnTriggerEnter2D(other);
		// Base handling runs first; the extra damage only applies while electric and while player
		// hp is above zero.
		if (electric && other.GetComponent<TapCollider>() != null && GameState.playerStats.hp > 0)
		{
			focusShield.AdjustPlayerstatsHp(-collideDamage);
		}
	}
}
