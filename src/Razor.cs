/*
 * Enemy that flies straight toward where the focus was when it started. It sets its rigidbody
 * velocity each physics step while it is active and the focus lives, and pooled instances go back
 * to the pool for their version on death.
 */
using UnityEngine;

public class Razor : Enemy {

	private Vector2 goalPos;
	private Rigidbody2D rigi;

	public override void Awake ()
	{
		base.Awake ();
		rigi = GetComponent<Rigidbody2D> ();
	}

	public override void Start ()
	{
		base.Start ();
		// The target is captured once, so the Razor does not follow later focus movement.
		goalPos = Focus.focusPos;
		if (!startsActive) {
			gameObject.SetActive (false);
		}
    }

	/// <summary>
	/// base.FixedUpdate is not called here.
	/// </summary>
	public override void FixedUpdate ()
	{
		if (isActive && !Focus.focusDead) {
			Vector2 direction = ((Vector3)goalPos - thisTransform.position).normalized;
			rigi.velocity = direction * speed;
		}
	}

	public override void Dead (bool silent)
	{
		switch (version) {
		case Enemy.Version.one:
			// Only instances with startsActive false are given back to the pool.
			if (!startsActive) {
				PoolManager.Instance.DespawnRazor ();
			}
			break;
		case Enemy.Version.two:
			if (!startsActive) {
				PoolManager.Instance.DespawnRazor2 ();
			}
			break;
		case Enemy.Version.three:
			if (!startsActive) {
				PoolManager.Instance.DespawnRazor3 ();
			}
			break;
		case Enemy.Version.four:
			if (!startsActive) {
				PoolManager.Instance.DespawnTutRazor ();
			}
			break;
		default:
			break;
		}
		base.Dead (silent);
	}
}
