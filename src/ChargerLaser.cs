/*
 * Stretches a laser sprite from its parent to the focus and drains player hp while active. The
 * first enable caches the default length and endpoint; every enable re-lays the beam and starts a
 * half-second damage loop that runs until the object is deactivated.
 */
using System.Collections;
using UnityEngine;

public class ChargerLaser : MonoBehaviour
{
	private Transform laserParent;

	private float lengthConversionVariable;

	private float lengthOfLaser;

	private Vector2 endPoint;

	public ParticleSystem parti;

	private ParticleSystem.MainModule mainModule;

	private float defaultStartTime;

	private float defaultLaserLength;

	private FocusShield focus;

	public int damageDealt = 1;

	private bool firstLoad = true;

	private float nativeSpriteHeightInPixels = 1413f;

	private void Awake()
	{
		focus = GameObject.FindGameObjectWithTag("FocusShield").GetComponent<FocusShield>();
		laserParent = transform.parent;
		mainModule = parti.main;
	}

	private void OnEnable()
	{
		if (firstLoad)
		{
			firstLoad = false;
			defaultStartTime = 1.2f;
			defaultLaserLength = transform.localScale.y;
			// Scale per world unit: a default y scale of 1.413 gives 0.001, so a 500-unit beam
			// scales to 0.5.
			lengthConversionVariable = defaultLaserLength / nativeSpriteHeightInPixels;
			// Captured only on the first enable; later enables reuse this point for position and
			// angle.
			endPoint = Focus.focusPos;
		}
		Initialize();
	}

	private void OnDisable()
	{
	}

	private void Initialize()
	{
		SetupLaser();
		StartCoroutine(DamageFocus());
	}

	private IEnumerator DamageFocus()
	{
		while (gameObject.activeSelf)
		{
			if (GameState.playerStats.hp > 0)
			{
				focus.AdjustPlayerstatsHp(-damageDealt);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void SetupLaser()
	{
		Vector2 parentPos = new Vector2(laserParent.position.x, laserParent.position.y);
		Vector2 midPoint = new Vector2((parentPos.x + endPoint.x) * 0.5f, (parentPos.y + endPoint.y) * 0.5f);
		transform.position = midPoint;
		float laserAngle = Mathf.Atan2(endPoint.y - parentPos.y, endPoint.x - parentPos.x) * 57.29578f - 90f;
		transform.rotation = Quaternion.Euler(0f, 0f, laserAngle);
		lengthOfLaser = Vector2.Distance(laserParent.position, Focus.focusPos) * lengthConversionVariable;
		transform.localScale = new Vector2(transform.localScale.x, lengthOfLaser);
		// Particle lifetime grows with length: 0.5 × 1.2 / 1.413 ≈ 0.42 s in the example above.
		mainModule.startLifetime = new ParticleSystem.MinMaxCurve(lengthOfLaser * defaultStartTime / defaultLaserLength);
	}
}
