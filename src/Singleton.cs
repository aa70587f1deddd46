using UnityEngine;

/// <summary>
/// Base for a component that keeps one shared instance. A later copy destroys its own GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	public static T Instance { get; private set; }

	protected virtual void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this as T;
	}
}
