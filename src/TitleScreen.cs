/*
 * Runs the title screen. Awake enables Continue only when a save exists, and a coroutine hides the
 * logo after eight seconds by fading its sprite's alpha to zero. New Game starts at once when
 * there is no save; otherwise it opens a confirm panel and then a second one before starting.
 * Continue loads the save, rebuilds stats and picks the scene from the furthest tutorial level
 * beaten. Quit saves and then returns to the title scene.
 */
using System.Collections;
using UnityEngine;

public class TitleScreen : MonoBehaviour {

    public UIButton continueBtn;
    public GameObject newGameScreen;
    public GameObject reallyScreen;
    public GameObject logoScreen;
    public GameObject titleScreenParti;

    UITweener reallyTween;
    UITweener newGameTweener;

    float fadetime = 0.4f;
    bool fadeLogoScreenTime;
    public UISprite parentToFade;
    Color defaultColor;
    Color fadeColor;
    float tColor;

    void Awake()
    {
        if (GameState.SaveAvailable)
        {
            continueBtn.isEnabled = true;
            continueBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            continueBtn.isEnabled = false;
            continueBtn.SetState(UIButtonColor.State.Disabled, true);
        }
        reallyTween = reallyScreen.GetComponent<UITweener>();
        newGameTweener = newGameScreen.GetComponent<UITweener>();
        defaultColor = parentToFade.color;
        fadeColor = new Color(defaultColor.r, defaultColor.g, defaultColor.b, 0f);
    }

    void Start()
    {
        StartCoroutine(ShowTitle());        
    }

    public void HideLogo()
    {
        // A second call starts another fade coroutine, and both then advance tColor each frame.
        fadeLogoScreenTime = true;
        StartCoroutine(FadeLogoScreen());
        if (!titleScreenParti.activeSelf)
        {
            titleScreenParti.SetActive(true);
        }
    }

    IEnumerator ShowTitle()
    {
        yield return new WaitForSeconds(8f);
        HideLogo();
    }

    IEnumerator FadeLogoScreen()
    {
        while (fadeLogoScreenTime)
        {
            // tColor grows by elapsed time over 0.4 s, so at 60 fps it gains about 0.042 per frame
            // and reaches 1 after roughly 24 frames. Lerp clamps at 1, which lets the equality
            // check below succeed.
            tColor += Time.deltaTime / fadetime;
            parentToFade.color = Color.Lerp(defaultColor, fadeColor, tColor);
            if (parentToFade.color == fadeColor)
            {
                fadeLogoScreenTime = false;
                logoScreen.SetActive(false);
            }
            yield return null;
        }
    }

    public void NewGame()
    {
        // With a save present, the player goes through the confirm panels instead of having stats
        // reset at once.
        if (GameState.SaveAvailable)
        {
            newGameScreen.SetActive(true);
            newGameTweener.ResetToBeginning();
            newGameTweener.PlayForward();
        }
        else
        {
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
            StartNewGame();
        }
    }

    public void BringUpReallyScreen()
    {
        newGameScreen.SetActive(false);
        reallyScreen.SetActive(true);
        reallyTween.ResetToBeginning();
        reallyTween.PlayForward();
    }

    public void ReallyNewGame()
    {
        SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
        StartNewGame();
    }

    public void OopsNo()
    {
        if (newGameScreen.activeSelf)
        {
            newGameScreen.SetActive(false);
        }
        if (reallyScreen.activeSelf)
        {
            reallyScreen.SetActive(false);
        }
    }

    public void StartNewGame()
    {
        GameState.playerStats.gameVersion = GameState.gameVersion;
        GameState.playerStats.SetDefaults();
        GameState.playerStats.ResetStats();
        NavigationManager.NavigateTo("Level1-1", true);
    }

    /// <summary>
    /// Delays Continue by two seconds. Invoke finds the method by its name, so renaming Continue
    /// breaks this.
    /// </summary>
    public void WaitThenContinue()
    {
        Invoke("Continue", 2);
    }

    public void Continue()
    {
        // All follow-up work sits in the callback, so it runs only once LoadState calls back.
        GameState.LoadState(() =>
        {
            GameState.playerStats.SetDefaults();
            GameState.playerStats.ResetStats();
            GameState.playerStats.SetStats();
            ChooseProperContinueScene();
            SFXHelper.PlaySFX(SFX.instance.positive, 0.25f);
        });
    }

    void ChooseProperContinueScene()
    {
        // Checks go from the furthest level down, so the first match wins. With Level1-2 and
        // Level1-3 beaten, the player resumes at Level1-4; with none beaten, at Level1-1; with
        // Level1-4 beaten, at the Map.
        if (GameState.playerStats.LevelsBeaten.Contains("Level1-4"))
        {
            NavigationManager.NavigateTo("Map", true);
            return;
        }
        if (GameState.playerStats.LevelsBeaten.Contains("Level1-3"))
        {
            NavigationManager.NavigateTo("Level1-4", true);
            return;
        }
        if (GameState.playerStats.LevelsBeaten.Contains("Level1-2"))
        {
            NavigationManager.NavigateTo("Level1-3", true);
            return;
        }
        if (GameState.playerStats.LevelsBeaten.Contains("Level1-1"))
        {
            NavigationManager.NavigateTo("Level1-2", true);
            return;
        }          
        NavigationManager.NavigateTo("Level1-1", true);
    }

    public void Quit()
    {
        GameState.SaveState(() =>
        {
            Debug.Log("Save Complete!");
            NavigationManager.NavigateTo("TitleScreen", true);
        });
    }
}
