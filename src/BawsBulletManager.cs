/*
 * Fires one Baws bullet from a random screen side that differs from the last one. The side's
 * warning marker is lit, and a pooled bullet is spawned at that side's configured position. The
 * markers turn themselves off, so this class only ever switches them on.
 */
using UnityEngine;

public class BawsBulletManager : MonoBehaviour {

  public GameObject forecastTop;
  public GameObject forecastBottom;
  public GameObject forecastLeft;
  public GameObject forecastRight;
  public GameObject bawsBullet;
  public Vector2 topPos;
  public Vector2 bottomPos;
  public Vector2 leftPos;
  public Vector2 rightPos;
  private int lastDir;

  public void SpawnBawsBullet () {
    // The integer Random.Range excludes its top value, so this gives 1 to 4.
    int dir = Random.Range (1, 5);
    if (dir == lastDir) {
      // Redraws until the side differs from the last shot; lastDir starts at 0, so the first draw
      // always passes.
      for (; dir == lastDir; dir = Random.Range (1, 5)) {
      }
    }
    switch (dir) {
    case 1:
      // Top
      forecastTop.SetActive (true);
      PoolManager.Instance.SpawnBawsBullet (topPos);
      break;
    case 2:
      // Bottom
      forecastBottom.SetActive (true);
      PoolManager.Instance.SpawnBawsBullet (bottomPos);
      break;
    case 3:
      // Left
      forecastLeft.SetActive (true);
      PoolManager.Instance.SpawnBawsBullet (leftPos);
      break;
    case 4:
      // Right
      forecastRight.SetActive (true);
      PoolManager.Instance.SpawnBawsBullet (rightPos);
      break;
    }
    lastDir = dir;
  }

  /// <summary>
  /// These two methods light markers without spawning any bullets.
  /// </summary>
  public void ForecastAllDirections () {
    forecastTop.SetActive (true);
    forecastBottom.SetActive (true);
    forecastRight.SetActive (true);
    forecastLeft.SetActive (true);
  }

  public void ForecastLeftandRight () {
    forecastRight.SetActive (true);
    forecastLeft.SetActive (true);
  }

}
