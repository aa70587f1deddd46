using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the player's orbiters and harvesters around the Focus at the start of a level.
/// </summary>
public class ArsenalSpawner : MonoBehaviour {

	/// <summary>
	/// The active beans, kept by Bean's OnEnable/OnDisable. Harvesters pick their targets here.
	/// </summary>
	public static List<Bean> Beans = new List<Bean>();
	/// <summary>
	/// Fraction of each hit on the focus that the orbiters take off (FocusShield). No stat raises
	/// it, so it stays 0.
	/// </summary>
	public static float orbitalDefense;

	public GameObject orbiter;
	public GameObject harvester;
	public float orbitDistance = 150f;

	void Start() {
		int orbiters = GameState.playerStats.totalOrbiters;
		for (int i = 0; i < orbiters; i++) {
			// Spread evenly on a circle around the focus; each one then circles it.
			float angle = i * 2f * Mathf.PI / orbiters;
			Vector3 pos = Focus.focusPos + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * orbitDistance;
			Instantiate(orbiter, pos, Quaternion.identity);
		}

		for (int i = 0; i < GameState.playerStats.totalHarvesters; i++) {
			Instantiate(harvester, Focus.focusPos, Quaternion.identity);
		}
	}
}
