using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled particle effect that hides itself after a set delay.
/// </summary>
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
		parti = ((Component)this).GetComponent<ParticleSystem>();
	}

	private void OnEnable()
	{
		// Start sets this false and hides the object, so later enables start the despawn timer.
		if (!firstLoad)
		{
			((MonoBehaviour)this).StartCoroutine(DespawnTimer());
			// Swaps the X and Y scale on every enable, so orientation alternates between uses.
			if (particleType == ParticleType.greyBarrier)
			{
				((Component)this).gameObject.transform.localScale = new Vector3(((Component)this).gameObject.transform.localScale.y, ((Component)this).gameObject.transform.localScale.x, ((Component)this).gameObject.transform.localScale.z);
			}
		}
	}

	private void OnDisable()
	{
		parti.Stop();
	}

	private void Start()
	{
		((Component)this).gameObject.SetActive(false);
		firstLoad = false;
	}

	private IEnumerator DespawnTimer()
	{
		yield return (object)new WaitForSeconds(secondsTilDespawn);
		// Only enemy explosions and grey barriers report a despawn; swipe dissolves just hide.
		if (particleType == ParticleType.enemyExplosion)
		{
			PoolManager.Instance.DespawnEnemyPopParti();
		}
		if (particleType == ParticleType.greyBarrier)
		{
			PoolManager.Instance.DespawnGreyBarrier();
		}
		((Component)this).gameObject.SetActive(false);
	}
}
