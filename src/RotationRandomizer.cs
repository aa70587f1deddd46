/*
 * Gives the object a random z spin each time it is enabled, keeping x and y.
 */
using UnityEngine;

public class RotationRandomizer : MonoBehaviour {
	void OnEnable ()
	{
		float ranSpin = Random.Range (0f, 360f);
		transform.rotation=Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y,ranSpin);
	}
}
