using UnityEngine;

/// <summary>
/// Marker component; Start and Update are empty.
/// </summary>
public class WallAnchor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
