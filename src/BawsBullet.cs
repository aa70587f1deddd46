/*
 * Runs a homing bullet aimed at the focus. Awake links its reflect damage to the Baws boss, so a
 * reflected bullet hurts that boss. Each enable turns the sprite toward the focus, and each
 * physics step aims the velocity at the focus again.
 */
using UnityEngine;

public class BawsBullet : Bullet {

  public override void Awake () {
    base.Awake ();
    reflectDmg.enemy = GameObject.FindGameObjectWithTag ("Baws").GetComponent<Baws> ();
  }

  public override void OnEnable () {
    base.OnEnable ();
    // Attempt with angle to point towards focus
    if (!firstLoad || startsActive) {
      Vector3 dir = Focus.focusPos - transform.position;
      dir.Normalize ();
      // No -90 offset here, unlike Bullet, so the sprite must face along +x.
      float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
      transform.rotation = Quaternion.Euler (0.0f, 0.0f, angle);
    }
  }

  public override void FixedUpdate () {

    base.FixedUpdate ();
    Vector2 direction = (Focus.focusPos - transform.position).normalized;
    // The velocity is reset toward the focus on every step, so the bullet keeps tracking the
    // focus.
    GetComponent<Rigidbody2D> ().velocity = (direction * speed * Time.deltaTime);
  }

  public override void Dead (bool silent) {
    base.Dead (silent);
    PoolManager.Instance.DespawnBawsBullet();
    // TP off
    gameObject.SetActive (false);
  }
}
