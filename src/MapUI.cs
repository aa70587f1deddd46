/*
 * Runs the level-select map: it unlocks map objects from beaten levels, shows a description panel
 * for the chosen level, and starts that level. A level button click calls SelectThisLevel, which
 * raises OnShowLevelInfo, copies the clicked button's LevelData into strings and labels, and
 * tweens the panel in. HideLevelInfo raises OnHideLevelInfo and reverses the tween, and
 * DeactivateLevelInfo then hides the panel once per hide. GoToSelection saves the chosen title and
 * navigates to the stored scene.
 */
using UnityEngine;

public class MapUI : MonoBehaviour {

	public UISprite selection;
	public GameObject lvlDescContents;
	public GameObject lvlDescPanel;
	public GameObject tutorial1;
	public GameObject powersMessage;
	public GameObject powersBG;


	public UILabel lvlTitleLbl;
	public UILabel lvlGoalTypeLbl;
	public UILabel lvlGoalNumberLbl;
	public UILabel instructionsLbl;

	string lvlTitleString;
	string lvlGoalTypeString;
	string lvlGoalNumberString;

	public UIButton goBtn;
	string goLvl;
	public GameObject possibleSelectParticle;

	/// <summary>
	/// Each entry is shown once any one of its prerequisite scenes is in LevelsBeaten.
	/// </summary>
	public AppearableObject[] appearableObjects = new AppearableObject[5];
	UITweener levelDescTween;
	bool reversePlayStarted; //to be sure that ::DeactivateLevelInfo only performs once per visit to Map

	/// <summary>
	/// LevelBtnInfo subscribes to these to stop its particle while the panel is up and to restore
	/// its state when the panel closes.
	/// </summary>
	public delegate void ShowLevelInfoEvent ();
	public static event ShowLevelInfoEvent OnShowLevelInfo;
	public delegate void HideLevelInfoEvent ();
	public static event HideLevelInfoEvent OnHideLevelInfo;

	void Awake()
	{
		// The panel is switched on before its UITweener is fetched, then switched off below along
		// with the selection sprite, so the map opens with both hidden.
		lvlDescContents.SetActive(true);
		levelDescTween = lvlDescContents.GetComponent<UITweener>();

		if (selection.gameObject.activeSelf)
			selection.gameObject.SetActive(false);
		if (lvlDescContents.activeSelf)
			lvlDescContents.SetActive(false);
	}

	void Start()
	{
		// Every appearable object starts hidden with alpha 0, so one that CheckBeatenLevels
		// re-enables comes back transparent.
		foreach (AppearableObject obj in appearableObjects)
		{
			if (obj.gameObject.activeSelf)
			{
				Color color = obj.gameObject.GetComponent<UISprite>().color;
				obj.gameObject.GetComponent<UISprite>().color = new Color(color.r, color.g, color.b, 0);
				obj.gameObject.SetActive(false);
			}
		}

		CheckBeatenLevels();

		if (GameState.playerStats.Skills.Contains("StrikeDmg1") && powersBG.activeSelf)
			powersBG.SetActive(false);

        // The tutorial stays visible only until Level1-5 is beaten.
        if (GameState.playerStats.LevelsBeaten.Contains("Level1-5") || GameState.playerStats.LevelsBeaten.Contains("Level1-5"))
        {
            if (tutorial1.activeSelf)
                tutorial1.SetActive(false);
        }

        // The powers message is hidden once Level2-1 is beaten, or when the map was reached from
        // the Store.
        if (GameState.playerStats.LevelsBeaten.Contains("Level2-1") || NavigationManager.previousLocation == "Store")
        {
           if (powersMessage.activeSelf)
                powersMessage.SetActive(false);
        }
	}

	public void UpdateLevelDesc()
	{
		lvlTitleLbl.text = lvlTitleString;
		lvlGoalTypeLbl.text = lvlGoalTypeString;
		lvlGoalNumberLbl.text = lvlGoalNumberString;
	}

	public void StoreLevelDesc()
	{
		// Requires the button behind the current click to carry a LevelBtnInfo.
		lvlTitleString = UIButton.current.GetComponent<LevelBtnInfo>().levelData.lvlTitleTxt;
		lvlGoalTypeString = UIButton.current.GetComponent<LevelBtnInfo>().levelData.lvlGoalTypeTxt;
		lvlGoalNumberString = UIButton.current.GetComponent<LevelBtnInfo>().levelData.lvlGoalNumberTxt;
		goLvl = UIButton.current.GetComponent<LevelBtnInfo>().levelData.sceneToLoad;
	}

	public void SelectThisLevel()
	{
		// Raised on every selection, even when the panel is already open and only its text
		// changes.
		if (OnShowLevelInfo != null)
			OnShowLevelInfo();

		SFXHelper.PlaySFX(SFX.instance.pulse, .25f);
		StoreLevelDesc(); 

		// The tween replays only when the panel was closed; picking another level while it is open
		// just rewrites the labels.
		if (!lvlDescContents.activeSelf)
		{
			// Clearing the flag stops a pending DeactivateLevelInfo from hiding the panel that has
			// just reopened.
			reversePlayStarted = false;
			lvlDescContents.SetActive(true);
			levelDescTween.PlayForward();
		}
		UpdateLevelDesc();
	}

	public void HideLevelInfo()
	{
		if (lvlDescContents.activeSelf)
		{
			if (OnHideLevelInfo != null)
				OnHideLevelInfo();

			levelDescTween.PlayReverse();
			reversePlayStarted = true;
		}
	}
	public void DeactivateLevelInfo()
	{
		// Acts only after HideLevelInfo, and the flag reset makes a repeat call do nothing.
		if (reversePlayStarted)
		{
			reversePlayStarted = false;
			lvlDescContents.SetActive(false);
		}
	}

	public void GoToSelection()
	{
		// Stored even when goLvl is null; LevelBtnInfo uses this title to center the map on that
		// button next time.
		GameState.playerStats.LastLevelSelected = lvlTitleString;

		if (goLvl != null)
		{
			SFXHelper.PlaySFX(SFX.instance.loadLevel, .5f);
			NavigationManager.NavigateTo(goLvl, true);
		}
		else
		{
			print("Go to Level is null");
		}
	}

	public void GoToDebug()
	{
		NavigationManager.NavigateTo("Debug", true);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.N) && GameState.playerStats.debugModeOn)
		{
			Debug.Log("N key resets all level progress");
			GameState.playerStats.WipeAllLevelProgress();
		}

		if (Input.GetKeyDown(KeyCode.D) && GameState.playerStats.debugModeOn)
		{
			Debug.Log("D key displays all levels beaten in the log");
			GameState.playerStats.DisplayLevelsBeaten();
		}

		// Every block also accepts P, so one press of P marks all listed levels as beaten at once.
		if ((Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level1-1");
			GameState.playerStats.LevelsBeaten.Add("Level1-2");
			GameState.playerStats.LevelsBeaten.Add("Level1-3");

			CheckBeatenLevels();
		}
		if ((Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level1-4");
			GameState.playerStats.LevelsBeaten.Add("Level1-5");
			GameState.playerStats.LevelsBeaten.Add("Level1-6");
			GameState.playerStats.LevelsBeaten.Add("Level1-7");
			
			CheckBeatenLevels();
		}
		if ((Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level1-Boss");

			CheckBeatenLevels();
		}

		if ((Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level2-1");
			GameState.playerStats.LevelsBeaten.Add("Level2-2");
			GameState.playerStats.LevelsBeaten.Add("Level2-3");
			GameState.playerStats.LevelsBeaten.Add("Level2-4");
			GameState.playerStats.LevelsBeaten.Add("Level2-5");
			GameState.playerStats.LevelsBeaten.Add("Level2-6");
			
			CheckBeatenLevels();
		}
		if ((Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level2-Boss");

			CheckBeatenLevels();
		}

		if ((Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level3-1");
			GameState.playerStats.LevelsBeaten.Add("Level3-2");
			GameState.playerStats.LevelsBeaten.Add("Level3-3");
			GameState.playerStats.LevelsBeaten.Add("Level3-4");
			GameState.playerStats.LevelsBeaten.Add("Level3-5");
			GameState.playerStats.LevelsBeaten.Add("Level3-6");
			GameState.playerStats.LevelsBeaten.Add("Level3-7");
			
			CheckBeatenLevels();
		}
		if ((Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level3-Boss");

			CheckBeatenLevels();
		}

		if ((Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level4-1");
			GameState.playerStats.LevelsBeaten.Add("Level4-2");
			GameState.playerStats.LevelsBeaten.Add("Level4-3");
			GameState.playerStats.LevelsBeaten.Add("Level4-4");
			GameState.playerStats.LevelsBeaten.Add("Level4-5");
			GameState.playerStats.LevelsBeaten.Add("Level4-6");
			
			CheckBeatenLevels();
		}
		if ((Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.P)) && GameState.playerStats.debugModeOn)
		{
			GameState.playerStats.LevelsBeaten.Add("Level4-7");
			GameState.playerStats.LevelsBeaten.Add("Level4-8");
			GameState.playerStats.LevelsBeaten.Add("Level4-9");
			GameState.playerStats.LevelsBeaten.Add("Level4-A");
			GameState.playerStats.LevelsBeaten.Add("Level4-B");
			GameState.playerStats.LevelsBeaten.Add("Level4-C");
			GameState.playerStats.LevelsBeaten.Add("Level4-D");
			GameState.playerStats.LevelsBeaten.Add("Level4-Boss");
			
			CheckBeatenLevels();
		}
	}

	/// <summary>
	/// An object is only ever switched on here, never off, and a single beaten prerequisite is
	/// enough.
	/// </summary>
	void CheckBeatenLevels()
	{
		foreach(AppearableObject obj in appearableObjects)
		{
			for (int i = 0; i < obj.levelPrereqSceneNames.Length; i++)
			{
				if (GameState.playerStats.LevelsBeaten.Contains(obj.levelPrereqSceneNames[i]) && !obj.gameObject.activeSelf)
				{
					obj.gameObject.SetActive(true);
				}
			}
		}
	}
}
