/*
 * Controls a pooled mine flash: on its first Start it hides itself, and on each later enable it
 * waits timeTilDespawn seconds, tells the pool it has despawned, then hides.
 */
using System.Collections;
using UnityEngine;

public class BawsMineFlashDespawn : MonoBehaviour {

  public float timeTilDespawn = 0.5f;
  private bool firstLoad = true;

  void OnEnable () {
    // OnEnable runs before Start on the first activation, so the despawn timer only starts on
    // later enables.
    if (!firstLoad) {
      StartCoroutine (Despawn ());
    }
  }

  void Start () {
    if (firstLoad) {
      firstLoad = false;
      if (gameObject.activeSelf) {
        gameObject.SetActive (false);
      }
    }
  }

  IEnumerator Despawn () {
    yield return new WaitForSeconds (timeTilDespawn);
    PoolManager.Instance.DespawnBawsMineFlash ();
    gameObject.SetActive (false);
  }
}
