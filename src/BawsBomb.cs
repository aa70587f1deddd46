/*
 * Runs a pooled bomb that spins faster every frame and, after TimeUntilExplosion seconds, plays a
 * sound, spawns an explosion at its position and dies, which hands it back to the pool.
 */
using System.Collections;
using UnityEngine;

public class BawsBomb : Enemy {

  public GameObject bawsBombExplosion;
  public float TimeUntilExplosion = 5.0f;
  private Rotate thisRotate;
  private float defaultRotateSpeed;

  public override void Awake () {
    base.Awake ();
    thisRotate = GetComponent<Rotate> ();
    defaultRotateSpeed = thisRotate.speed;
  }

  public override void OnEnable () {
    base.OnEnable ();
    // On the first pooled activation the timer starts only when startsActive is set.
    if (!firstLoad || startsActive) {
      // Speed is reset because Update raises it by 1 every frame, so the spin-up depends on the
      // frame rate.
      thisRotate.speed = defaultRotateSpeed;
      StartCoroutine (BombTimer ());
    }
  }

  IEnumerator BombTimer () {
    yield return new WaitForSeconds (TimeUntilExplosion);
    SFXHelper.PlaySFX (SFX.instance.x, 1.0f);
    PoolManager.Instance.SpawnBawsBombExplosion (transform.position);
    Dead (false);
  }

  public override void Dead (bool silent) {
    // Tells the pool this bomb is gone before the base death handling runs.
    PoolManager.Instance.DespawnBawsBomb ();
    base.Dead (silent);
  }

  public override void Update () {
    base.Update ();
    thisRotate.speed += 1;
  }
}
