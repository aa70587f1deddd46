/*
 * Shield enemy that follows Splitter3's position every frame, feeds hits into the circle attack
 * while that attack is active, and breaks Splitter3's shield when it dies.
 */
using UnityEngine;

public class Splitter3Shield : Enemy {
	public Splitter3 splitter3;
	public bool isShield2;
	public CircleAttack circleAttack;
	private CircleCollider2D circleCol;
	
	
	public override void Awake() {
		base.Awake();
		circleCol = GetComponent<CircleCollider2D>();
	}

	public override void OnEnable() {
		base.OnEnable();
		hp = maxHp;
		if (isShield2) {
			// The second shield ignores hits until EnableShield2 turns its collider on.
			circleCol.enabled = false;
		}
	}
	
	public void StunSplitter() {
		gameObject.SetActive(false);
		splitter3.InteruptCircleAttack();
	}
	
	public void EnableShield2() {
		circleCol.enabled = true;
		hp = maxHp;
	}
	
	public override void NotifyDamageTaken(int damage) {
		// Damage notifications only grow the active circle attack here; the base version is not
		// called.
		if (circleAttack.gameObject.activeSelf) {
			circleAttack.GrowOnHit(damage);
		}
	}
	
	public override void Update() {
		base.Update();
		transform.position = splitter3.transform.position;
	}
	
	public override void Dead(bool silent) {
		SFXHelper.PlaySFX(SFX.instance.orderOrbShieldDrops, 0.5f);
		splitter3.BreakShield();
		base.Dead(silent);
	}
}
