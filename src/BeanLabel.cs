/*
 * Shows collected cells on a UILabel, either as fixed "total / cells until skill point" text or as
 * a counter that rises from 0 toward this play's count. The label is static, so UpdateCellsLabel
 * writes to whichever instance started last.
 */
using UnityEngine;

public class BeanLabel : MonoBehaviour {
    public static UILabel lbl;
    private float currentlyDisplayedCells;
    public static string cellsText;
    public bool dontTick;

	// Use this for initialization
	void Start () {
        lbl = this.GetComponent<UILabel>();
        currentlyDisplayedCells = GameState.playerStats.totalBeans;
        cellsText = currentlyDisplayedCells.ToString() + "  /  " + GameState.playerStats.cellsTilSkillPoint.ToString();
        if(dontTick) {
            lbl.text = cellsText;
        } else {
            currentlyDisplayedCells = 0;
            lbl.text = currentlyDisplayedCells.ToString();
        }
    }

    public static void UpdateCellsLabel() {
        cellsText = GameState.playerStats.totalBeans.ToString() + "  /  " + GameState.playerStats.cellsTilSkillPoint.ToString();
        lbl.text = cellsText;
    }

    void Update () {
        if(!dontTick) {
            if((int)currentlyDisplayedCells != UIManager.beansThisPlay) {
                int toGet = UIManager.beansThisPlay;
                // Each frame this closes a deltaTime fraction of the remaining gap. At 60 fps a
                // gap of 100 shrinks by about 1.7, so the count eases in.
                currentlyDisplayedCells = Mathf.Lerp(currentlyDisplayedCells, toGet, Time.deltaTime);
                lbl.text = ((int)currentlyDisplayedCells).ToString();
                // Lerp only approaches its target, so once within 1 the value snaps to the exact
                // count and the check above stops further updates.
                if(Mathf.Abs(toGet - currentlyDisplayedCells) < 1.0f) {
                    currentlyDisplayedCells = toGet;
                    lbl.text = currentlyDisplayedCells.ToString();
                }
            }
        }
    }
}
