/*
 * Runs the store's first-visit tutorial. Start opens the tutorial panel while the player lacks
 * "TutSkill" and shows direction arrows until Level1-Boss is beaten. ShowNextScreen steps through
 * three messages with screenNumber. On the last press it grants the tutorial skill, rebuilds stats
 * and hides the panel.
 */
using UnityEngine;

public class StoreTutorial : MonoBehaviour {

    public GameObject tutorialScreens;
    public GameObject message1;
    public GameObject message2;
    public GameObject message3;
    public GameObject directionArrows;
    public InventoryItem tutSkill;

    /// <summary>
    /// Starts at 2 because message1 shows first. Each press moves 2 to 3 and then 3 to 4, and any
    /// other value does nothing.
    /// </summary>
    int screenNumber = 2;

	// Use this for initialization
	void Start ()
    {
        if (!GameState.playerStats.Skills.Contains("TutSkill"))
        {
            tutorialScreens.SetActive(true);
        }
        if (!GameState.playerStats.LevelsBeaten.Contains("Level1-Boss"))
        {
            directionArrows.SetActive(true);
        }
	}

    public void ShowNextScreen()
    {
        switch (screenNumber)
        {
            case 2:
                message1.SetActive(false);
                message2.SetActive(true);
                screenNumber = 3;
                break;
            case 3:
                message2.SetActive(false);
                message3.SetActive(true);
                screenNumber = 4;
                break;
            // The tutorial skill is owned at once, as a purchase is, so the panel does not open
            // again.
            case 4:
                GameState.playerStats.AddinventoryItem(tutSkill);
                GameState.playerStats.ResetStats();
                GameState.playerStats.SetStats();
                tutorialScreens.SetActive(false);
                break;
            default:
                break;
        }
    }
}
