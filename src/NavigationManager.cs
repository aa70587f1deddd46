using UnityEngine.SceneManagement;

/// <summary>
/// Moves between scenes. Most moves go through the Loading scene; the nav bar's Map, Stats and
/// Options tabs switch directly.
/// </summary>
public static class NavigationManager {

	/// <summary>
	/// The scene the last move left from.
	/// </summary>
	public static string previousLocation;

	public static void NavigateTo(string scene, bool throughLoadingScreen) {
		previousLocation = SceneManager.GetActiveScene().name;
		if (throughLoadingScreen) {
			LevelManager.Load(scene);
		} else {
			SceneManager.LoadScene(scene);
		}
	}

	public static void GoBack() {
		NavigateTo(previousLocation, false);
	}

	public static void ReloadLevel() {
		LevelManager.Load(SceneManager.GetActiveScene().name);
	}
}
