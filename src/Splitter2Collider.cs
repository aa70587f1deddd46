/*
 * Forwards trigger hits on its collider to Splitter2's combined-collider handler.
 */
using UnityEngine;

public class Splitter2Collider : MonoBehaviour {
	public Splitter2 splitter2;

	public virtual void OnTriggerEnter2D(Collider2D other) {
		splitter2.CombinedColliderHit(other);
	}
}
