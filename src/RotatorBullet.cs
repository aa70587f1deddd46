/*
 * Deactivates itself on death and always passes true to base.Dead, whatever flag it was given.
 */
using UnityEngine;

public class RotatorBullet : Bullet {

	public override void Dead (bool quiet)
	{
		gameObject.SetActive (false);
		base.Dead (true);
	}
}
