/*
 * Sets the main camera's background to black when this starts.
 */
using UnityEngine;

public class LoadUI : MonoBehaviour 
{
	void Start()
	{
		Camera.main.backgroundColor = Color.black;
	}
}
