/*
 * Enemy that moves toward the focus until it is within minDistanceFromFocus, then stays there and
 * weakens it. Every effectPlayerFrequency seconds it lowers the shared Focus.weakenedMultiplier by
 * 0.05 while that value is above 0.3, and it records how much it took. On death it gives back
 * exactly that amount and deactivates the weaken effect.
 */
using UnityEngine;

public class Spike : Enemy {
	
	private float hitFocusTimer;
	public float minDistanceFromFocus;
	public float effectPlayerFrequency = 1;
	private BoxCollider2D thisCollider;
	private Rigidbody2D rigi;

	private float totalWeakened;
	private float weakenAmount = 0.05f;

	public override void Awake ()
	{
		base.Awake ();
		thisCollider = GetComponent<BoxCollider2D> ();
		// The stop distance is 30% of the box height plus the focus collider radius.
		minDistanceFromFocus = thisCollider.size.y * 0.3f + focusColliderRadius;
		rigi = GetComponent<Rigidbody2D> ();
	}

	private void Initialize ()
	{
		//ALIGN ANGLE TO TARGET
		float AngleRad = Mathf.Atan2 (Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x);
		// Adding 90 degrees turns the sprite toward the focus.
		float AngleDeg = (180 / Mathf.PI) * AngleRad + 90;
		thisTransform.localEulerAngles = new Vector3 (0, 0, AngleDeg);
		// The total is reset on each spawn, so a death only gives back what this instance took.
		totalWeakened = 0;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		if (!firstLoad || startsActive) {
			Initialize ();
		}
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (Focus.focusDead) {
			return;
		}

		if (Vector3.Distance (Focus.focusPos, thisTransform.position) > minDistanceFromFocus) {
			Vector2 direction = (Focus.focusPos - thisTransform.position).normalized;
			// Velocity is scaled by deltaTime here, so speed is smaller per second than it would
			// be without that factor.
			rigi.velocity = direction * speed * Time.deltaTime;
		} else {
			if (focus != null) {
				focus.ActivateWeaken ();
			}
			rigi.velocity = Vector2.zero;
			hitFocusTimer += Time.deltaTime;
			if (hitFocusTimer >= effectPlayerFrequency) {
				// The drain only happens while the multiplier is above 0.3, so one step can leave
				// it just above 0.25 but no lower.
				if (Focus.weakenedMultiplier > 0.3f) {
					SFXHelper.PlaySFX (SFX.instance.drainFocus, 0.2f);
					PoolManager.Instance.SpawnFocusDmgNum (Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 50), -777, new Color32(173,0,168,255));
					Focus.weakenedMultiplier -= weakenAmount;
					totalWeakened += weakenAmount;
				}
				// The timer resets even when no drain happened, so the next check is a full period
				// later.
				hitFocusTimer = 0;
			}
		}
	}

	public override void Dead (bool silent)
	{
		if (!startsActive) {
			switch (version) {
			case Enemy.Version.one:
				PoolManager.Instance.DespawnSpike ();
				break;
			case Enemy.Version.two:
				PoolManager.Instance.DespawnSpike2 ();
				break;
			default:
				break;
			}
		}
		if (focus != null) {
			focus.DeactivateWeaken ();
		}
		// Gives back this spike's own total drain, even when other spikes are still draining.
		Focus.weakenedMultiplier += totalWeakened;
		PoolManager.Instance.SpawnFocusDmgNum (Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 50), -778, new Color32(0,192,255,255));
		base.Dead (silent);
	}

}
