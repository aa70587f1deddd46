/*
 * Provides debug shortcuts for player progress. GetRich grants five skill points and refreshes the
 * skill-points label. BeatAllLevels marks every listed level as beaten by appending its name to
 * GameState.playerStats.LevelsBeaten.
 */
using UnityEngine;

public class DebugRoom : MonoBehaviour {

	public void GetRich()
	{
		GameState.playerStats.skillPoints += 5;
		// The label is refreshed after the change, so it reads the new total.
		SkillPtsLabel.UpdateSkillPtsLabel();
	}

	public void BeatAllLevels()
	{
		// Names are added without checking whether they are already present. There are 37 entries:
		// eight for world 1, seven for world 2, eight for world 3 and fourteen for world 4, with
		// each world ending in its Boss entry.
		GameState.playerStats.LevelsBeaten.Add("Level1-1");
		GameState.playerStats.LevelsBeaten.Add("Level1-2");
		GameState.playerStats.LevelsBeaten.Add("Level1-3");
		GameState.playerStats.LevelsBeaten.Add("Level1-4");
		GameState.playerStats.LevelsBeaten.Add("Level1-5");
		GameState.playerStats.LevelsBeaten.Add("Level1-6");
		GameState.playerStats.LevelsBeaten.Add("Level1-7");
		GameState.playerStats.LevelsBeaten.Add("Level1-Boss");

		GameState.playerStats.LevelsBeaten.Add("Level2-1");
		GameState.playerStats.LevelsBeaten.Add("Level2-2");
		GameState.playerStats.LevelsBeaten.Add("Level2-3");
		GameState.playerStats.LevelsBeaten.Add("Level2-4");
		GameState.playerStats.LevelsBeaten.Add("Level2-5");
		GameState.playerStats.LevelsBeaten.Add("Level2-6");
		GameState.playerStats.LevelsBeaten.Add("Level2-Boss");

		GameState.playerStats.LevelsBeaten.Add("Level3-1");
		GameState.playerStats.LevelsBeaten.Add("Level3-2");
		GameState.playerStats.LevelsBeaten.Add("Level3-3");
		GameState.playerStats.LevelsBeaten.Add("Level3-4");
		GameState.playerStats.LevelsBeaten.Add("Level3-5");
		GameState.playerStats.LevelsBeaten.Add("Level3-6");
		GameState.playerStats.LevelsBeaten.Add("Level3-7");
		GameState.playerStats.LevelsBeaten.Add("Level3-Boss");

		GameState.playerStats.LevelsBeaten.Add("Level4-1");
		GameState.playerStats.LevelsBeaten.Add("Level4-2");
		GameState.playerStats.LevelsBeaten.Add("Level4-3");
		GameState.playerStats.LevelsBeaten.Add("Level4-4");
		GameState.playerStats.LevelsBeaten.Add("Level4-5");
		GameState.playerStats.LevelsBeaten.Add("Level4-6");
		GameState.playerStats.LevelsBeaten.Add("Level4-7");
		GameState.playerStats.LevelsBeaten.Add("Level4-8");
		GameState.playerStats.LevelsBeaten.Add("Level4-9");
		// World 4 continues past 9 with the letters A to D before its Boss.
		GameState.playerStats.LevelsBeaten.Add("Level4-A");
		GameState.playerStats.LevelsBeaten.Add("Level4-B");
		GameState.playerStats.LevelsBeaten.Add("Level4-C");
		GameState.playerStats.LevelsBeaten.Add("Level4-D");
		GameState.playerStats.LevelsBeaten.Add("Level4-Boss");
	}


}
