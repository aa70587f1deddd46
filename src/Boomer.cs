/*
 * Runs an enemy that drifts in a random direction, bouncing off walls, and on death spreads mini
 * boomers at evenly spaced angles before going back to the pool.
 */
using UnityEngine;

public class Boomer : Enemy {

  private Rigidbody2D rigi;
  private Vector2 direction;
  public GameObject miniBoomer;
  public int miniBoomsToSpawn = 3;

  public override void Awake () {
    base.Awake ();
    rigi = GetComponent<Rigidbody2D> ();
  }

  public override void OnEnable () {
    base.OnEnable ();
    // Each component falls in -1 to 1 and is not normalised, so both the speed and the heading
    // vary from spawn to spawn.
    direction = new Vector2 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f));
  }

  public override void FixedUpdate () {
    base.FixedUpdate ();
    // Time.deltaTime inside FixedUpdate is the fixed step, so this speed is constant.
    rigi.velocity = direction * speed * Time.deltaTime;
  }

  public override void Dead (bool silent) {
    float spawnAngle = 0.0f;
    for (int i = 0; i < miniBoomsToSpawn; i++) {
      SFXHelper.PlaySFX (SFX.instance.triggerBoomer, 0.55f);
      PoolManager.Instance.SpawnMiniBoomer (thisTransform.position, Quaternion.Euler (0.0f, 0.0f, spawnAngle));
      // Integer division: 3 spawns give 0, 120 and 240 degrees, while 7 spawns step by 51 and lose
      // the remainder. With 0 spawns the loop never runs, so nothing divides by zero.
      spawnAngle += (360 / miniBoomsToSpawn);
    }
    PoolManager.Instance.DespawnBoomer ();
    base.Dead (silent);
  }

  public override void OnTriggerEnter2D (Collider2D other) {
    base.OnTriggerEnter2D (other);
    if (other.gameObject.GetComponent<WallCode> () != null) {
      // Side walls flip the horizontal part and other walls flip the vertical part, which reflects
      // the path.
      if (other.gameObject.GetComponent<WallCode> ().sideWall) {
        direction = new Vector2 (direction.x * -1.0f, direction.y);
      } else {
        direction = new Vector2 (direction.x, direction.y * -1.0f);
      }
    }
  }
}
