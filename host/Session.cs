// The host's core: sets the engine up, registers the scenes, starts the first one and turns typed commands into
// frames and the player's input. Program feeds it standard input; tests feed it lines directly.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Session
{
    /// <summary>
    /// Set only by the quit command; Ended also turns true when the engine itself asks to quit, and
    /// from then on Execute ignores every line.
    /// </summary>
    bool quit;

    public bool Ended { get { return quit || Engine.QuitRequested; } }

    public Session(string dataDir, int seed, Action<string> output = null)
    {
        // The engine is reset before Output is replaced, so each Session starts from a fresh
        // engine.
        Engine.Reset();
        Engine.Output = output ?? Console.WriteLine;
        // The folder is created before it becomes the persistent data path, so anything saved
        // there finds it in place.
        System.IO.Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        // The random generator is seeded before the scenes are registered and the first scene
        // starts, so a given seed makes their random draws repeat from run to run.
        UnityEngine.Random.InitState(seed);
        Common.Register();
        MenuScenes.Register();
        LevelScenes.Register();
        Engine.Start("Logo");
    }

    static void Print(string line)
    {
        Engine.Output(line);
    }

    // Runs one typed command.
    public void Execute(string line)
    {
        // Everything from the first '#' onward is a comment and is dropped.
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        // A null separator list splits on any whitespace, and empty entries are removed, so a
        // blank or comment-only line yields no words and does nothing.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Ended) return;
        var args = words.Skip(1).ToArray();
        float[] n;
        switch (words[0])
        {
            case "wait":
                // The argument is seconds at 60 frames per second, so "wait 0.5" runs 30 frames.
                if (!Numbers(args, 1, out n) || n[0] < 0) break;
                Frames((int)Math.Round(n[0] * 60));
                return;
            case "tap":
                if (!Numbers(args, 2, out n)) break;
                Play(EasyTouch.PlayTap(new Vector2(n[0], n[1])));
                return;
            case "swipe":
                if (!Numbers(args, 4, out n)) break;
                Play(EasyTouch.PlaySwipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])));
                return;
            case "hold":
                if (!Numbers(args, 3, out n) || n[2] < 0) break;
                Play(EasyTouch.PlayHold(new Vector2(n[0], n[1]), n[2]));
                return;
            case "click":
                if (args.Length != 1) break;
                Click(args[0]);
                return;
            case "slide":
                // The slider name is kept as text, and only the second word must be a number.
                if (args.Length != 2 || !Numbers(args.Skip(1).ToArray(), 1, out n)) break;
                Slide(args[0], n[0]);
                return;
            case "key":
                KeyCode key;
                // Numeric strings are refused because Enum.TryParse would accept any integer, even
                // one that names no key. Names match regardless of case.
                if (args.Length != 1 || !Enum.TryParse(args[0], true, out key) || int.TryParse(args[0], out _)) break;
                Engine.PressKey(key);
                // One frame runs after the press so the scene reacts to it before the next
                // command.
                Frames(1);
                return;
            case "show":
                if (args.Length != 0) break;
                Show();
                return;
            case "quit":
                quit = true;
                return;
            default:
                Print("unknown command: " + line.Trim());
                return;
        }
        // Each case that breaks out on bad arguments reaches this line; every valid command
        // returns before it.
        Print("bad command: " + line.Trim());
    }

    static bool Numbers(string[] args, int count, out float[] values)
    {
        // The array is allocated before the count check, so the out value is always set, even when
        // the function returns false.
        values = new float[count];
        if (args.Length != count) return false;
        for (int i = 0; i < count; i++)
        {
            // The invariant culture makes "0.5" parse the same way on any locale. NaN and
            // infinities are rejected along with text that does not parse.
            if (!float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])
                || float.IsNaN(values[i]) || float.IsInfinity(values[i]))
                return false;
        }
        return true;
    }

    static void Frames(int count)
    {
        // Stops early if a frame asks the engine to quit.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    // A gesture player yields once per frame it needs.
    static void Play(IEnumerator gesture)
    {
        while (gesture.MoveNext() && !Engine.QuitRequested) Engine.Frame();
    }

    // The active object of that name; one carrying T first when there are several.
    static GameObject Find<T>(string name) where T : Component
    {
        // Null entries are skipped, names must match exactly, and only objects active in the
        // hierarchy count.
        var found = Engine.SceneObjects.Where(go => go != null && go.name == name && go.activeInHierarchy).ToList();
        // An object carrying T is preferred; otherwise the first match is returned, or null when
        // nothing matches.
        return found.FirstOrDefault(go => go.GetComponent<T>() != null) ?? found.FirstOrDefault();
    }

    static void Click(string name)
    {
        var go = Find<UIButton>(name);
        if (go == null)
        {
            Print("no active object named " + name);
            return;
        }
        // A frame runs whether or not the click was accepted.
        if (!UICamera.Click(go)) Print(name + " is disabled");
        Frames(1);
    }

    static void Slide(string name, float value)
    {
        var go = Find<UISlider>(name);
        // Find can fall back to an object without a UISlider, so the component is checked again
        // here.
        var slider = go == null ? null : go.GetComponent<UISlider>();
        if (slider == null)
        {
            Print("no active slider named " + name);
            return;
        }
        slider.value = value;
        Frames(1);
    }

    static string F(float f)
    {
        // Gives at most three decimals and drops trailing zeros: 0.5 prints "0.5", 2 prints "2",
        // and 1/3 prints "0.333".
        return f.ToString("0.###", CultureInfo.InvariantCulture);
    }

    // What the player sees: scene, labels, buttons, enemies, cells, orbiters and harvesters, the player's progress, the
    // music volume.
    static void Show()
    {
        Print("scene " + Engine.ActiveScene);
        // One snapshot is used for every pass, so output comes grouped by kind in a fixed order.
        var active = Engine.SceneObjects.Where(go => go != null && go.activeInHierarchy).ToList();
        foreach (var go in active)
        {
            var label = go.GetComponent<UILabel>();
            // Newlines are escaped so each label stays on a single output line.
            if (label != null && !string.IsNullOrEmpty(label.text)) Print("label " + go.name + ": " + (label.text ?? "").Replace("\n", "\\n"));
        }
        foreach (var go in active)
        {
            var button = go.GetComponent<UIButton>();
            if (button != null) Print("button " + go.name + (button.isEnabled ? " enabled" : " disabled"));
        }
        foreach (var go in active)
        {
            var slider = go.GetComponent<UISlider>();
            if (slider != null) Print("slider " + go.name + ": " + F(slider.value));
        }
        foreach (var go in active)
        {
            var enemy = go.GetComponent<Enemy>();
            if (enemy == null) continue;
            var p = go.transform.position;
            Print("enemy " + enemy.GetType().Name + " hp " + enemy.hp + "/" + enemy.maxHp
                + " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")");
        }
        // The cells on the field and the player's orbiters and harvesters.
        foreach (var go in active)
        {
            var bean = go.GetComponent<Bean>();
            // Each object prints at most one line here: a cell first, then an orbiter, then a
            // harvester.
            string what = bean != null ? "cell " + bean.value : go.GetComponent<Orbiter>() != null ? "orbiter"
                : go.GetComponent<Harvester>() != null ? "harvester" : null;
            var p = go.transform.position;
            if (what != null) Print(what + " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")");
        }
        var stats = GameState.playerStats;
        // When no player stats exist, the three player lines are skipped.
        if (stats != null)
        {
            Print("player hp " + stats.hp + "/" + stats.maxHp + ", beans " + stats.totalBeans
                + ", skill points " + stats.skillPoints);
            Print("skills: " + string.Join(", ", stats.Skills));
            Print("levels beaten: " + string.Join(", ", stats.LevelsBeaten));
        }
        var music = GameObject.FindGameObjectWithTag("MusicThing");
        if (music != null) Print("music volume " + F(music.GetComponent<AudioSource>().volume));
    }
}
