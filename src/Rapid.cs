/*
 * Enemy driven by a delegate state machine run in FixedUpdate. GetInPosition flies it to a random
 * point, RotateToFaceFocus charges and turns it toward the focus, and AttackFocus starts
 * FireBullet. After the burst FireBullet picks a new point and starts GetInPosition again.
 * Versions other than one fade to 0.2 alpha while moving and become opaque while firing.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Rapid : Enemy {

	private Vector2 attackPosition;
	private CircleCollider2D thisCollider;
	private delegate void BehaviorDelegate ();
	private BehaviorDelegate behaviorDelegate;

	private float rotationSpeed = 4;
	private Quaternion goalRotation;
	public Transform bulletSpawnPoint;
	public int bulletDamage = 2;
	public float bulletSpeed = 180;
	private int bulletsToFire;

	private Color trueDefaultcolor;

	public ParticleSystem chargicle;

	public override void Awake ()
	{
		base.Awake ();
		thisCollider = GetComponent<CircleCollider2D> ();
		// FireBullet's loop starts at 1, so these values give 3 shots for versions one and two and
		// 1 shot for version three.
		switch (version) {
		case Enemy.Version.one:
			bulletsToFire = 4;
			break;
		case Enemy.Version.two:
			bulletsToFire = 4;
			break;
		case Enemy.Version.three:
			bulletsToFire = 2;
			break;
		default:
			break;
		}

		// Keeps the original color, because GoDark overwrites defaultColor.
		trueDefaultcolor = defaultColor;

	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		if (!firstLoad || startsActive) {
			StartCoroutine (WaitBeforeFirstMove ());
		}
	}
	private IEnumerator WaitBeforeFirstMove ()
	{
		//wait before
		yield return new WaitForSeconds (0.25f);
		if (version != Enemy.Version.one) {
			GoDark ();
		}
		attackPosition = GetRandomAttackPosition (0, 0);
		behaviorDelegate += GetInPosition;
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void Update ()
	{
		base.Update ();

	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (GameState.isPaused) {
			return;
		}
		if (behaviorDelegate != null) {
			behaviorDelegate ();
		}
	}

	private void GetInPosition ()
	{
		// The stop distance is twice the collider radius. The enemy moves along its local up axis
		// while slerping toward the target, so it curves as it turns.
		if (Vector3.Distance (attackPosition, thisTransform.position) >= thisCollider.radius * 2) {
			thisTransform.Translate (Vector3.up * speed * Time.deltaTime);
			float AngleRad = Mathf.Atan2 (attackPosition.y - thisTransform.position.y, attackPosition.x - thisTransform.position.x);
			// Subtracting 90 turns the sprite's up axis toward the target. For a target straight
			// to the right, atan2 gives 0, which becomes -90 degrees.
			float AngleDeg = (180 / Mathf.PI) * AngleRad - 90;
			Quaternion goalrot = Quaternion.Euler (0, 0, AngleDeg);
			thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, goalrot, Time.deltaTime * rotationSpeed);

		} else {
			behaviorDelegate -= GetInPosition;
			behaviorDelegate += RotateToFaceFocus;
		}
	
	}

	private void RotateToFaceFocus ()
	{
		// This measures against goalRotation from the previous step, since goalRotation is only
		// updated further down.
		float rotDifference = Quaternion.Angle (thisTransform.rotation, goalRotation);
		if (!chargicle.gameObject.activeSelf) {
			chargicle.gameObject.SetActive (true);
			
		}
		// The isPlaying check keeps the charge sound from restarting on every physics step.
		if (!chargicle.isPlaying) {
			SFXHelper.PlaySFX (SFX.instance.jetCharge, 0.35f);
			chargicle.Play ();
		}

		if (rotDifference >= 0.1f) {
			float AngleRad = Mathf.Atan2 (focusPos.y - thisTransform.position.y, focusPos.x - thisTransform.position.x);
			float AngleDeg = (180 / Mathf.PI) * AngleRad - 90;
			goalRotation = Quaternion.Euler (0, 0, AngleDeg);
			thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, goalRotation, Time.deltaTime * rotationSpeed);
		} else {
			behaviorDelegate -= RotateToFaceFocus;
			behaviorDelegate += AttackFocus;
		}
	}

	private void AttackFocus ()
	{
		StartCoroutine (FireBullet ());
		// Removing itself at once means FireBullet starts only once. The delegate then stays empty
		// until FireBullet adds GetInPosition again.
		behaviorDelegate -= AttackFocus;
	}

	private IEnumerator FireBullet ()
	{
		float waitTime = 0.25f;
		if (version != Enemy.Version.one) {
			GoLight ();
		}
		chargicle.Stop ();
		if (bombStatus) {
			// A bomb slow lengthens the pause. For example, a slowPercentage of 0.5 turns 0.25 s
			// into 0.375 s.
			waitTime += waitTime * GameState.playerStats.slowPercentage;
		}

		yield return new WaitForSeconds (waitTime);
		for (int i = 1; i < bulletsToFire; i++) {
			SFXHelper.PlaySFX (SFX.instance.rapidShoot, 0.3f);
			PoolManager.Instance.SpawnBullet (bulletSpawnPoint.position, this, bulletDamage, bulletSpeed, false);
			yield return new WaitForSeconds (0.25f);

		}
		if (version != Enemy.Version.one) {
			yield return new WaitForSeconds (waitTime);
			GoDark ();
		}
		attackPosition = GetRandomAttackPosition (0, 0);
		behaviorDelegate += GetInPosition;
	}

	private void GoDark ()
	{
		// Only alpha changes, and defaultColor is overwritten too, so other code that reads
		// defaultColor also sees the faded color.
		defaultColor = new Color (defaultColor.r, defaultColor.g, defaultColor.b, 0.2f);
		thisSprite.color = defaultColor;
	}

	private void GoLight ()
	{
		defaultColor = trueDefaultcolor;
		thisSprite.color = defaultColor;
	}

	public override void Dead (bool silent)
	{
		switch (version) {
		case Enemy.Version.one:
			PoolManager.Instance.DespawnRapid ();
			break;
		case Enemy.Version.two:
			PoolManager.Instance.DespawnRapid2 ();
			break;
		case Enemy.Version.three:
			PoolManager.Instance.DespawnRapid3 ();
			break;
		default:
			break;
		}
		// Clearing the delegate ensures no pending movement or attack step runs after death.
		behaviorDelegate = null;
		base.Dead (silent);
	}

}
