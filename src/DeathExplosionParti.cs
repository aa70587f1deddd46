/*
 * Pooled one-shot particle effect: Start hides the prefab and clears firstLoad, and each later
 * enable runs a timer that reports the explosion or grey-barrier type back to the pool and hides
 * the object.
 */
using System.Collections;
using UnityEngine;

public class DeathExplosionParti : MonoBehaviour
{
	public enum ParticleType
	{
		enemyExplosion,
		swipeDissolve,
		greyBarrier
	}

	private ParticleSystem parti;

	public float secondsTilDespawn = 0.5f;

	private bool firstLoad = true;

	private PoolManager pool;

	public ParticleType particleType;

	private void Awake()
	{
		parti = GetComponent<ParticleSystem>();
	}

	private void OnEnable()
	{
		if (!firstLoad)
		{
			StartCoroutine(DespawnTimer());
			if (particleType == ParticleType.greyBarrier)
			{
				// Swaps x and y on every enable, so (2,1,1) becomes (1,2,1) and then back.
				transform.localScale = new Vector3(transform.localScale.y, transform.localScale.x, transform.localScale.z);
			}
		}
	}

	private void OnDisable()
	{
		parti.Stop();
	}

	private void Start()
	{
		gameObject.SetActive(false);
		firstLoad = false;
	}

	private IEnumerator DespawnTimer()
	{
		yield return new WaitForSeconds(secondsTilDespawn);
		// swipeDissolve makes no pool call and only deactivates.
		if (particleType == ParticleType.enemyExplosion)
		{
			PoolManager.Instance.DespawnEnemyPopParti();
		}
		if (particleType == ParticleType.greyBarrier)
		{
			PoolManager.Instance.DespawnGreyBarrier();
		}
		gameObject.SetActive(false);
	}
}
