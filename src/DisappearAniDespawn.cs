/*
 * Pooled disappear effect: the first enable hides it at once; each later enable plays the sound
 * and the Disappear animation, then after timeTilDespawn tells the pool and hides itself.
 */
using System.Collections;
using UnityEngine;

public class DisappearAniDespawn : MonoBehaviour
{
	private tk2dSpriteAnimator thisAni;

	public float timeTilDespawn = 0.5f;

	private bool firstLoad = true;

	private void Awake()
	{
		thisAni = GetComponent<tk2dSpriteAnimator>();
	}

	private void OnEnable()
	{
		if (!firstLoad)
		{
			SFXHelper.PlaySFX(SFX.instance.teleport, 0.4f);
			thisAni.Play("Disappear");
			StartCoroutine(Despawn());
		}
		if (firstLoad)
		{
			firstLoad = false;
			gameObject.SetActive(false);
		}
	}

	private IEnumerator Despawn()
	{
		yield return new WaitForSeconds(timeTilDespawn);
		PoolManager.Instance.DespawnDisappearAnimation();
		gameObject.SetActive(false);
	}
}
