using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed=40;
	[HideInInspector]
	public bool stopRotation=false;
	// Update is called once per frame
	void Update ()
	{
		// Turns about the negative z axis at speed degrees per second; halts while paused or
		// stopped.
		if (!GameState.isPaused && !stopRotation)
			transform.Rotate (Vector3.back * Time.deltaTime*speed);
	}
}
