/*
 * Drives the in-level tutorials for Level1-1 to Level1-4. Start enables the touch controls that
 * level teaches and opens its first tutorial screen after half a second. In the first three
 * levels, OnEnable subscribes to one Enemy hit event, and counting those hits opens a follow-up
 * screen once a threshold is passed. The instructionsDone flags keep each follow-up from opening
 * twice, and OnDisable removes all three handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class TutorialInstructions : MonoBehaviour
{
    public TutorialScreen tut;

    int lvl1Hits;
    int lvl2Hits;
    int lvl3Hits;
    bool instructionsDone;
    bool instructionsDone2;

    Scene currentScene;

    /// <summary>
    /// Cleared on each enable and set only by the Level1-3 follow-up, so it stays false until the
    /// 31st bomb hit.
    /// </summary>
    public static bool canSummonJets;

    void Awake()
    {
        // Cached in Awake so that OnEnable, which runs before Start, can already compare scenes.
        currentScene = SceneManager.GetActiveScene();
    }

    void OnEnable()
    {
        canSummonJets = false;
        if (currentScene == SceneManager.GetSceneByName("Level1-1"))
        {
            Enemy.theHitEnemyEvent += TallyLvl1Hits;
        }
        if (currentScene == SceneManager.GetSceneByName("Level1-2"))
        {
            Enemy.barrierHitEnemyEvent += TallyLvl2Hits;
        }
        if (currentScene == SceneManager.GetSceneByName("Level1-3"))
        {
            Enemy.bombHitEnemyEvent += TallyLvl3Hits;
        }
    }

    void OnDisable()
    {
        // Removing a handler that was never added leaves a C# event unchanged, so all three are
        // removed whatever the scene.
        Enemy.theHitEnemyEvent -= TallyLvl1Hits;
        Enemy.barrierHitEnemyEvent -= TallyLvl2Hits;
        Enemy.bombHitEnemyEvent -= TallyLvl3Hits;
    }

    // Use this for initialization
    void Start()
    {
        if (currentScene == SceneManager.GetSceneByName("Level1-1"))
        {
            TouchManager.tapDisabled = false;
            TouchManager.barrierDisabled = true;
            TouchManager.bombDisabled = true;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.tap));
        }
        if (currentScene == SceneManager.GetSceneByName("Level1-2"))
        {
            TouchManager.tapDisabled = false;
            TouchManager.barrierDisabled = false;
            TouchManager.bombDisabled = true;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.barrier));
        }
        if (currentScene == SceneManager.GetSceneByName("Level1-3"))
        {
            TouchManager.barrierDisabled = false;
            TouchManager.bombDisabled = false;
            TouchManager.tapDisabled = false;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.bomb));
        }
        if (currentScene == SceneManager.GetSceneByName("Level1-4"))
        {
            TouchManager.barrierDisabled = false;
            TouchManager.bombDisabled = false;
            TouchManager.tapDisabled = false;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.tapCharge));
        }
    }

    IEnumerator WaitBeforeStartingTutorial(TutorialScreen.Tutorial tutor)
    {
        // The half-second delay also applies to each follow-up, so that screen opens just after
        // the hit that triggered it.
        yield return new WaitForSeconds(0.5f);
        tut.OpenTutorialScreen(tutor);
    }

    void TallyLvl1Hits()
    {
        lvl1Hits++;
        // The test is more than 10, so the cells screen opens on the 11th hit.
        if (lvl1Hits > 10 && !instructionsDone)
        {
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.cells));
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
            instructionsDone = true;
        }
    }

    void TallyLvl2Hits()
    {
        lvl2Hits++;
        // Only the 3rd hit passes this test. The 9th hit opens the fuel screen and sets both
        // flags.
        if (lvl2Hits > 2 && lvl2Hits < 4 && !instructionsDone)
        {
            instructionsDone = true;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.barrier2));
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
        }
        if (lvl2Hits > 8 && !instructionsDone2)
        {
            instructionsDone2 = true;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.barrierFuel));
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
            instructionsDone = true;
        }
    }

    void TallyLvl3Hits()
    {
        lvl3Hits++;
        // On the 31st bomb hit, jets are unlocked and the second bomb screen opens.
        if (lvl3Hits > 30 && !instructionsDone)
        {
            canSummonJets = true;
            StartCoroutine(WaitBeforeStartingTutorial(TutorialScreen.Tutorial.bomb2));
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
            instructionsDone = true;
        }
    }    
}
