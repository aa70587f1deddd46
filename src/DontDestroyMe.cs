/*
 * Keeps this object across scene loads, marked once in Awake.
 */
using UnityEngine;

public class DontDestroyMe : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
