/*
 * Shows the player's skill points on this object's label. The static reference, set in Start, lets
 * other code refresh the label through UpdateSkillPtsLabel.
 */
using UnityEngine;

public class SkillPtsLabel : MonoBehaviour {

    public static UILabel lbl;

    float currentlyDisplayedSkillPoints;
    
    // Use this for initialization
	void Start () {
        lbl = GetComponent<UILabel>();
        currentlyDisplayedSkillPoints = GameState.playerStats.skillPoints;
        lbl.text = currentlyDisplayedSkillPoints.ToString();
	}

    public static void UpdateSkillPtsLabel()
    {
        lbl.text = GameState.playerStats.skillPoints.ToString();
    }
}
