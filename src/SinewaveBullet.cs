/*
 * Bullet that moves forward by speed each frame while swinging sideways on a sine wave. Its random
 * phase keeps bullets fired together from moving in step.
 */
using UnityEngine;

public class SinewaveBullet : BulletParent {

	private float phase; 
	public float frequency = 2; 
	public float amplitude = 10;

	public override void Awake ()
	{
		base.Awake ();	
	}

	public override void Start ()
	{
		base.Start ();
		if (!firstLoad || startsActive) {
			// A phase between 0 and 1 radian shifts where in the wave each bullet starts.
			phase = Random.Range (0f, 1f);
		}
	}

	public override void Update ()
	{
		if (GameState.isPaused) {
			return;
		}
		
		base.Update (); 
		// With the defaults the sideways step ranges from -10 to 10 per frame, with a period of pi
		// seconds.
		float X = Mathf.Sin (Time.time * frequency + phase) * amplitude; 
		thisTransform.Translate (new Vector3 (X, speed, 0)); 
	}

	public override void Dead (bool silent)
	{
		PoolManager.Instance.DespawnSinewaveBullet ();
		base.Dead (silent);
	}
}
