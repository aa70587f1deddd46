/*
 * Runs one level from start to outcome screen. Awake reads the scene's LevelData and copies the
 * wave settings into SequentialWaves, and Start labels the goal for the level's win condition.
 * Game events (enemy deaths, boss death, cleared waves, shield death) and a per-frame survival
 * timer feed checker methods that update the goal label and, once the goal is met, start the
 * StartWin coroutine; shield death starts LoseTimer instead. Both outcomes end by filling in and
 * showing the outcome screen and sending analytics, while static events broadcast pause, unpause,
 * spawn shutdown, win and music cues, and pausing works through Time.timeScale.
 */
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {
    /// <summary>
    /// C# lets only this class raise these static events, and each raise is null-checked because an
    /// event with no subscribers is null.
    /// </summary>
    public delegate void WinScreenEvent();
    public static event WinScreenEvent OnWin;

    public delegate void WinScreenBeanEvent();
    public static event WinScreenBeanEvent OnWinBeans;

    public delegate void PauseLevelAndGUIEvent();
    public static event PauseLevelAndGUIEvent OnPauseLevelAndGUI;

    public delegate void UnPauseEvent();
    public static event UnPauseEvent OnUnpause;

    public delegate void TurnOffSpawningEvent();
    public static event TurnOffSpawningEvent OnTurnOffSpawning;

    public delegate void WinMusicEvent();
    public static event WinMusicEvent WinMusic;

    public delegate void LoseMusicEvent();
    public static event LoseMusicEvent LoseMusic;

    public delegate void AlmostVictory();
    public static event AlmostVictory OnAlmostVictory;

    public delegate void VictoryImminent();
    public static event VictoryImminent OnVictoryImminent;

    public GameObject pauseScreen;
    public GameObject reallyScreen;
    public GameObject levelOutcomeScreen;
    public GameObject excitementPanel;

    /// <summary>
    /// Starts at 1 so the timeLeft &gt; 0 gate in SurviveTimer passes on the first frame, before it
    /// is computed from maxWinTimer.
    /// </summary>
    [HideInInspector]
    public float timeLeft = 1f;

    bool playerDead = false;
    UILabel winConditNumberLabel;
    UILabel goalLabel;
    UITweener reallyTween;
    float timer = 0;
    Coroutine waveAnnouncement;

    //// These are the connections on the outcome screen

    public GameObject toMapBtn;
    public GameObject loseBackBtn;
    /// <summary>
    /// Static counters for the current play, reset to zero in Start; LoseTimer cuts the bean count,
    /// and both counters go into the analytics events.
    /// </summary>
    public static int beansThisPlay;
    public static int killsThisPlay;

    public UILabel killsText;
    public UILabel highestComboText;
    public UILabel minutesText;
    public UILabel secondsText;
    public UILabel outcomeText;
    public CellsTilSkillPtLabel cellsTilSkillPtLabel;
    public GameObject loseBtns;
    public GameObject cellsLossTxt;
    public GameObject continueBtn;
    float timePlayed;
    /// <summary>
    /// Cleared in Awake and OnDisable, so a new level never starts out marked as won; it also
    /// blocks the pause screen and kill wins once set.
    /// </summary>
    public static bool victory;
    /// <summary>
    /// Assigned only on survive levels; Update calls it each frame while it is non-null.
    /// </summary>
    WinDelegate surviveTimerDelegate;
    /// Logic Variables

    public static int enemyKillsTilVictory;

    /// <summary>
    /// Timer label colours: orange at the 30-second warning, red at the 10-second one.
    /// </summary>
    Color32 orange = new Color32(233, 70, 0, 255);
    Color32 red = new Color32(255, 0, 0, 255);

    public TweenScale winConditionTween;
    LevelData levelData;
    SequentialWaves sequenceWaves;

    public UILabel announcement;
    TweenAlpha announceTween;
    bool halfTimeMessageShown = false;
    FocusShield focusShield;

    public delegate void WinDelegate();
    /// <summary>
    /// Number of the wave being announced; it starts at 1 and rises with each cleared wave while
    /// waves remain.
    /// </summary>
    int waves = 1;
    /// <summary>
    /// Keeps the checkers from starting StartWin a second time; it is cleared only at the end of
    /// that coroutine.
    /// </summary>
    bool startWinRunning;

    /// <summary>
    /// Each lookup expects a tagged object in the scene; if the tag is missing,
    /// FindGameObjectWithTag returns null and the chained GetComponent throws.
    /// </summary>
    void Awake()
    {
        victory = false;
        reallyTween = reallyScreen.GetComponent<UITweener>();
        levelData = GameObject.FindGameObjectWithTag("LevelDataHolder").GetComponent<LevelDataHolder>().levelData;
        winConditNumberLabel = GameObject.FindGameObjectWithTag("WinConditNumber").GetComponent<UILabel>();
        goalLabel = GameObject.FindGameObjectWithTag("GoalTitle").GetComponent<UILabel>();
        sequenceWaves = GameObject.FindGameObjectWithTag("WavesManager").GetComponent<SequentialWaves>();
        focusShield = GameObject.FindGameObjectWithTag("FocusShield").GetComponent<FocusShield>();
        announceTween = announcement.gameObject.GetComponent<TweenAlpha>();
        // Copied in Awake so SequentialWaves holds this level's settings before Start methods run.
        sequenceWaves.wavesToWin = levelData.wavesToWin;
        sequenceWaves.difficulty = levelData.difficulty;
        sequenceWaves.useSpawnTimer = levelData.useSpawnTimer;
        sequenceWaves.spawnTimer = levelData.spawnTimer;
        sequenceWaves.seqWinCond = levelData.winCondit;
    }

    /// <summary>
    /// The kill or boss handler is added only for its own condition, while shield death and wave
    /// clears are always handled; each handler also checks the condition itself.
    /// </summary>
    void OnEnable()
    {
        announcement.text = string.Empty;
        waves = 1;
        halfTimeMessageShown = false;

        if(levelData.winCondit == LevelData.WinningCondition.kill)
        {
            Enemy.theDeadEnemyEvent += CheckKillsToWin;
        }
        else if(levelData.winCondit == LevelData.WinningCondition.boss)
        {
            Enemy.OnBossDeath += BossDefeated;
        }

        FocusShield.OnFocusDeath += StartLose;

        SequentialWaves.OnWaveCleared += CheckWavesToWin;
    }

    /// <summary>
    /// Removes every handler, including ones never added, which C# treats as a no-op; otherwise the
    /// static events would go on calling this manager after it is disabled or destroyed.
    /// </summary>
    void OnDisable ()
    {
        victory = false;
        Enemy.theDeadEnemyEvent -= CheckKillsToWin;
        Enemy.OnBossDeath -= BossDefeated;

        FocusShield.OnFocusDeath -= StartLose;

        SequentialWaves.OnWaveCleared -= CheckWavesToWin;
    }

    void Start()
    {
        beansThisPlay = 0;
        startWinRunning = false;
        SFXHelper.PlaySFX(SFX.instance.levelLoad, 0.1f);
        killsThisPlay = 0;

        // Sets the goal title and starting number for the win condition; survive shows the
        // per-frame timer instead, and boss hides the number label.
        switch (levelData.winCondit)
        {
            case LevelData.WinningCondition.kill:

                goalLabel.text = "Defeat";

                if(levelData != null)
                {
                    enemyKillsTilVictory = levelData.killsToWin;
                }
                else
                {
                    Debug.Log("Level Data is Null");
                }

                // With killsToWin 10, the label starts as "10/10".
                winConditNumberLabel.text = enemyKillsTilVictory + "/" + levelData.killsToWin;
               
                break;
            case LevelData.WinningCondition.survive:
                surviveTimerDelegate = SurviveTimer;
                goalLabel.text = "Survive";
                break;
            case LevelData.WinningCondition.collect:
                goalLabel.text = "Collect";
                winConditNumberLabel.text = levelData.beansToWin.ToString();
                break;
            case LevelData.WinningCondition.waves:
                goalLabel.text = "Waves Left";
                winConditNumberLabel.text = levelData.wavesToWin.ToString();

                // The wave manager may be inactive in the scene, and waves levels need it running;
                // CheckWavesToWin turns it off again after the last wave.
                if(!sequenceWaves.gameObject.activeSelf)
                {
                    sequenceWaves.gameObject.SetActive(true);
                }

                // The handle is kept so CheckWavesToWin can stop this announcement before it
                // starts the next one.
                waveAnnouncement = StartCoroutine(SetAnnouncementText("Wave " + waves, 1f));
                break;
            case LevelData.WinningCondition.boss:
                if(winConditNumberLabel.gameObject.activeSelf)
                {
                    winConditNumberLabel.gameObject.SetActive(false);
                }

                goalLabel.text = "Defeat Boss";
                break;
        } // End of switch

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, levelData.lvlTitleTxt, GameState.playerStats.totalBeans);
        // Restores timeScale to 1 if it was left at 0, and raises OnUnpause for listeners.
        UnpauseGame();
    }

    /// <summary>
    /// Raises OnPauseLevelAndGUI without touching the time scale; it runs before pausing and before
    /// the outcome screen is shown.
    /// </summary>
    public void ClearForModal()
    {
        if(OnPauseLevelAndGUI != null)
        {
            OnPauseLevelAndGUI();
        }
    }

    public void PauseGame()
    {
        // Because of the exact check against 1, pausing does nothing when timeScale has any other
        // value, such as 0 when already paused.
        if (Time.timeScale == 1)
        {
            ClearForModal();
            GameState.isPaused = true;
            Time.timeScale = 0;
        }
    }

    public void UnpauseGame()
    {
        // Time resumes only from exactly 0, but OnUnpause is raised on every call, even when
        // nothing was paused.
        if(Time.timeScale == 0)
        {
            GameState.isPaused = false;
            Time.timeScale = 1;
        }

        if(OnUnpause != null)
        {
            OnUnpause();
        }
    }

    /// <summary>
    /// SetLevelAsBeaten has already added the current scene, so each branch checks the next
    /// tutorial level instead. Example: a first clear of Level1-1 leads to Level1-2, but replaying
    /// Level1-1 after Level1-2 is beaten falls through to Store when skill points are above 0 and
    /// to Map otherwise. Level4-Boss always leads to Win.
    /// </summary>
    public void WinScreenContinue()
    {
        SFXHelper.PlaySFX(SFX.instance.pulse, 0.5f);

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level1-1") && !GameState.playerStats.LevelsBeaten.Contains("Level1-2"))
        {
            NavigationManager.NavigateTo("Level1-2", true);
        }
        else if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level1-2") && !GameState.playerStats.LevelsBeaten.Contains("Level1-3"))
        {
            NavigationManager.NavigateTo("Level1-3", true);
        }
        else if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level1-3") && !GameState.playerStats.LevelsBeaten.Contains("Level1-4"))
        {
            NavigationManager.NavigateTo("Level1-4", true);
        }
        else if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level4-Boss"))
        {
            NavigationManager.NavigateTo("Win", true);
        }
        else if (GameState.playerStats.skillPoints > 0)
        {
            NavigationManager.NavigateTo("Store", true);
        }
        else
        {
            NavigationManager.NavigateTo("Map", true);
        }
    }

    /// <summary>
    /// Unpauses before leaving so the map scene runs at a time scale of 1.
    /// </summary>
    public void GoBack()
    {
        UnpauseGame();
        SFXHelper.PlaySFX(SFX.instance.pulse, 0.25f);
        NavigationManager.NavigateTo("Map", true);
    }

    public void ReplayLevel()
    {
        NavigationManager.ReloadLevel();
    }

    void StartLose ()
    {
        StartCoroutine(LoseTimer());
    }
    /// <summary>
    /// The lose music plays at once, and the outcome screen follows after the delay.
    /// </summary>
    IEnumerator LoseTimer ()
    {
        if(excitementPanel.activeSelf)
        {
            excitementPanel.SetActive(false);
        }


        if (LoseMusic != null)
        {
            LoseMusic();
        }

        // WaitForSeconds counts scaled time, so this delay stalls while timeScale is 0.
        yield return new WaitForSeconds(2.2f);
        // Keeps 40% of this play's beans, with the loss rounded down: 25 beans loses 15 and keeps
        // 10, while 7 loses (int)4.2 = 4 and keeps 3.
        beansThisPlay -= (int)(beansThisPlay * 0.6f);

        
        ClearForModal();
        SetupBasicLabels();
        SetupLossLabels();

        levelOutcomeScreen.SetActive(true);

        cellsTilSkillPtLabel.InitiateCountdown();

        //sends data for Game Analytics & Unity Analytics
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, levelData.lvlTitleTxt, GameState.playerStats.totalBeans);

        UnityEngine.Analytics.Analytics.CustomEvent("LoseLevel", new Dictionary<string, object>
        {
            { "level", SceneManager.GetActiveScene().name },
            { "enemiesDefeated", killsThisPlay},
            { "cells", beansThisPlay},
            { "time", timePlayed},
            { "combo",  ComboDamageText.highestComboDamageThisLevel },
        });
    }

    /// <summary>
    /// The flags are set first so the checkers cannot start another win. The level is marked beaten
    /// before the continue button can read LevelsBeaten, and spawning stops at once. Win, bean and
    /// music events follow after 0.25 seconds, and the outcome screen after 2.75 more, about 3
    /// seconds in all.
    /// </summary>
    public IEnumerator StartWin ()
    {
        startWinRunning = true;
        victory = true;

        SFXHelper.PlaySFX(SFX.instance.victory, 0.25f);

        SetLevelAsBeaten();

        if (OnTurnOffSpawning != null)
        {
            OnTurnOffSpawning();
        }

        yield return new WaitForSeconds(0.25f);

        if (OnWin != null)
        {
            OnWin();
        }

        if (OnWinBeans != null)
        {
            OnWinBeans();
        }

        if (WinMusic != null)
        {
            WinMusic();
        }

        yield return new WaitForSeconds(2.75f);

        ClearForModal();
        SetupBasicLabels();
        SetupVictoryLabels();
        
        levelOutcomeScreen.SetActive(true);
        cellsTilSkillPtLabel.InitiateCountdown();


        //sends data for Game Analytics & Unity Analytics
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, levelData.lvlTitleTxt, GameState.playerStats.totalBeans);  

        UnityEngine.Analytics.Analytics.CustomEvent("WinLevel", new Dictionary<string, object>
        {
            {"level", SceneManager.GetActiveScene().name},
            {"enemiesDefeated", killsThisPlay},
            { "cells", beansThisPlay},
            { "time", timePlayed},
            { "combo",  ComboDamageText.highestComboDamageThisLevel },
        });

        // Cleared only here, so checkers are blocked for the whole sequence; victory stays true
        // afterwards.
        startWinRunning = false;
    }

    /// <summary>
    /// Example: timePlayed 125.7 gives minutes 2 and seconds 5, shown as "02" and "05"; "{00:00}"
    /// is argument 0 with a two-digit, zero-padded format.
    /// </summary>
    void SetupBasicLabels()
    {
        killsText.text = killsThisPlay.ToString();
        highestComboText.text = ComboDamageText.highestComboDamageThisLevel.ToString();

        int minutes = (int)Mathf.Floor(timePlayed / 60);  ;
        int seconds = Mathf.FloorToInt( timePlayed - (minutes * 60));

        minutesText.text = string.Format("{00:00}", (minutes));
        secondsText.text = string.Format("{00:00}", (seconds)); 
    }
    void SetupVictoryLabels()
    {
        outcomeText.text = "Victory!";
    }

    void SetupLossLabels()
    {
        outcomeText.text = "You Lose.";
        cellsLossTxt.SetActive(true);


    }

    /// <summary>
    /// Branches on the static victory flag; after a loss, the back button stays hidden until
    /// Level1-4 is in LevelsBeaten.
    /// </summary>
    public void ShowButtons()
    {
        if(victory)
        {
            continueBtn.SetActive(true);
            continueBtn.GetComponent<UIButton>().defaultColor = Color.white;
        }
        else
        {
            loseBtns.SetActive(true);

            if(!GameState.playerStats.LevelsBeaten.Contains("Level1-4"))
            {
                loseBackBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens only while the player has hp above 0 and no win is under way; the map button stays
    /// hidden until Level1-3 is beaten.
    /// </summary>
    public void ShowPauseScreen()
    {
        if (GameState.playerStats.hp > 0 && !victory)
        {
            SFXHelper.PlaySFX(SFX.instance.pause, 0.5f);

            pauseScreen.SetActive(true);

            if (!GameState.playerStats.LevelsBeaten.Contains("Level1-3"))
            {
               toMapBtn.SetActive(false);
            }

            PauseGame();
        }
            
    }

    public void HidePauseScreen()
    {
        pauseScreen.SetActive(false);
        UnpauseGame();
        SFXHelper.PlaySFX(SFX.instance.pause, 0.25f);
    }

    /// <summary>
    /// Swaps the pause screen for the confirmation screen and replays its tween from the start;
    /// time stays paused, since nothing here unpauses.
    /// </summary>
    public void ReallyCheck()
    {
        SFXHelper.PlaySFX(SFX.instance.pulse, 0.25f);

        pauseScreen.SetActive(false);
        reallyScreen.SetActive(true);
        reallyTween.ResetToBeginning();
        reallyTween.PlayForward();
    }

    /// <summary>
    /// Closes the confirmation and resumes play without reopening the pause screen.
    /// </summary>
    public void NotReally()
    {
        reallyScreen.SetActive(false);
        UnpauseGame();
        SFXHelper.PlaySFX(SFX.instance.pause, 0.25f);
    }

    /// <summary>
    /// Restarts the goal-number scale tween from its beginning; each checker calls it on every
    /// progress event.
    /// </summary>
    void PlayConditionBounce()
    {
        winConditionTween.ResetToBeginning();
        winConditionTween.PlayForward();
    }

    /// <summary>
    /// Plays the alpha tween in reverse, waits the given scaled seconds, then plays it forward. All
    /// calls share one label and tween, so a later call's text can be cut short by an earlier
    /// call's forward play unless that coroutine is stopped.
    /// </summary>
    public IEnumerator SetAnnouncementText(string announce, float time)
    {
        announcement.text = announce;

        announceTween.PlayReverse();
        yield return new WaitForSeconds(time);
        announceTween.PlayForward();
    }

    void CheckKillsToWin ()
    {
        if(levelData.winCondit == LevelData.WinningCondition.kill)
        {
            PlayConditionBounce();

            // The half-way message shows once, when the remaining count is at most half the
            // target: with killsToWin 10 and 5 left, 5 >= 5 shows "5 enemies left".
            if (levelData.killsToWin * 0.5f >= enemyKillsTilVictory && !halfTimeMessageShown)
            {
                StartCoroutine(SetAnnouncementText(enemyKillsTilVictory + " enemies left", 1f));
                halfTimeMessageShown = true;
            }
            if(enemyKillsTilVictory < 0)
            {
                enemyKillsTilVictory = 0;
            }

            // The count is clamped to 0 first, so an overshoot still wins; victory and
            // startWinRunning each block a second win.
            if (enemyKillsTilVictory == 0 && !victory && !startWinRunning)
            {
                StartCoroutine(StartWin());
            }

            if(enemyKillsTilVictory < 0)
            {
                enemyKillsTilVictory = 0;
            }

            // The label shows remaining over target, such as "3/10".
            winConditNumberLabel.text = enemyKillsTilVictory + "/" + levelData.killsToWin;
        }
    }

    /// <summary>
    /// Update calls this each frame through surviveTimerDelegate; Time.deltaTime is scaled, so
    /// paused time does not count, and timeLeft is maxWinTimer minus the time gathered so far.
    /// </summary>
    void SurviveTimer()
    {
        if(levelData.winCondit == LevelData.WinningCondition.survive)
        {
            if(timeLeft > 0)
            {
                timer += Time.deltaTime;
                timeLeft = levelData.maxWinTimer - timer;


                // The 30-second warning applies while timeLeft is between 11 and 31; the
                // isActiveAndEnabled check keeps it from firing again while the looping tween
                // runs, and a red label stays red.
                if(timeLeft < 31 && timeLeft > 11 && !winConditionTween.isActiveAndEnabled)
                {
                    StartCoroutine(SetAnnouncementText("30 seconds left", 1f));

                    if(winConditNumberLabel.color != red)
                    {
                        winConditNumberLabel.color = orange;
                    }

                    winConditionTween.style = TweenScale.Style.Loop;
                    PlayConditionBounce();
                    if(OnAlmostVictory != null)
                    {
                        OnAlmostVictory();
                    }
                }

                // Setting the duration to 0.75 makes this test fail afterwards, so the 10-second
                // block runs once; if the tween's duration starts at 0.75 or less, it never runs.
                if(timeLeft < 11 && winConditionTween.duration > 0.75f)
                {
                    StartCoroutine(SetAnnouncementText("10 seconds left", 1f));
                    winConditNumberLabel.color = red;
                    winConditionTween.duration = 0.75f;
                    if (OnVictoryImminent != null)
                    {
                        OnVictoryImminent();
                    }
                }

                // Switches the bounce from looping to a single play for the final second.
                if(timeLeft <= 1)
                {
                    winConditionTween.style = TweenScale.Style.Once;
                }

                // Example: maxWinTimer 90 and timer 60.5 give timeLeft 29.5, minutes 0 and seconds
                // 29, shown as "0:29"; 75.2 left shows "1:15".
                int minutes = (int)Mathf.Floor(timeLeft / 60);
                int seconds = Mathf.FloorToInt(timeLeft - (minutes * 60));

                winConditNumberLabel.text = string.Format("{0:0}:{1:00}", minutes, seconds);

                // If hp is 0 here, the outer timeLeft > 0 check stops all later updates and no win
                // is started.
                if(timeLeft <= 0 && GameState.playerStats.hp > 0 )
                {
                    timeLeft = 0;
                    winConditNumberLabel.text = "0:00";

                    if(!startWinRunning)
                    {
                        StartCoroutine(StartWin());
                    }
             
                    // Removing the only handler leaves the delegate null, so Update stops calling
                    // it.
                    surviveTimerDelegate -= SurviveTimer;
                }
            }
        }
    }

    /// <summary>
    /// Remaining beans are beansToWin minus beansThisPlay. Example: with 20 to win and 12 collected
    /// the label shows "8", and since 10 &lt;= 12 "8 cells left" shows once; at 0 or less the label
    /// shows "0" and the win starts.
    /// </summary>
    public void CheckCollectToWinState ()
    {
        if(levelData.winCondit == LevelData.WinningCondition.collect)
        {
            PlayConditionBounce();
            int beansToCollect = levelData.beansToWin - beansThisPlay; // using game state

            if (beansToCollect > 0)
            {
                winConditNumberLabel.text = beansToCollect.ToString();

                if(levelData.beansToWin * 0.5 <= beansThisPlay && !halfTimeMessageShown)
                {
                    StartCoroutine(SetAnnouncementText(beansToCollect + " cells left", 1f));
                    halfTimeMessageShown = true;
                }
            }
            else
            {
                winConditNumberLabel.text = "0";

                if (!startWinRunning)
                {
                    StartCoroutine(StartWin());
                }
            }
        }
    }

    void CheckWavesToWin ()
    {
        if (levelData.winCondit == LevelData.WinningCondition.waves)
        {
            PlayConditionBounce();

            // wavesLeft is read from SequentialWaves' static field.
            if(SequentialWaves.wavesLeft > 0)
            {
                waves += 1;

                // Stopping the earlier announcement keeps its delayed forward play from cutting
                // the new text short.
                StopCoroutine(waveAnnouncement);
                waveAnnouncement = StartCoroutine(SetAnnouncementText("Wave " + waves, 1f));

                winConditNumberLabel.text = SequentialWaves.wavesLeft.ToString();
            }
            else
            {
                // After the last wave, the wave manager is switched off before the win starts.
                sequenceWaves.gameObject.SetActive(false);
                winConditNumberLabel.text = "0";

                if (!startWinRunning)
                {
                    StartCoroutine(StartWin());
                }
            }
        }
    }

    void BossDefeated ()
    {
        if(levelData.winCondit == LevelData.WinningCondition.boss)
        {
            PlayConditionBounce();

            if (!startWinRunning)
            {
                StartCoroutine(StartWin());
            }
        }
    }

    /// <summary>
    /// Gathers scaled frame time until victory is set, so paused time is left out.
    /// </summary>
    void TallyTimePlayed ()
    {
        if(!victory)
        {
            timePlayed += Time.deltaTime;
        }
    }

    /// <summary>
    /// Skips the startWinRunning guard, so it can start a second StartWin alongside a running one.
    /// </summary>
    void DebugWin ()
    {
        StartCoroutine(StartWin());
    }

    void Update ()
    {
        TallyTimePlayed();

        if(surviveTimerDelegate != null)
        {
            surviveTimerDelegate();
        }

        if (Input.GetKeyDown(KeyCode.K) && GameState.playerStats.debugModeOn)
        {
            // Subtracting the whole hp brings it to 0 through the shield's own hp path.
            focusShield.AdjustPlayerstatsHp(-GameState.playerStats.hp); // > best for killing player
        }

        if(Input.GetKeyDown(KeyCode.W) && GameState.playerStats.debugModeOn)
        {
            DebugWin();
        }

        if (Input.GetKeyDown(KeyCode.I) && GameState.playerStats.debugModeOn)
        {
            Debug.Log("Invincibility toggled");
            GameState.playerStats.invincible = !GameState.playerStats.invincible;
        }

        // Marks the five tutorial levels beaten, then wins the current level.
        if(Input.GetKeyDown(KeyCode.T) && GameState.playerStats.debugModeOn)
        {
            Debug.Log("Beat Tutorial debug key");
            GameState.playerStats.LevelsBeaten.Add("Level1-1");
            GameState.playerStats.LevelsBeaten.Add("Level1-2");
            GameState.playerStats.LevelsBeaten.Add("Level1-3");
            GameState.playerStats.LevelsBeaten.Add("Level1-4");
            GameState.playerStats.LevelsBeaten.Add("Level1-5");
            DebugWin();
        }
    }

    /// <summary>
    /// The active scene's name is the key that WinScreenContinue, ShowButtons and ShowPauseScreen
    /// look for in LevelsBeaten.
    /// </summary>
    void SetLevelAsBeaten ()
    {
        string levelBeaten = SceneManager.GetActiveScene().name;

        GameState.playerStats.LevelsBeaten.Add(levelBeaten);
    }
}
