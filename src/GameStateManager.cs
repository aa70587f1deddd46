/*
 * Toggles pause by switching Time.timeScale between 1 and 0 and mirroring the state in
 * GameState.isPaused; any other scale is left unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateManager : MonoBehaviour {
    public void PauseGame() {
        if(Time.timeScale == 1.0f) {
            GameState.isPaused = true;
            Time.timeScale = 0.0f;
        } else if(Time.timeScale == 0.0f) {
            GameState.isPaused = false;
            Time.timeScale = 1.0f;
        }
    }
}
