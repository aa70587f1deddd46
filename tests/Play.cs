// What every test shares: a fresh data folder, the program started on it as a player would start it, typed commands
// and their output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    public static readonly string[] ToLevel1_4 = { "Level1-1", "Level1-2", "Level1-3", "Level1-4" };
    public static readonly string[] ToLevel1_5 = ToLevel1_4.Concat(new[] { "Level1-5" }).ToArray();

    public static readonly string[] ToLevel1_7 = ToLevel1_5.Concat(new[] { "Level1-6", "Level1-7" }).ToArray();
    public static readonly string[] ToLevel4_4 = ToLevel1_7.Concat(new[] { "Level1-Boss" })
        .Concat(Enumerable.Range(1, 6).Select(i => "Level2-" + i)).Concat(new[] { "Level2-Boss" })
        .Concat(Enumerable.Range(1, 7).Select(i => "Level3-" + i)).Concat(new[] { "Level3-Boss", "Level4-1", "Level4-2", "Level4-3" }).ToArray();

    protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly List<string> output = new List<string>();
    protected Session session;
    // The cells toward the next skill point in the save that Continue writes.
    protected int savedCells;

    public void Dispose()
    {
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    // A new run of the program on the data folder (the game's statics start fresh, as in a new process), past the logo.
    protected void Start()
    {
        GameState.playerStats = new PlayerStats();
        GameState.isPaused = false;
        NavigationManager.previousLocation = null;
        session = new Session(dir, 1, output.Add);
        Do("wait 9");
    }

    // Runs typed commands; returns what they printed.
    protected string Do(params string[] commands)
    {
        int from = output.Count;
        foreach (var c in commands) session.Execute(c);
        return string.Join("\n", output.Skip(from));
    }

    // A new run that continues a save holding these values, written as the game writes its save.
    protected string Continue(int version, int points, string[] beaten, params string[] items)
    {
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(Path.Combine(dir, "playerSave.xml"), SerializationHelper.Serialize(new PlayerSaveState
        {
            GameVersion = version, SkillPoints = points, LevelsBeaten = beaten.ToList(), Inventory = items.ToList(),
            musicVolume = 1, sfxVolume = 0.75f, CellsTilSkillPoint = 400, TotalBeans = savedCells,
        }));
        return Continue();
    }

    // A new run that continues the save in the folder.
    protected string Continue()
    {
        Start();
        return Do("click ContinueBtn", "wait 3");
    }

    protected static bool Active(string name)
    {
        return Engine.SceneObjects.Any(go => go.name == name && go.activeInHierarchy);
    }

    // The positions ("X Y") of the enemies (of a type) `show` lists inside the play area (below the HUD band), as a
    // player sees them.
    protected string[] EnemiesOnScreen(string type = @"\w+")
    {
        return System.Text.RegularExpressions.Regex.Matches(Do("show"), "enemy " + type + @" hp \S+ at \((-?\d+), (-?\d+)\)")
            .Select(m => new { x = int.Parse(m.Groups[1].Value), y = int.Parse(m.Groups[2].Value) })
            .Where(p => p.x >= 0 && p.x <= 1920 && p.y >= 0 && p.y <= 972)
            .Select(p => p.x + " " + p.y).ToArray();
    }

    // Taps the first enemy on screen (of a type) until done or the outcome screen opens, closing the tutorial's prompts.
    protected void Fight(Func<bool> done = null, string type = @"\w+")
    {
        for (int i = 0; i < 1200 && !Active("LevelOutcomeScreen") && (done == null || !done()); i++)
        {
            if (Active("OkayBtn")) Do("click OkayBtn");
            var enemy = EnemiesOnScreen(type).FirstOrDefault();
            Do(enemy == null ? "wait 0.5" : "tap " + enemy, "wait 0.2");
        }
    }

    // The first enemy of a type that `show` lists inside the play area: {hp, x, y}; null when there is none.
    protected int[] EnemyOnScreen(string type)
    {
        return System.Text.RegularExpressions.Regex.Matches(Do("show"), "enemy " + type + @" hp (\d+)/\d+ at \((\d+), (\d+)\)")
            .Select(m => new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) })
            .FirstOrDefault(e => e[1] <= 1920 && e[2] <= 972);
    }

    // The text of a label as `show` prints it ("" when it prints none).
    protected string Label(string name)
    {
        return System.Text.RegularExpressions.Regex.Match(Do("show"), "label " + name + ": (.*)").Groups[1].Value;
    }

    // A new run that continues a save with these levels beaten and items bought, and goes from the Map into a level.
    protected void PlayLevel(string level, string[] beaten, params string[] items)
    {
        Continue(1, 0, beaten, items);
        Do("click " + level, "click GoBtn", "wait 1");
    }

    // The active components of a type in the scene.
    protected static T[] Live<T>() where T : Component
    {
        return Engine.SceneObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    // The damage a strike at this charge does to an enemy, the same roll each time so strikes can be compared.
    protected static int Strike(Enemy enemy, float charge)
    {
        int hp = enemy.hp;
        UnityEngine.Random.InitState(9);
        TouchManager.tapChargeMultiplier = charge;
        enemy.TakeTapDamage();
        return hp - enemy.hp;
    }

    // Brings an enemy down through the strike's own damage.
    protected static void Beat(Enemy enemy)
    {
        for (int i = 0; i < 3000 && enemy.gameObject.activeSelf; i++) enemy.TakeTapDamage();
    }

    // The active components of a type that spawn adds to the scene.
    protected static T[] Spawned<T>(Action spawn) where T : Component
    {
        var before = Live<T>();
        spawn();
        return Live<T>().Except(before).ToArray();
    }
}
