/*
 * Holds scene names set in the inspector, with one entry by default.
 */
using UnityEngine;

public class AppearableObject : MonoBehaviour {
    public string[] levelPrereqSceneNames = new string[1];
}
