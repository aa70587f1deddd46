/*
 * Aims a pooled enemy bullet at the focus shield on enable and records its start and the shield
 * position. A slow coroutine silently kills it outside a fixed box, and Dead hands it back to the
 * pool.
 */
using System.Collections;
using UnityEngine;

public class BulletParent : Enemy
{
	private float angle;

	private Vector2 shieldPoint;

	private Vector2 spawnPoint;

	public bool dontStartFacingFocus;

	public bool reflect180;

	private float speedUpSpeed = 600f;

	public override void OnEnable()
	{
		base.OnEnable();
		if (!firstLoad || startsActive)
		{
			if (!dontStartFacingFocus)
			{
				RotateToPointAtFocus();
			}
			StartCoroutine(CheckForOutOfBounds());
		}
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}

	public override void Start()
	{
		base.Start();
		if (!startsActive)
		{
			gameObject.SetActive(false);
		}
	}

	private void RotateToPointAtFocus()
	{
		if (focus != null)
		{
			shieldPoint = Focus.focusPos;
		}
		spawnPoint = transform.position;
		// Radians to degrees minus 90 turns the up axis toward the focus: a focus due east gives
		// atan2 0, so the angle is -90.
		angle = Mathf.Atan2(Focus.focusPos.y - transform.position.y, Focus.focusPos.x - transform.position.x) * 57.29578f - 90f;
		transform.localEulerAngles = new Vector3(0f, 0f, angle);
	}

	private IEnumerator CheckForOutOfBounds()
	{
		while (gameObject.activeSelf)
		{
			yield return new WaitForSeconds(10f);
			if (isActive && (Mathf.Abs(transform.position.x) > 2500f || Mathf.Abs(transform.position.y) > 2000f))
			{
				Dead(silent: true);
			}
		}
	}

	public override void Dead(bool silent)
	{
		cantBeTouchedByPlayer = false;
		base.Dead(silent);
		PoolManager.Instance.DespawnBullet();
	}

	private void Reflect(float counterAngle)
	{
		// Uses the enable-time points, not the current position: with the shield due east the
		// bullet faced -90; the else branch turns it to 90, straight back, and reflect180 turns it
		// to 180.
		if (reflect180)
		{
			angle = Mathf.Atan2(shieldPoint.y - spawnPoint.y, shieldPoint.x - spawnPoint.x) * 57.29578f + 180f - counterAngle;
		}
		else
		{
			angle = Mathf.Atan2(shieldPoint.y - spawnPoint.y, shieldPoint.x - spawnPoint.x) * 57.29578f + 90f - counterAngle;
		}
		transform.localEulerAngles = new Vector3(0f, 0f, angle);
	}

	public override void OnTriggerEnter2D(Collider2D other)
	{
		if (GameState.playerStats.Skills.Contains("BarrierReflect") && !cantBeTouchedByPlayer && other.GetComponent<SwipeCollider>() != null)
		{
			int roll = Random.Range(0, 100);
			// The roll is 0–99, so about one touch in four reflects; the flag blocks repeat
			// reflections until Dead clears it.
			if (roll < 25)
			{
				cantBeTouchedByPlayer = true;
				Reflect(0f);
				speed = speedUpSpeed;
			}
		}
		base.OnTriggerEnter2D(other);
	}
}
