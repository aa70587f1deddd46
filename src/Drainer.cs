/*
 * Enemy that moves to within minDistanceFromFocus of the focus, then latches once, cutting barrier
 * fuel and the fuel recharge rate; Dead gives the rate back.
 */
using UnityEngine;

public class Drainer : Enemy
{
	public float effectPlayerFrequency = 1f;

	public float rechargeDrain = 0.3f;

	private float hitFocusTimer;

	public float minDistanceFromFocus;

	private Rigidbody2D rigi;

	private bool reachedFocus;

	public override void Awake()
	{
		base.Awake();
		rigi = GetComponent<Rigidbody2D>();
	}

	private void Initialize()
	{
		// +90 points the local down axis at the focus: a focus due east gives 90, with up facing
		// west.
		float angleToFocus = Mathf.Atan2(Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * 57.29578f + 90f;
		thisTransform.localEulerAngles = new Vector3(0f, 0f, angleToFocus);
		reachedFocus = false;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (!firstLoad || startsActive)
		{
			Initialize();
		}
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();
		if (!reachedFocus)
		{
			if (Vector3.Distance(Focus.focusPos, thisTransform.position) > minDistanceFromFocus)
			{
				Vector2 direction = (Focus.focusPos - thisTransform.position).normalized;
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so speed 3000 at 0.02
				// moves 60 units a second.
				rigi.velocity = direction * speed * Time.deltaTime;
			}
			else
			{
				if (focus != null)
				{
					focus.ActivateDrain();
				}
				rigi.velocity = Vector2.zero;
				SFXHelper.PlaySFX(SFX.instance.drainFocus, 0.5f);
				// Runs once, as reachedFocus is set below; each latched drainer subtracts its own
				// rechargeDrain, so two at 0.3 cut the rate by 0.6.
				TouchManager.barrierFuel -= 0.01f;
				TouchManager.fuelRechargeRate -= rechargeDrain;
				reachedFocus = true;
			}
		}
	}

	public override void Dead(bool silent)
	{
		// The drain is given back on death by a drainer that reached the shield, and capped at the
		// player's base rate, so the rate never goes above it.
		if (reachedFocus)
		{
			if (focus != null)
			{
				focus.DeactivateDrain();
			}
			TouchManager.fuelRechargeRate += rechargeDrain;
		}
		if (TouchManager.fuelRechargeRate > GameState.playerStats.barrierRechargeRate)
		{
			TouchManager.fuelRechargeRate = GameState.playerStats.barrierRechargeRate;
		}
		PoolManager.Instance.DespawnDrainer();
		base.Dead(silent);
	}
}
