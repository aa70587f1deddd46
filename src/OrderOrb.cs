/*
 * Order orb launched and recalled by Orber. Its movement is a delegate called from FixedUpdate
 * that steers the rigidbody toward goalPos. GoToLocation stops the orb there, while TravelHome
 * stops it and deactivates it. On death it raises the static OnOrderOrbDeath event so the owner
 * can check the kill order.
 */
using UnityEngine;

public class OrderOrb : Enemy {

    public delegate void OnOrderOrbDeathEvent(OrderOrb orderOrb);
    public static event OnOrderOrbDeathEvent OnOrderOrbDeath;
    public Orber parentOrb;
	private delegate void BehaviorDelegate ();
	private BehaviorDelegate behaviorDelegate;
	[HideInInspector]
	public Vector2 goalPos;

	[HideInInspector]
	public CircleCollider2D thisCollider;
	private Rigidbody2D rigi;

	[HideInInspector]
	public FlashTK2D flash;
	private GameObject shield;

	public override void Awake ()
	{
		base.Awake ();
		thisCollider = GetComponent<CircleCollider2D> ();
		rigi = GetComponent<Rigidbody2D> ();
		flash = GetComponent<FlashTK2D> ();
		shield = transform.GetChild (0).gameObject;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		// The shield is turned back on when the orb is enabled again, because DropImmunity hid it
		// during the last launch.
		if (startsActive || !firstLoad) {
			behaviorDelegate = null;
			if (!shield.activeSelf) {
				shield.SetActive (true);
			}
		}
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
		// Snaps back to the parent so the next launch starts from the boss.
		transform.position = parentOrb.transform.position;
		StopAllCoroutines ();
		flash.StopFlashing ();
	}

	public void StartGoToLocation ()
	{
		immuneToTap = true;
		// Orber calls this again to reroll a goal that is too close to another orb. The null check
		// below keeps that from adding GoToLocation a second time.
		goalPos = GetRandomAttackPosition (0, 0);
		if (behaviorDelegate == null) {
			behaviorDelegate += GoToLocation;
		}
	}

	public void FlashColors ()
	{
		SFXHelper.PlaySFX (SFX.instance.orderOrbFlash, 0.5f);
		flash.FlashOnTimer (0.5f);
	}

	private void GoToLocation ()
	{
		// The orb counts as arrived once it is within one collider radius of the goal.
		if (Vector3.Distance (goalPos, transform.position) >= thisCollider.radius) {
			Vector2 direction = ((Vector3)goalPos - transform.position).normalized;
			rigi.velocity = direction * speed;
		} else {
			rigi.velocity = Vector2.zero;
			behaviorDelegate -= GoToLocation;
		}
	}

	public void Recall ()
	{
		immuneToTap = true;
		goalPos = parentOrb.transform.position;
		// The delegate is cleared first so a leftover GoToLocation can't steer against TravelHome.
		behaviorDelegate = null;
		behaviorDelegate += TravelHome;
	}

	private void TravelHome ()
	{
		
		if (Vector3.Distance (goalPos, transform.position) >= thisCollider.radius) {
			Vector2 direction = ((Vector3)goalPos - transform.position).normalized;
			rigi.velocity = direction * speed;
		} else {
			rigi.velocity = Vector2.zero;
			behaviorDelegate -= TravelHome;
			gameObject.SetActive (false);
		}
	}

	public void DropImmunity ()
	{
		immuneToTap = false;
		if (shield.activeSelf) {
			shield.SetActive (false);
		}
	}

	public override void Update ()
	{
		base.Update ();
	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (behaviorDelegate != null) {
			behaviorDelegate ();
		}
	}

	public override void Dead (bool silent)
	{
		// Movement is cleared before the event is raised, so the orb stops when Orber is told of
		// the death.
		behaviorDelegate = null;
		if (OnOrderOrbDeath != null) {
			OnOrderOrbDeath (this);
		}
		base.Dead (silent);
	}

}
