// Pieces every scene holds: the main camera, the NGUI root with its camera, LoadThings with the
// MusicThing prefab, and the nav bar of the menu screens.
using System.Reflection;
using UnityEngine;

public static class Common
{
    // The MusicThing prefab LoadThings instantiates when none exists. Made by Register (once per engine start).
    public static GameObject MusicThing;

    public static void Register()
    {
        MusicThing = Kit.Prefab("MusicThing");
        MusicThing.tag = "MusicThing";
        var source = MusicThing.AddComponent<AudioSource>();
        source.clip = Kit.Clip("music");
        source.volume = 0.592f;
        source.loop = true;
        FillClips(MusicThing.AddComponent<SongSwitcher>());
        MusicThing.AddComponent<DontDestroyMe>();
        FillClips(MusicThing.AddComponent<SFX>());
    }

    // Every AudioClip field left empty gets a blank clip named after the field.
    public static void FillClips(Component c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, Kit.Clip(f.Name));
        }
    }

    public static Camera MainCamera()
    {
        var go = Kit.Tagged("Main Camera", "MainCamera");
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    // `UI Root` [UIRoot] {UIRoot, UIPanel} with its child UICam {Camera, UICamera} (UICamera.mainCamera once enabled).
    public static GameObject UIRoot()
    {
        var root = Kit.Tagged("UI Root", "UIRoot");
        root.AddComponent<UIRoot>();
        root.AddComponent<UIPanel>();
        var cam = Kit.Make("UICam", root);
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
        return root;
    }

    public static LoadThings LoadThings()
    {
        var load = Kit.Make<LoadThings>("LoadThings");
        load.musicThing = MusicThing;
        return load;
    }

    // Main Camera, UI Root and LoadThings; returns the UI Root.
    public static GameObject Basics()
    {
        MainCamera();
        var root = UIRoot();
        LoadThings();
        return root;
    }

    // The nav bar: NavBar {NavUIManager} with MapBtn, StatsBtn, SkillsBtn, OptionsBtn, QuitBtn;
    // current = the scene whose button is selected.
    public static NavUIManager NavBar(GameObject uiRoot, string current)
    {
        var bar = Kit.Make<NavUIManager>("NavBar", uiRoot, 0, -480);
        NavButton(bar, "MapBtn", "Map", "MapBtn", current == "Map", -400);
        bar.statsBtn = NavButton(bar, "StatsBtn", "Stats", "StatsBtn", current == "Stats", -200);
        NavButton(bar, "SkillsBtn", "Skills", "SkillsBtn", current == "Store", 0);
        bar.optionsBtn = NavButton(bar, "OptionsBtn", "Options", "OptionBtn", current == "Options", 200);
        bar.quitBtn = NavButton(bar, "QuitBtn", "Quit", "QuitGame", false, 400);
        return bar;
    }

    // A nav button: {UIButton(normal/hover sprites), NavButtonUI} with children "Sprite" {UISprite} and a label.
    static GameObject NavButton(NavUIManager bar, string name, string text, string method, bool selected, float x)
    {
        var button = Kit.Button(name, bar.gameObject, bar, method, x, 0);
        button.normalSprite = "nav" + text;
        button.hoverSprite = "nav" + text + "Selected";
        Kit.Sprite("Sprite", button.gameObject, "icon" + text);
        Kit.Label(name.Replace("Btn", "Lbl"), button.gameObject, text, 0, -40);
        button.gameObject.AddComponent<NavButtonUI>().thisPageBtnSelected = selected;
        return button.gameObject;
    }
}
