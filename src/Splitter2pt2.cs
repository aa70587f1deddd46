/*
 * Second half of the Splitter2 boss: it fires and reappears when Splitter2 tells it to, books
 * damage into Splitter2's hp, shows that hp on both health bars and flips tap immunity on both
 * halves whenever it is hit.
 */
using UnityEngine;

public class Splitter2pt2 : Boss {

	public Transform bulletSpawnPoint;
	public Splitter2 splitter2;
	public ParticleSystem parti;
	private Color trueDefaultColor;
	public float bulletSpeed = 200;

	public override void Awake() {
		base.Awake();
		trueDefaultColor = defaultColor;
	}

	public override void Start() {
		base.Start();
		// Starts dimmed at half alpha; Awake has already saved the undimmed colour.
		SetDark();
	}

	public void FindNewPosition() {
		// The coroutine runs on this component, so stopping coroutines on Splitter2 does not stop
		// this reappearance.
		StartCoroutine(Reappear(1.0f, Vector2.zero));

	}

	public void FireBullet(int bulletDamage) {
		SFXHelper.PlaySFX(SFX.instance.rapidShoot, 0.3f);
		PoolManager.Instance.SpawnBullet(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed);

	}

	void TakeDamage(int damage) {
		// Damage arrives as a negative number here (NotifyDamageTaken), so adding it to the other
		// half's hp is the way shared damage is booked.
		splitter2.hp += damage;
	}

	public void ActivateToggleTapImmunity() {
		ToggleTapImmunity();
	}

	void SetDark() {
		defaultColor = new Color (thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, 0.5f);
		thisSprite.color = new Color (thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, 0.5f);
	}
	
	void SetLight() {
		defaultColor = trueDefaultColor;
		thisSprite.color = defaultColor;
	}

	public override void ToggleTapImmunity() {
		base.ToggleTapImmunity();
		if (immuneToTap) {
			splitter2.parti.Play();
			parti.Stop();
			SetDark();
		} else {
			splitter2.parti.Stop();
			parti.Play();
			SetLight();
		}
	}

	public void ActivateDisappear() {
		Disappear();
	}

	public override void GotHit(int dmg) {
		base.GotHit(dmg);
		// Both bars show Splitter2's hp fraction, since that is the pool this half's damage goes
		// into.
		splitter2.bawsHPslider.value = ((float)splitter2.hp/splitter2.maxHp);
		hpBar.AdjustSlider((float)splitter2.hp/splitter2.maxHp);
	}

	public override void NotifyDamageTaken(int damage) {
		base.NotifyDamageTaken (damage);
		TakeDamage(damage);
		ToggleTapImmunity();
		// Calls the partner's direct toggle rather than its NotifyDamageTaken, so the toggle
		// doesn't echo back here.
		splitter2.ActivateToggleTapImmunity();
	}
}
