/*
 * Pins this UI object to the tracked enemy's screen position every frame.
 */
using UnityEngine;

public class EnemyHealthBar : MonoBehaviour {
	
	public GameObject enemy;
	
	
	// Update is called once per frame
	void Update () {

        this.transform.localPosition = Camera.main.WorldToScreenPoint(enemy.transform.position);

        // With debug mode on, pressing O spawns a yellow damage number of 77.
        if(Input.GetKeyDown(KeyCode.O) && GameState.playerStats.debugModeOn)
        {
            PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(enemy.transform.position), 77, Color.yellow);
        }
    }
}
