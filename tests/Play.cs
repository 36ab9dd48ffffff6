using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene with a fresh prefs file, played through the player's commands.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

    public Player Player { get; private set; }

    public Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Restart();
    }

    /// <summary>Starts the game again on the same saved progress.</summary>
    public void Restart()
    {
        // The store's controller is kept in a static field across scenes, as in a running app.
        foreach (var f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        Player = new Player(output);
    }

    public string Do(params string[] commands)
    {
        var sb = output.GetStringBuilder();
        int from = sb.Length;
        foreach (var c in commands)
            Player.Execute(c);
        return sb.ToString(from, sb.Length - from);
    }

    public string Show() => Do("show");

    public SaveState State => SaveManager.Instance.state;

    /// <summary>From the menu into a round, past the tutorial of level 1.</summary>
    public string StartRound()
    {
        Do("click MenuManager.OnClickMenuPlay", "click PreGameManager.OnClickPreGamePlay");
        if (State.playerLevel == 1)
            Do("click GameController.OnClickSkipPlay");
        return Show();
    }

    /// <summary>
    /// A round at level 11 where a plane comes at once rather than after its random delay and
    /// roll; its bomb empties the tank's health.
    /// </summary>
    public static Play AtZeroHealth()
    {
        var play = new Play();
        play.Levels(10);
        play.StartRound();
        EnemySpawn.instance.planeSpawnPercent = 99;
        EnemySpawn.instance.planeSpawned = false;
        Xunit.Assert.True(play.Until(() => TankHealth.instance.currentHealth <= 0, 120));
        return play;
    }

    /// <summary>Raises the level with the game's own key I.</summary>
    public void Levels(int n)
    {
        for (int i = 0; i < n; i++)
            Do("key I");
    }

    /// <summary>Runs the command (default: half a second) until the condition holds, at most so many tries.</summary>
    public bool Until(Func<bool> condition, int tries, string command = "wait 0.5")
    {
        for (int i = 0; i < tries && !condition(); i++)
            Do(command);
        return condition();
    }

    /// <summary>Active objects made at run time whose name starts so.</summary>
    public static int Count(string name) =>
        StandIn.SceneObjects.Count(g => g.activeInHierarchy && StandIn.IsRuntime(g) && g.name.StartsWith(name));

    public static T Find<T>() where T : Component =>
        StandIn.SceneObjects.Select(g => g.GetComponent<T>()).First(c => c != null);

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
