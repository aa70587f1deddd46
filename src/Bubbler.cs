/*
 * Runs an enemy that drifts in a random direction, bouncing off walls, and on death plays a sound,
 * starts the player's bubble shield and goes back to the pool.
 */
using UnityEngine;

public class Bubbler : Enemy {

  private Rigidbody2D rigi;
  private Vector2 direction;

  public override void Awake () {
    base.Awake ();
    rigi = GetComponent<Rigidbody2D> ();
  }

  public override void OnEnable () {
    base.OnEnable ();
    direction = new Vector2 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f));
    // The appear sound is skipped on the first pooled load.
    if (!firstLoad) {
      SFXHelper.PlaySFX (SFX.instance.bubbleAppears, 0.45f);
    }
  }

  public override void FixedUpdate () {
    base.FixedUpdate ();
    rigi.velocity = direction * speed * Time.deltaTime;
  }

  public override void Dead (bool silent) {
    SFXHelper.PlaySFX (SFX.instance.bubbleActivate, 0.75f);
    Bubble.StartBubble ();
    PoolManager.Instance.DespawnBubbler ();
    base.Dead (silent);
  }

  public override void OnTriggerEnter2D (Collider2D other) {
    base.OnTriggerEnter2D (other);
    if (other.gameObject.GetComponent<WallCode> () != null) {
      if (other.gameObject.GetComponent<WallCode> ().sideWall) {
        // Side walls flip the horizontal part and other walls flip the vertical part.
        direction = new Vector2 (direction.x * -1.0f, direction.y);
      } else {
        direction = new Vector2 (direction.x, direction.y * -1.0f);
      }
    }
  }
}
