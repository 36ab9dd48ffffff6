using System;
using System.IO;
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
        Player = new Player(output);
        UnityEngine.Random.InitState(7);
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

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
