/*
 * Shows a tutorial panel over a paused game and fades it in. OpenTutorialScreen hides the backup
 * label, pauses through UIManager, fills in the text and picture for the chosen Tutorial value and
 * fades the panel in. Closing unpauses the game and leaves the last main instruction showing on
 * the backup label. The picture is copied from one of the frame sprites rather than swapping
 * objects.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {

    // The game object to show and hide
    public GameObject tutPanel;
    // Store references to components on game object
    public UIButton okayBtn;
    public UILabel instructionsTxt;
    public UILabel supportTxt;
    public UISprite tutSprite;
    public TweenAlpha alphaTween;
    // frame images
    public UISprite tapSprite;
    public UISprite barrierSprite;
    public UISprite bombSprite;
    public UISprite hpSprite;
    public UISprite cellSprite;
    public UISprite fuelSprite;
    // Store reference to inputManager
    public TouchManager touchMan;
    // backup instructions keep track of how the controls work
    public UILabel backupInstructions;
    /// <summary>
    /// Holds the instruction text of the screen last set up. It is written at the end of
    /// SetupTutorial and shown on close.
    /// </summary>
    string backupString;

    public TutorialScreen.Tutorial tutorial;

    public UIManager uiMan;

    public void OpenTutorialScreen(Tutorial tut)
    {
        if (backupInstructions.gameObject.activeSelf)
        {
            backupInstructions.gameObject.SetActive(false);
        }

        // Resets the button tint each time the panel opens.
        okayBtn.defaultColor = Color.white;
        uiMan.PauseGame();
        tutPanel.SetActive(true);
        // Text and sprite are set before the fade starts, so the panel never fades in with the
        // previous screen's content.
        SetupTutorial(tut);
        // tween the alpha from 0 to 1
        alphaTween.ResetToBeginning();
        alphaTween.PlayForward();
    }

    void SetupTutorial(Tutorial tut)
    {
        // There is no default case: a value outside these nine leaves the previous text and
        // sprite, and backupString then copies that old text.
        switch (tut)
        {
            case Tutorial.tap:
                instructionsTxt.text = "Tap enemies to protect your base in the center.";
                supportTxt.text = string.Empty;
                SetupSprite(tapSprite);
                break;
            case Tutorial.cells:
                instructionsTxt.text = "Tap to collect cells dropped from defeated enemies.";
                supportTxt.text = "Collect cells to gain skill points.";
                SetupSprite(cellSprite);
                break;
            case Tutorial.barrier:
                instructionsTxt.text = "Swipe to create a barrier and block bullets.";
                supportTxt.text = "Damage will be reflected to the shooter.";
                SetupSprite(barrierSprite);
                break;
            case Tutorial.barrier2:
                instructionsTxt.text = "You can only have 2 barriers active at the same time.";
                supportTxt.text = "Drawing a new one will remove the oldest. A barrier can also collect cells.";
                SetupSprite(barrierSprite);
                break;
            case Tutorial.barrierFuel:
                instructionsTxt.text = "Barrier fuel is displayed by the blue bar in the top right.";
                supportTxt.text = "If you run out, you will need to wait for it to recharge.";
                SetupSprite(fuelSprite);
                break;
            case Tutorial.bomb:
                instructionsTxt.text = "Long press for about one second to drop a bomb.";
                supportTxt.text = "Bombs are unlimited.";
                SetupSprite(bombSprite);
                break;
            case Tutorial.bomb2:
                instructionsTxt.text = "Bullets are immune to bombs.";
                supportTxt.text = "But a bomb can collect cells.";
                SetupSprite(bombSprite);
                break;
            case Tutorial.tapCharge:
                instructionsTxt.text = "The bar at the bottom of the screen is your tap Charge.";
                supportTxt.text = "The higher your charge is, the more damage your tap will do.";
                SetupSprite(tapSprite);
                break;
            case Tutorial.hpBar:
                instructionsTxt.text = "Your life bar is the green bar in the top left.";
                supportTxt.text = "If you run out of life, you lose the level and 60% of cells earned in the level.";
                SetupSprite(hpSprite);
                break;
        }
        backupString = instructionsTxt.text;
    }

    void SetupSprite(UISprite sprite)
    {
        // Size and sprite name are copied from the frame, so each picture shows at its frame's
        // size on a single sprite.
        tutSprite.width = sprite.width;
        tutSprite.height = sprite.height;
        tutSprite.spriteName = sprite.spriteName;
    }

    public void CloseTutorialScreen()
    {
        SFXHelper.PlaySFX(SFX.instance.snap, 0.4f);
        // Set even when the label is already active, so it always shows the text of the screen
        // just closed.
        backupInstructions.text = backupString;
        if (!backupInstructions.gameObject.activeSelf)
        {
            backupInstructions.gameObject.SetActive(true);
        }

        // The panel is hidden before unpausing, so play never resumes under a visible panel.
        tutPanel.SetActive(false);
        uiMan.UnpauseGame();
    }

    [HideInInspector]
    public enum Tutorial
    {
        /// <summary>
        /// Each value has its own case in SetupTutorial.
        /// </summary>
        tap,
        cells,

        barrier,
        barrier2,
        barrierFuel,

        bomb,
        bomb2,

        tapCharge,
        hpBar
    }
}
