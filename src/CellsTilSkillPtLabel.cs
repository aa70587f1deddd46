using System.Collections;
using UnityEngine;

/// <summary>
/// On the level outcome screen: counts this play's cells into the cells toward the next skill
/// point, showing how many are still needed, then saves and shows the outcome buttons.
/// </summary>
public class CellsTilSkillPtLabel : MonoBehaviour {

	public float countTime = 1.5f;

	UILabel lbl;
	UIManager uiManager;

	void Awake() {
		lbl = GetComponent<UILabel>();
		uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
	}

	public void InitiateCountdown() {
		StartCoroutine(Countdown());
	}

	IEnumerator Countdown() {
		PlayerStats stats = GameState.playerStats;
		int cellsThisPlay = UIManager.beansThisPlay;
		float counted = 0f;
		int added = 0;
		do {
			counted = Mathf.MoveTowards(counted, cellsThisPlay, cellsThisPlay / countTime * Time.deltaTime);
			stats.totalBeans += (int)counted - added;
			added = (int)counted;
			// Each time the goal is reached a skill point is earned and the rest carries over.
			while (stats.totalBeans >= stats.cellsTilSkillPoint) {
				stats.totalBeans -= stats.cellsTilSkillPoint;
				stats.skillPoints++;
			}
			lbl.text = (stats.cellsTilSkillPoint - stats.totalBeans).ToString();
			yield return null;
		} while (added < cellsThisPlay);

		GameState.SaveState(uiManager.ShowButtons);
	}
}
