/*
 * Enemy bullet that faces the focus once on enable and then moves along its local up axis at speed
 * units per second.
 */
using System.Collections;
using UnityEngine;

public class BulletToSpiral : Enemy
{
	private float angle;

	public override void OnEnable()
	{
		base.OnEnable();
		if (!firstLoad || startsActive)
		{
			angle = Mathf.Atan2(Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * 57.29578f - 90f;
			thisTransform.localEulerAngles = new Vector3(0f, 0f, angle);
			StartCoroutine(CheckForOutOfBounds());
		}
	}

	private IEnumerator CheckForOutOfBounds()
	{
		while (gameObject.activeSelf)
		{
			yield return new WaitForSeconds(1f);
			// Dies once it is more than a full screen from the centre: with width 1000 that is x
			// below -500 or above 1500, checked once a second.
			if (isActive && (Mathf.Abs(thisTransform.position.x - Screen.width * 0.5f) > Screen.width || Mathf.Abs(thisTransform.position.y - Screen.height * 0.5f) > Screen.height))
			{
				Dead(silent: true);
			}
		}
	}

	public override void Update()
	{
		base.Update();
		thisTransform.Translate(Vector3.up * speed * Time.deltaTime);
	}

	public override void Dead(bool silent)
	{
		cantBeTouchedByPlayer = false;
		PoolManager.Instance.DespawnSpiralBullet();
		base.Dead(silent);
	}
}
