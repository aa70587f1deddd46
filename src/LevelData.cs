using UnityEngine;


/// <summary>
/// Per-level settings asset read by UIManager and passed to the waves manager.
/// </summary>
public class LevelData : ScriptableObject
{
    [System.Serializable]
    public enum WinningCondition
    {
        /// <summary>
        /// Assets store these as integers, so renumbering or reordering changes the goal of
        /// existing levels.
        /// </summary>
        kill = 0,
        survive = 1,
        collect = 2,
        waves = 3,
        boss = 4
    }

    [SerializeField]
    public string lvlTitleTxt;
    public string sceneToLoad;

    public string lvlGoalTypeTxt; // Kill all Enemies ------------ Defeat Enemies...
    public string lvlGoalNumberTxt; //The Goal number - this will display Text if it has it  5 Enemies vs.  Surive 99.00 secs

    public int stageNumber;
    public bool dividerLevelBelow;

    //Win Condition Type
    public WinningCondition winCondit;
    
    public int killsToWin;
    
    //Beans to collect
    public int beansToWin;

    //Survival Timer
    public float maxWinTimer;

    public bool dividerWavesBelow;
    //Waves 
    public int wavesToWin;
    public int difficulty;
    public bool useSpawnTimer;
    public float spawnTimer;
    /// <summary>
    /// Inspector reminder text only. No shown code reads it.
    /// </summary>
    public string NOTE1 = "Turn Off Spawn Timer For Waves";
    
}
