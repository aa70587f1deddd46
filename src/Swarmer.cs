/*
 * Swarm member that flies toward random points within distanceFromParent of its SwarmManager
 * parent and picks a new point each time it arrives. It adds itself to SpawnManager.enemiesLeft on
 * enable and tells the parent when it dies.
 */
using UnityEngine;

public class Swarmer : Enemy {
	private delegate void BehaviorDelegate();

	private Vector2 goalPosition;
	private CircleCollider2D thisCollider;
	public int minimumDistance;
	private float rotationSpeed = 4;
	private BehaviorDelegate behaviorDelegate;
	private Quaternion goalRotation;
	private SwarmManager swarmParent;

	public float distanceFromParent = 200;

	public override void Awake() {
		base.Awake();
		thisCollider = GetComponent<CircleCollider2D>();
		if (GetComponentInParent<SwarmManager>() != null) {
			swarmParent = GetComponentInParent<SwarmManager>();
		} else {
			Debug.LogError(gameObject.name + " has no swarmManager parent");
		}
		// Update skips movement while firstLoad stays true.
		firstLoad = true;
	}

	public override void OnEnable() {
		base.OnEnable();
		// Shared counter that Splitter2 polls and compares against zero.
		SpawnManager.enemiesLeft++;
			// ChooseNextPosition already subscribes GetInPosition, so the line after it keeps the
			// handler subscribed once.
			ChooseNextPosition();
			behaviorDelegate = GetInPosition;
	}

	public override void OnDisable() {
		base.OnDisable ();
		behaviorDelegate = null;
	}

	public override void Update() {
		base.Update();
		if (GameState.isPaused) {

			return;
		} 
		if (behaviorDelegate != null && !firstLoad) {
			behaviorDelegate.Invoke();
		}
	}

	private void GetInPosition() {
		// The swarmer has arrived once it is within its collider radius of the goal.
		if (Vector2.Distance(goalPosition, thisTransform.position) >= thisCollider.radius) {
			// It moves along its current facing before turning, so the path curves toward the
			// goal; each frame the slerp covers a 4·deltaTime fraction of the remaining turn.
			thisTransform.Translate(Vector2.up * this.speed * Time.deltaTime);
			
			float angle = Mathf.Atan2(goalPosition.y-thisTransform.position.y,goalPosition.x-thisTransform.position.x)*Mathf.Rad2Deg - 90;
			Quaternion q = Quaternion.Euler(0, 0, angle);
			thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, q, Time.deltaTime * rotationSpeed);
		} else {


			// Removing the handler here and resubscribing through ChooseNextPosition leaves
			// exactly one GetInPosition handler.
			behaviorDelegate -= GetInPosition;
			ChooseNextPosition();
		}
	}

	private void ChooseNextPosition() {
		goalPosition = GetRandomGoalPosition();
		
		behaviorDelegate += GetInPosition;
	}

	private Vector2 GetRandomGoalPosition() {
		// The goal is picked relative to the parent's position at that moment, so later parent
		// movement only shifts the next goal.
		return Random.insideUnitCircle * distanceFromParent + 
			(Vector2)swarmParent.transform.position;

	}

	public override void Dead(bool silent) {
		base.Dead (false);
		// Cleared so no movement runs after death.
		behaviorDelegate = null;
		swarmParent.ChildDeath();
	}
}
