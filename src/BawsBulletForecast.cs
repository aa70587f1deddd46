/*
 * Shows a warning marker for one screen side and turns its own GameObject off timeActive seconds
 * after each enable.
 */
using System.Collections;
using UnityEngine;

public class BawsBulletForecast : MonoBehaviour {
  public enum Side {left, right, top, bottom};
  public Side side;
  // Time active
  public float timeActive = 0.5f;
  private float boundsMinX;
  private float boundsMinY;
  private float boundsMaxX;
  private float boundsMaxY;

  void Awake () {
    
  }

  void OnEnable () {
    // Starts again on every enable, so each new activation stays visible for the full timeActive.
    StartCoroutine (TimeTilGone ());
  }

  IEnumerator TimeTilGone () {
    yield return new WaitForSeconds (timeActive);
    gameObject.SetActive (false);
  }

  void SetPosition () {
    if (side == Side.top) {
    }
    if (side == Side.bottom) {
    }
    if (side == Side.left) {
    }
    if (side == Side.right) {
    }

  }
}
