/*
 * Bullet that moves forward by a varying step each frame and raises onDeadOscil before it returns
 * to its pool.
 */
using UnityEngine;

public class OscillationBullet : BulletParent {

	public float maxSpeed = 2;
	public float magnitude = 2;

	public delegate void DeadOscillationBulletEvent ();
	public static event DeadOscillationBulletEvent onDeadOscil;

	public override void Awake ()
	{
		base.Awake ();	
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void Update ()
	{
		if (GameState.isPaused) {
			return;
		}
		
		base.Update (); 
		// With the defaults the step is (cos(t) + 1) * 2. It ranges from 0 to 4 units per frame
		// and never goes negative, so the bullet surges and slows down but never moves backward.
		float elevation = (Mathf.Cos (Time.time * maxSpeed * 0.5f) + maxSpeed * 0.5f) * magnitude; 
		thisTransform.Translate (Vector3.up * elevation); 
	}
	
	public override void Dead (bool silent)
	{
		if (onDeadOscil != null) {
			onDeadOscil ();
		}
		PoolManager.Instance.DespawnOscillationBullet ();
		base.Dead (silent);
	}
}
