// The menu scenes: Logo, TitleScreen, Loading, Map, Store, Stats, Options, Win, Debug.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder below is handed to Engine as a delegate, so no scene is built until the engine asks
/// for it by name; Register must run first because it also prepares the shared celebration prefab
/// the Store uses.
/// </summary>
public static class MenuScenes
{
    /// <summary>
    /// Order matters: Map places each level's button at 150 × index − 900 and picks its group by
    /// comparing indices. Level1-1 (index 0) sits at −900, and Level4-Boss, the 37th entry (index
    /// 36), sits at 4500. Each name also names the LevelData asset under Resources/Levels.
    /// </summary>
    public static readonly string[] Levels =
    {
        "Level1-1", "Level1-2", "Level1-3", "Level1-4", "Level1-5", "Level1-6", "Level1-7", "Level1-Boss",
        "Level2-1", "Level2-2", "Level2-3", "Level2-4", "Level2-5", "Level2-6", "Level2-Boss",
        "Level3-1", "Level3-2", "Level3-3", "Level3-4", "Level3-5", "Level3-6", "Level3-7", "Level3-Boss",
        "Level4-1", "Level4-2", "Level4-3", "Level4-4", "Level4-5", "Level4-6",
        "Level4-7", "Level4-8", "Level4-9", "Level4-A", "Level4-B", "Level4-C", "Level4-D", "Level4-Boss",
    };

    // Store prefab: the celebration effect each slot copies.
    static GameObject celeParti;

    public static void Register()
    {
        // Built once here and only referenced by each Store build, so it must exist before any
        // Store scene is made. The ParticleSystem goes on this one object, which every ShopManager
        // is handed.
        celeParti = Kit.Prefab("CeleParti");
        celeParti.AddComponent<ParticleSystem>();

        // The debug builder is the method DebugScene but registers under the scene name "Debug";
        // every other scene name matches its method.
        Engine.RegisterScene("Logo", Logo);
        Engine.RegisterScene("TitleScreen", TitleScreen);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Map", Map);
        Engine.RegisterScene("Store", Store);
        Engine.RegisterScene("Stats", Stats);
        Engine.RegisterScene("Options", Options);
        Engine.RegisterScene("Win", Win);
        Engine.RegisterScene("Debug", DebugScene);
    }

    static void Logo()
    {
        // Unlike the other menus, this one builds no UI root through Common.Basics, only the
        // camera, the logo sprite and the LoadThings call.
        Common.MainCamera();
        var logo = Kit.Make<LogoScreen>("Logo");
        Kit.Sprite("LogoSprite", logo.gameObject, "logo");
        Common.LoadThings();
    }

    static void TitleScreen()
    {
        var root = Common.Basics();
        var title = Kit.Make<TitleScreen>("TitleScreen", root);
        var go = title.gameObject;
        // Only the Continue button is kept on the TitleScreen component. Quit gets no target or
        // method and takes its behaviour from its QuitBtn component.
        title.continueBtn = Kit.Button("ContinueBtn", go, title, "WaitThenContinue", 0, -100);
        Kit.Button("NewGameBtn", go, title, "NewGame", 0, 0);
        Kit.Button("QuitBtn", go, null, null, 0, -200).gameObject.AddComponent<QuitBtn>();

        // Both confirmation panels start hidden and scale in with a tween. Yes on the first opens
        // the second through BringUpReallyScreen, only the second's Yes calls ReallyNewGame, and
        // either No calls OopsNo.
        title.newGameScreen = Kit.Hidden(Kit.Make("NewGameScreen", go));
        Kit.Tween<TweenScale>(title.newGameScreen);
        Kit.Button("NewGameYesBtn", title.newGameScreen, title, "BringUpReallyScreen", -100, 0);
        Kit.Button("NewGameNoBtn", title.newGameScreen, title, "OopsNo", 100, 0);

        title.reallyScreen = Kit.Hidden(Kit.Make("ReallyScreen", go));
        Kit.Tween<TweenScale>(title.reallyScreen);
        Kit.Button("ReallyYesBtn", title.reallyScreen, title, "ReallyNewGame", -100, 0);
        Kit.Button("ReallyNoBtn", title.reallyScreen, title, "OopsNo", 100, 0);

        // The full-screen logo overlay: a tap hides it.
        var logo = Kit.Button("LogoScreen", go, title, "HideLogo");
        title.logoScreen = logo.gameObject;
        // The logo button's own UISprite is the widget handed over for fading; the title particles
        // start hidden.
        title.parentToFade = logo.GetComponent<UISprite>();
        title.titleScreenParti = Kit.Hidden(Kit.Particles("TitleScreenParti", go));
    }

    static void Loading()
    {
        // LoadUI sits on the main camera rather than on a UI object, and the label is fixed text.
        Common.MainCamera().gameObject.AddComponent<LoadUI>();
        var root = Common.UIRoot();
        Kit.Label("LoadingLbl", root, "Loading...");
        Common.LoadThings();
    }

    static void Map()
    {
        var root = Common.Basics();
        var map = Kit.Make<MapUI>("MapUI", root);
        var go = map.gameObject;
        map.selection = Kit.Sprite("Selection", go, "selection");

        // The level description panel; its tween closing ends in DeactivateLevelInfo.
        map.lvlDescContents = Kit.Sprite("LevelInfo", go, "levelInfo").gameObject;
        Kit.OnFinished(Kit.Tween<TweenScale>(map.lvlDescContents), map, "DeactivateLevelInfo");
        map.lvlTitleLbl = Kit.Label("LevelTitleLbl", map.lvlDescContents, "", 0, 100);
        map.lvlGoalTypeLbl = Kit.Label("LevelGoalTypeLbl", map.lvlDescContents, "", 0, 50);
        map.lvlGoalNumberLbl = Kit.Label("LevelGoalNumberLbl", map.lvlDescContents, "", 0, 0);
        map.goBtn = Kit.Button("GoBtn", map.lvlDescContents, map, "GoToSelection", 0, -100);
        Kit.Button("CloseBtn", map.lvlDescContents, map, "HideLevelInfo", 200, 100);

        // The scrolling map: groups of level buttons; all but the first appear when a prerequisite is beaten.
        var scroll = Kit.Make("Scroll", go);
        scroll.AddComponent<UIPanel>();
        scroll.AddComponent<UIScrollView>();
        var grid = Kit.Make("Grid", scroll);
        grid.AddComponent<UICenterOnChild>();
        var first = Kit.Sprite("Group1", grid, "mapStage1").gameObject;
        // Listed in Levels order. A group's name with "Group" swapped for "Level" is its first
        // level (Group1-4 → Level1-4, index 3), and the loop below relies on this order when it
        // takes the last match. The second argument is the level that must be beaten before the
        // group appears.
        map.appearableObjects = new[]
        {
            Group(grid, "Group1-4", "Level1-3"), Group(grid, "Group1-Boss", "Level1-7"),
            Group(grid, "Group2-1", "Level1-Boss"), Group(grid, "Group2-Boss", "Level2-6"),
            Group(grid, "Group3-1", "Level2-Boss"), Group(grid, "Group3-Boss", "Level3-7"),
            Group(grid, "Group4-1", "Level3-Boss"), Group(grid, "Group4-7", "Level4-6"),
        };
        for (int i = 0; i < Levels.Length; i++)
        {
            // A group holds the levels from its own first level (its name) up to the next group's.
            var parent = i < 3 ? first : map.appearableObjects.Last(a => Array.IndexOf(Levels, a.name.Replace("Group", "Level")) <= i).gameObject;
            var button = Kit.Button(Levels[i], parent, map, "SelectThisLevel", 150 * i - 900, 0);
            // A missing asset leaves levelData null; the cast throws only if the asset has another
            // type.
            button.gameObject.AddComponent<LevelBtnInfo>().levelData = (LevelData)Resources.Load("Levels/" + Levels[i]);
            Kit.Particles("Particle", button.gameObject);
        }

        // Popups, hidden by MapUI.Start's rules or by a tap on them.
        map.tutorial1 = Popup("Tutorial1", go);
        map.powersMessage = Popup("PowersMessage", go);
        // Kit.Button gets no target here; the button's behaviour comes from its StoreBtn
        // component.
        Kit.Button("PowersBtn", map.powersMessage).gameObject.AddComponent<StoreBtn>();
        map.powersBG = Kit.Sprite("PowersBG", go, "powersBG").gameObject;

        Kit.Button("DebugBtn", go, map, "GoToDebug", 800, 400);
        // The same counter block is added to Map, Store and Debug, but not to Stats or Options.
        Counters(root);
        Common.NavBar(root, "Map");
    }

    // AppearableObject = {UISprite, AppearableObject(prerequisite), TweenAlpha 0 -> 1 playing when shown}.
    static AppearableObject Group(GameObject parent, string name, string prerequisite)
    {
        var sprite = Kit.Sprite(name, parent, "mapGroup");
        var fade = Kit.Tween<TweenAlpha>(sprite.gameObject, 1f);
        fade.from = 0;
        fade.to = 1;
        var group = sprite.gameObject.AddComponent<AppearableObject>();
        // One prerequisite per group, taken from the second column of the Map table.
        group.levelPrereqSceneNames = new[] { prerequisite };
        return group;
    }

    // A popup a tap closes.
    static GameObject Popup(string name, GameObject parent)
    {
        var popup = Kit.Button(name, parent).gameObject;
        // The popup is its own target, so a tap on it deactivates that same object.
        popup.AddComponent<ClickToDetactivate>().objectToDeactivate = popup;
        return popup;
    }

    // Cells and skill point counters, and the debug cheats (X, C, V keys).
    static void Counters(GameObject root)
    {
        // dontTick is set on the cells label only; the skill point label gets no settings.
        Kit.Label("CellsLbl", root, "", 700, 480).gameObject.AddComponent<BeanLabel>().dontTick = true;
        Kit.Label("SkillPts", root, "", 850, 480).gameObject.AddComponent<SkillPtsLabel>();
        Kit.Make<Money>("Cheats", root).beanBoosterPack = 50;
    }

    static void Store()
    {
        var root = Common.Basics();
        // The manager first: every slot and the buy button look it up by tag in their Awake.
        var shop = Kit.Make<ShopManager>("ShopManager", root);
        shop.gameObject.tag = "ShopManager";
        var go = shop.gameObject;
        // The highlight and the map prompt start hidden. The buy button has no target and gets its
        // behaviour from BuyButton, with the skill point icon as its child.
        shop.purchaseItemHighlight = Kit.Hidden(Kit.Sprite("Highlight", go, "highlight").gameObject);
        shop.buyBtn = Kit.Button("BuyBtn", go, null, null, 600, -300);
        shop.buyBtn.gameObject.AddComponent<BuyButton>();
        shop.buyBtnMoneyIcon = Kit.Sprite("BuyBtnMoneyIcon", shop.buyBtn.gameObject, "skillPoint");
        shop.itemDesc = Kit.Label("ItemDesc", go, "Choose a skill", 600, 0);
        shop.explanation = Kit.Label("Explanation", go, "", 600, -100);
        shop.selectedItemSprite = Kit.Sprite("SelectedItem", go, "", 600, 150);
        // The single prefab object from Register is handed over by reference; nothing is copied
        // here.
        shop.celeParti = celeParti;
        shop.toMap = Kit.Hidden(Kit.Make("ToMapPrompt", go));
        Kit.Button("ToMapBtn", shop.toMap).gameObject.AddComponent<PlayBtn>();

        // The skill tree: StrikeDmg1 in the middle, the other skills in six hex sectors by kind.
        var tree = Kit.Make("SkillTree", go, -300, 0);
        tree.AddComponent<UIPanel>();
        // Placed at the origin and flagged as the starting slot; the name filter below keeps it
        // from getting a second slot.
        Slot(tree, "StrikeDmg1", 0, 0).startingSlot = true;
        // TutSkill is left out of the tree because StoreTutorial loads it separately further down.
        var names = ItemNames().Where(n => n != "StrikeDmg1" && n != "TutSkill").ToList();
        string[][] kinds =
        {
            new[] { "Strike", "Tap" }, new[] { "Barrier", "MaxBarrier", "Powerup" }, new[] { "Bomb", "Stun" },
            new[] { "Orbiter" }, new[] { "Harvester" }, new string[0],
        };
        for (int k = 0; k < 6; k++)
        {
            // Sector 5 takes every name that no earlier prefix list matches. The query is lazy and
            // reads k when foreach runs it, which happens inside this same pass. Enumerating it
            // after the loop would see k = 6 and index past the end of kinds.
            var sector = names.Where(n => k == 5 ? !kinds.Any(ps => ps.Any(n.StartsWith)) : kinds[k].Any(n.StartsWith));
            // a and b count steps along u and v; starting at (1, 0) puts each sector's first skill
            // one step out along u.
            int a = 1, b = 0;
            foreach (var name in sector)
            {
                // Sector k holds a*u(k) + b*u(k+1), filled ring by ring (ring = a + b).
                Vector2 u = Hex(k), v = Hex(k + 1);
                Slot(tree, name, 120 * (a * u.x + b * v.x), 120 * (a * u.y + b * v.y));
                // Trace: (1,0) → (2,0) → (1,1) → (3,0) → (2,1) → (1,2) → (4,0), so ring r holds r
                // skills and stops one step short of r·v, the next sector's first cell in that
                // ring. Sector 0's first three skills land at (120, 0), (240, 0) and (180, 103.9).
                if (a == 1) { a = b + 2; b = 0; } else { a--; b++; }
            }
        }

        var tut = Kit.Make<StoreTutorial>("StoreTutorial", root);
        // Only message1 shows at first; messages 2 and 3 and the direction arrows start hidden.
        tut.tutorialScreens = Kit.Hidden(Kit.Make("TutorialScreens", tut.gameObject));
        Kit.Button("TutorialNextBtn", tut.tutorialScreens, tut, "ShowNextScreen");
        tut.message1 = Kit.Label("Message1", tut.tutorialScreens, "Store tutorial 1/3").gameObject;
        tut.message2 = Kit.Hidden(Kit.Label("Message2", tut.tutorialScreens, "Store tutorial 2/3").gameObject);
        tut.message3 = Kit.Hidden(Kit.Label("Message3", tut.tutorialScreens, "Store tutorial 3/3").gameObject);
        tut.directionArrows = Kit.Hidden(Kit.Sprite("DirectionArrows", tut.gameObject, "arrows").gameObject);
        tut.tutSkill = (InventoryItem)Resources.Load("Items/TutSkill");

        Counters(root);
        Common.NavBar(root, "Store");
    }

    static Vector2 Hex(int k)
    {
        // Unit vector at k × 60°. k = 6 gives the same direction as k = 0, so sector 5's v wraps
        // round to sector 0's u.
        float angle = k * 60 * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }

    // A slot: {ShopSlot, UIButton, UISprite, BoxCollider} with children Icon, SurroundingChecker (r 70, finds the
    // slots 120 away) and SurroundingPieceCollider.
    static ShopSlot Slot(GameObject tree, string itemName, float x, float y)
    {
        var go = Kit.Button(itemName, tree, null, null, x, y).gameObject;
        var slot = go.AddComponent<ShopSlot>();
        // The item asset is loaded by the slot's name; if it is absent, thisItem stays null. The
        // icon uses the same name as its sprite, sized 80 × 80.
        slot.thisItem = (InventoryItem)Resources.Load("Items/" + itemName);
        var icon = Kit.Sprite("Icon", go, itemName);
        icon.width = 80;
        icon.height = 80;
        var checker = Kit.Make<SurroundingChecker>("SurroundingChecker", go).gameObject;
        LevelKit.Circle(checker, 70, true);
        LevelKit.Body(checker, true);
        LevelKit.Circle(Kit.Make("SurroundingPieceCollider", go), 10, false);
        return slot;
    }

    // The skill item names: Resources/Items/*.json (Resources.root is known once something was loaded).
    static string[] ItemNames()
    {
        var items = Path.Combine(Resources.root, "Items");
        // Directory.GetFiles returns files in no set order, so the names are sorted; the tree's
        // layout then depends only on which files exist.
        return Directory.GetFiles(items, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray();
    }

    static void Stats()
    {
        var root = Common.Basics();
        var stats = Kit.Make<StatManager>("StatManager", root);
        stats.statGrid = Kit.Make<UIGrid>("StatGrid", stats.gameObject);
        float y = 400;
        // Every public instance UILabel field of StatManager gets a label named after that field.
        // y is lowered before each use, so the first label sits at 360, the next at 320, and so
        // on.
        foreach (var f in typeof(StatManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(UILabel)) f.SetValue(stats, Kit.Label(f.Name, stats.statGrid.gameObject, "", 0, y -= 40));
        }
        // The back button has no target and relies on its BackButton component, as in the Debug
        // scene.
        Kit.Button("BackBtn", root, null, null, -800, 400).gameObject.AddComponent<BackButton>();
        Common.NavBar(root, "Stats");
    }

    static void Options()
    {
        var root = Common.Basics();
        var options = Kit.Make<OptionsUI>("OptionsUI", root);
        Kit.Label("MusicLbl", options.gameObject, "Music", -300, 100);
        // Each slider is wired to its OptionsUI setter and stored on OptionsUI so that component
        // can reach it.
        options.musicSlider = Kit.Slider("MusicSlider", options.gameObject, 1, options, "SetMusicVolume", 0, 100);
        Kit.Label("SFXLbl", options.gameObject, "Sound effects", -300, -100);
        options.sfxSlider = Kit.Slider("SFXSlider", options.gameObject, 1, options, "SetSFXVolume", 0, -100);
        Common.NavBar(root, "Options");
    }

    static void Win()
    {
        var root = Common.Basics();
        // The black sprite's alpha tween is handed to WinScroll as ta, and the scroll's speed and
        // stopY are set right after.
        var fade = Kit.Tween<TweenAlpha>(Kit.Sprite("Fade", root, "black").gameObject, 1f);
        var credits = Kit.Make<WinScroll>("Credits", root);
        credits.gameObject.AddComponent<UIWidget>();
        credits.ta = fade;
        credits.speed = 2;
        credits.stopY = 1836;
        Kit.Label("CreditsLbl", credits.gameObject, "Credits");
        var win = Kit.Make<WinUI>("WinUI", root);
        // The only button in this scene, and it calls BackToMap on WinUI.
        Kit.Button("MapBtn", win.gameObject, win, "BackToMap", 800, -450);
    }

    static void DebugScene()
    {
        var root = Common.Basics();
        var debug = Kit.Make<DebugRoom>("DebugRoom", root);
        // Both cheat buttons call methods on DebugRoom; the back button works as in Stats.
        Kit.Button("GetRichBtn", debug.gameObject, debug, "GetRich", 0, 100);
        Kit.Button("BeatAllBtn", debug.gameObject, debug, "BeatAllLevels", 0, -100);
        Kit.Button("BackBtn", root, null, null, -800, 400).gameObject.AddComponent<BackButton>();
        Counters(root);
    }
}
