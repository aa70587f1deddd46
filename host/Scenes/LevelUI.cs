// The level's UI under the UI Root: UIManager with every reference, the HUD, the combo texts, the
// pause, confirm and outcome screens, the tutorial screen and instructions, and the skill lock.
using UnityEngine;

/// <summary>
/// Builds the level UI and keeps the pieces other builders wire in. TouchManager takes tapBar,
/// tapColor and hud, the tutorial is handed the TouchManager, and Splitter2 takes skillLock.
/// </summary>
public class LevelUI
{
    public UIManager uiManager;
    public PlayingHUDManager hud;
    public UISlider tapBar;
    public UISprite tapColor;
    public TutorialScreen tutorial;
    public SkillLockManager skillLock;

    public static LevelUI Build(GameObject uiRoot)
    {
        var ui = new LevelUI();
        // Made first because Hud, Combo, Screens and Tutorial store into uiManager and use it as
        // the click target of their buttons. Calling them before this line would hit a null
        // uiManager.
        var uiManager = ui.uiManager = Kit.Make<UIManager>("UIManager", uiRoot);
        uiManager.gameObject.tag = "UIManager";
        ui.Hud(uiRoot);
        ui.Combo(uiRoot);
        ui.Screens(uiRoot);
        ui.Tutorial(uiRoot);
        ui.SkillLock(uiRoot);
        return ui;
    }

    void Hud(GameObject uiRoot)
    {
        var go = Kit.Make("HUD", uiRoot);
        hud = go.AddComponent<PlayingHUDManager>();

        // Starts full (1) with no onChange handler; the overlay child is tagged so it can be found
        // by tag.
        var hpBar = Kit.Slider("HpBar", go, 1f, null, null, -700, 480);
        Kit.Sprite("HpOverlay", hpBar.gameObject, "hpOverlay").gameObject.tag = "hpOverlay";
        hud.hpBar = hpBar;

        var barrierBar = Kit.Slider("BarrierBar", go, 1f, null, null, 700, 480);
        var overlay = Kit.Sprite("BarrierOverlay", barrierBar.gameObject, "barrierOverlay");
        var fuelFlash = overlay.gameObject.AddComponent<FlashFuelOverlay>();
        // One grey value goes to both the fuel flash and the HUD in a single chained assignment,
        // so the two always match.
        fuelFlash.notEnoughFuelColor = hud.notEnoughFuelColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        hud.barrierBar = barrierBar;
        hud.barrierBarOverlay = overlay;
        hud.flash = fuelFlash;

        // Starts empty (0). Its coloured fill flashes, and its hot spot is given the UI Root.
        tapBar = Kit.Slider("TapBar", go, 0f, null, null, 0, -500);
        tapColor = Kit.Sprite("TapBarColor", tapBar.gameObject, "tapBarFg");
        tapColor.gameObject.AddComponent<FlasherUI>();
        var hotSpot = Kit.Sprite("HotSpot", tapBar.gameObject, "hotSpot");
        hotSpot.gameObject.AddComponent<HotSpot>().panel = uiRoot.GetComponent<UIRoot>();

        // GoalTitle and WinConditNumber start blank and are tagged for lookup.
        Kit.Label("GoalTitle", go, "", 0, 500).gameObject.tag = "GoalTitle";
        var number = Kit.Label("WinConditNumber", go, "", 0, 460);
        number.gameObject.tag = "WinConditNumber";
        // A 1 s bounce from scale 1 to 1.3. It starts disabled so it doesn't play on load, and
        // UIManager holds it as winConditionTween.
        var bounce = Kit.Tween<TweenScale>(number.gameObject, 1f);
        bounce.from = Vector3.one;
        bounce.to = Vector3.one * 1.3f;
        bounce.enabled = false;
        uiManager.winConditionTween = bounce;

        uiManager.announcement = Kit.Label("Announcement", go, "", 0, 200);
        // A 0.5 s fade from opaque to invisible, also disabled until something starts it.
        var fade = Kit.Tween<TweenAlpha>(uiManager.announcement.gameObject, 0.5f);
        fade.from = 1f;
        fade.to = 0f;
        fade.enabled = false;

        var hpLabel = Kit.Label("HpLabel", go, "", 0, -70);
        hpLabel.gameObject.AddComponent<HpLabel>();
        hpLabel.gameObject.AddComponent<PositionUIToFocus>();
        Kit.Label("BarrierFuelLabel", go, "", 700, 440).gameObject.AddComponent<BarrierFuelLabel>();
        // The cell count starts at "0".
        Kit.Label("CellsLbl", go, "0", -700, 440).gameObject.AddComponent<BeanLabel>().dontTick = false;

        // Present and active in every level: PlayingHUDManager hides it unless the scene is a boss level.
        var bossBar = Kit.Slider("BossHPBar", go, 1f, null, null, 0, 400);
        bossBar.gameObject.tag = "BossHPBar";
        var bossOverlay = Kit.Sprite("BossHpBarOverlay", bossBar.gameObject, "bossHpOverlay");
        bossOverlay.gameObject.tag = "BossHpBarOverlay";
        bossOverlay.gameObject.AddComponent<FlasherUI>();

        // The pause button sits top right at (880, 500) and calls ShowPauseScreen.
        var pausePanel = Kit.Make("PausePanel", go, 880, 500);
        Kit.Button("PauseBtn", pausePanel, uiManager, "ShowPauseScreen");
    }

    void Combo(GameObject uiRoot)
    {
        var panel = uiManager.excitementPanel = Kit.Make("ExcitementPanel", uiRoot);

        var damage = Kit.Sprite("ComboDamageText", panel, "comboBg", -600, 250);
        Kit.Tween<TweenAlpha>(damage.gameObject, 0.5f).enabled = false;
        Kit.Tween<TweenPosition>(damage.gameObject, 0.3f).enabled = false;
        var text = damage.gameObject.AddComponent<ComboDamageText>();
        // Kit.Hidden returns the GameObject, so each of the four combo labels is fetched back as a
        // UILabel after being made inactive.
        text.damageLabel = Kit.Hidden(Kit.Label("ComboKills", damage.gameObject, "", 0, 30).gameObject).GetComponent<UILabel>();
        text.damageText = Kit.Hidden(Kit.Label("ComboTimer", damage.gameObject, "", 0, 0).gameObject).GetComponent<UILabel>();
        text.cellsX = Kit.Hidden(Kit.Label("ComboCells", damage.gameObject, "", 0, -30).gameObject).GetComponent<UILabel>();
        text.damageX = Kit.Hidden(Kit.Label("ComboDamage", damage.gameObject, "", 0, -60).gameObject).GetComponent<UILabel>();

        // One label carries three disabled tweens: a 0.2 s fade-in, a 0.5 s fade-out after a 1 s
        // delay, and a 0.5 s rise from y 280 to 320. The two TweenAlpha components sit side by
        // side on the same object.
        var announce = Kit.Label("ComboAnnounce", panel, "", 0, 300);
        var appear = Kit.Tween<TweenAlpha>(announce.gameObject, 0.2f);
        appear.from = 0f;
        appear.to = 1f;
        appear.enabled = false;
        var disappear = Kit.Tween<TweenAlpha>(announce.gameObject, 0.5f);
        disappear.from = 1f;
        disappear.to = 0f;
        disappear.delay = 1f;
        disappear.enabled = false;
        var move = Kit.Tween<TweenPosition>(announce.gameObject, 0.5f);
        move.from = new Vector3(0, 280, 0);
        move.to = new Vector3(0, 320, 0);
        move.enabled = false;
        var controller = announce.gameObject.AddComponent<ComboAnnounceController>();
        controller.good = Color.green;
        controller.bad = Color.red;
    }

    void Screens(GameObject uiRoot)
    {
        // The pause, confirm and outcome screens all start inactive.
        var pause = uiManager.pauseScreen = Kit.Hidden(Kit.Sprite("PauseScreen", uiRoot, "pauseBg").gameObject);
        Kit.Label("PausedLbl", pause, "Paused", 0, 200);
        Kit.Button("ResumeBtn", pause, uiManager, "HidePauseScreen", 0, 60);
        // The pause menu's map button goes through ReallyCheck. The confirm screen's Yes then
        // calls GoBack and No calls NotReally, while Restart replays straight away.
        uiManager.toMapBtn = Kit.Button("MapBtn", pause, uiManager, "ReallyCheck", 0, -60).gameObject;
        Kit.Button("RestartBtn", pause, uiManager, "ReplayLevel", 0, -180);

        var really = uiManager.reallyScreen = Kit.Hidden(Kit.Sprite("ReallyScreen", uiRoot, "reallyBg").gameObject);
        // The confirm screen pops from half size to full in 0.3 s; this tween also starts
        // disabled.
        var pop = Kit.Tween<TweenScale>(really, 0.3f);
        pop.from = Vector3.one * 0.5f;
        pop.to = Vector3.one;
        pop.enabled = false;
        Kit.Label("ReallyLbl", really, "Leave the level?", 0, 100);
        Kit.Button("YesBtn", really, uiManager, "GoBack", -150, -60);
        Kit.Button("NoBtn", really, uiManager, "NotReally", 150, -60);

        var outcome = uiManager.levelOutcomeScreen = Kit.Hidden(Kit.Sprite("LevelOutcomeScreen", uiRoot, "outcomeBg").gameObject);
        uiManager.outcomeText = Kit.Label("OutcomeText", outcome, "", 0, 300);
        uiManager.killsText = Kit.Label("KillsText", outcome, "", 0, 200);
        uiManager.highestComboText = Kit.Label("HighestComboText", outcome, "", 0, 140);
        uiManager.minutesText = Kit.Label("MinutesText", outcome, "", -30, 80);
        uiManager.secondsText = Kit.Label("SecondsText", outcome, "", 30, 80);
        uiManager.cellsTilSkillPtLabel = Kit.Label("CellsTilSkillPt", outcome, "", 0, 0).gameObject.AddComponent<CellsTilSkillPtLabel>();
        // The loss text, the continue button and the retry/back pair all start hidden inside the
        // hidden outcome screen.
        uiManager.cellsLossTxt = Kit.Hidden(Kit.Label("CellsLossTxt", outcome, "60% of cells lost", 0, -60).gameObject);
        uiManager.continueBtn = Kit.Hidden(Kit.Button("ContinueBtn", outcome, uiManager, "WinScreenContinue", 0, -200).gameObject);
        var loseBtns = uiManager.loseBtns = Kit.Hidden(Kit.Make("LoseBtns", outcome, 0, -200));
        Kit.Button("RetryBtn", loseBtns, uiManager, "ReplayLevel", -150, 0);
        uiManager.loseBackBtn = Kit.Button("BackBtn", loseBtns, uiManager, "GoBack", 150, 0).gameObject;
    }

    void Tutorial(GameObject uiRoot)
    {
        // Tagged "Tutorial"; the screen gets uiManager, so it must be built after it.
        var go = Kit.Tagged("TutorialScreen", "Tutorial", uiRoot);
        var tut = tutorial = go.AddComponent<TutorialScreen>();
        tut.uiMan = uiManager;

        // The panel starts hidden and has a disabled 0.3 s fade-in from 0 to 1.
        var panel = tut.tutPanel = Kit.Hidden(Kit.Sprite("TutPanel", go, "tutorialBg").gameObject);
        var fade = tut.alphaTween = Kit.Tween<TweenAlpha>(panel, 0.3f);
        fade.from = 0f;
        fade.to = 1f;
        fade.enabled = false;
        tut.instructionsTxt = Kit.Label("InstructionsTxt", panel, "", 0, 150);
        tut.supportTxt = Kit.Label("SupportTxt", panel, "", 0, 100);
        tut.tutSprite = Kit.Sprite("TutSprite", panel, "", 0, -50);
        tut.okayBtn = Kit.Button("OkayBtn", panel, tut, "CloseTutorialScreen", 0, -250);

        // Six inactive picture frames, sized 300×200 or 400×120.
        tut.tapSprite = Frame(go, "TapFrame", "tutTap", 300, 200);
        tut.barrierSprite = Frame(go, "BarrierFrame", "tutBarrier", 300, 200);
        tut.bombSprite = Frame(go, "BombFrame", "tutBomb", 300, 200);
        tut.hpSprite = Frame(go, "HpFrame", "tutHp", 400, 120);
        tut.cellSprite = Frame(go, "CellFrame", "tutCells", 300, 200);
        tut.fuelSprite = Frame(go, "FuelFrame", "tutFuel", 400, 120);
        // The backup instructions label starts hidden, at the bottom of the screen (y −420).
        tut.backupInstructions = Kit.Hidden(Kit.Label("BackupInstructions", go, "", 0, -420).gameObject).GetComponent<UILabel>();

        // A separate TutorialInstructions object under the UI Root points at the same tutorial
        // screen.
        Kit.Make<TutorialInstructions>("TutorialInstructions", uiRoot).tut = tut;
    }

    // An inactive sprite the tutorial copies its picture and size from.
    static UISprite Frame(GameObject parent, string name, string spriteName, int width, int height)
    {
        var sprite = Kit.Sprite(name, parent, spriteName);
        sprite.width = width;
        sprite.height = height;
        sprite.gameObject.SetActive(false);
        return sprite;
    }

    void SkillLock(GameObject uiRoot)
    {
        // skillLock is set before the notes are made, because LockNote parents each label to
        // skillLock.gameObject.
        skillLock = Kit.Make<SkillLockManager>("SkillLock", uiRoot, 0, 350);
        skillLock.bomb = LockNote("BombOnlyLbl", "Bombs only!");
        skillLock.tap = LockNote("TapOnlyLbl", "Strikes only!");
        skillLock.barrier = LockNote("BarrierOnlyLbl", "Barriers only!");
        skillLock.restored = LockNote("RestoredLbl", "Skills restored!");
    }

    /// <summary>
    /// Each note fades out over 1 s after a 1 s delay, about 2 s from start to gone. It comes back
    /// already inactive, with its tween disabled.
    /// </summary>
    GameObject LockNote(string name, string text)
    {
        var label = Kit.Label(name, skillLock.gameObject, text);
        var fade = Kit.Tween<TweenAlpha>(label.gameObject, 1f);
        fade.from = 1f;
        fade.to = 0f;
        fade.delay = 1f;
        fade.enabled = false;
        return Kit.Hidden(label.gameObject);
    }
}
