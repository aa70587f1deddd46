/*
 * Clears a pooled explosion by having it die silently 0.1 seconds after each activation, unless
 * something else ends it first.
 */
using System.Collections;
using UnityEngine;
public class BawsBombExplosion : Enemy {

  public override void OnEnable () {
    base.OnEnable ();
    if (!firstLoad || startsActive) {
      StartCoroutine (ClearExplosion ());
    }
  }
  public override void Dead (bool silent) {
    PoolManager.Instance.DespawnBawsBombExplosion ();
    base.Dead (silent);
  }

  IEnumerator ClearExplosion () {
    yield return new WaitForSeconds (0.1f);
    Debug.Log ("Bomb didn't hit focus, manually clearing");
    // Silent death, so clearing an explosion with no hit plays no death effects.
    Dead (true);
  }
}
