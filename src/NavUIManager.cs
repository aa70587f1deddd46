/*
 * Runs a navigation bar. Each button handler does nothing when the active scene is already its
 * target; otherwise it plays the snap sound and asks NavigationManager for that scene. Stats,
 * options and quit stay hidden until the saved LevelsBeaten list holds "Level1-5", and the stats
 * and options handlers refuse to act before then. QuitGame saves first and exits the application
 * only inside the save callback.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavUIManager : MonoBehaviour {

    public GameObject statsBtn;
    public GameObject optionsBtn;
    public GameObject quitBtn;

    // Use this for initialization
    void Start () {
		// Checked only once, at Start. If Level1-5 is beaten while this object lives, the buttons
		// stay hidden until the scene loads again.
		if (!GameState.playerStats.LevelsBeaten.Contains("Level1-5"))
        {
            statsBtn.SetActive(false);
            optionsBtn.SetActive(false);
            quitBtn.SetActive(false);
        }
	}

    public void MapBtn()
    {
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Map"))
        {
            return;
        }
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        NavigationManager.NavigateTo("Map", false);
    }

    public void StatsBtn()
    {
        // The second test repeats the Start gate, so this handler does nothing before Level1-5 is
        // beaten even though its button is only hidden.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Stats") || 
            !GameState.playerStats.LevelsBeaten.Contains("Level1-5"))
        {
            return;
        }
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        NavigationManager.NavigateTo("Stats", false);
    }

    public void SkillsBtn()
    {
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Store"))
        {
            return;
        }
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        NavigationManager.NavigateTo("Store", true);
    }
    public void OptionBtn()
    {
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Options") || 
            !GameState.playerStats.LevelsBeaten.Contains("Level1-5"))
        {
            return;
        }
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        NavigationManager.NavigateTo("Options", false);
    }

    public void QuitGame()
    {
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        // The exit sits in the callback, so it waits on whatever SaveState does before calling
        // back.
        GameState.SaveState(() =>
        {
            Debug.Log("Save Complete!");
            Application.Quit();
        });
    }
}
