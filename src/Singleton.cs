using UnityEngine;

/// <summary>The game's singleton base, left empty: nothing reads a shared instance.</summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
}
