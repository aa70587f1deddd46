using UnityEngine;
using UnityEditor;

// Make script executed in Edit mode
[ExecuteInEditMode]
public class AddHealthBarInEditor : MonoBehaviour 
{
	
	/// <summary>
	/// Runs in edit mode every editor update and logs each time.
	/// </summary>
	void Update () 
	{
		Debug.Log("asdf");
	}
}
