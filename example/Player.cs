// The player: runs the scene's frames and turns typed commands into the player's input, printing
// what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads one typed command at a time and drives the loaded scene from it. Execute splits off the
/// command word and hands the rest to one handler. Each handler checks its argument and either
/// prints an error or acts on the scene and then calls StandIn.Run: with Settle, or with the given
/// seconds for wait. Show prints only what is active and visible, and empties StandIn.PlayedSounds,
/// so each show lists only the sounds played since the one before. Quit is set by the quit command
/// or by StandIn.QuitRequested, which is checked after every command.
/// </summary>
public sealed class Player
{
    // Time that runs after each input, so what it started shows on screen.
    const float Settle = 0.1f;

    readonly TextWriter output;
    public Scene Scene { get; }
    public bool Quit { get; private set; }

    public Player(TextWriter output)
    {
        this.output = output;
        // Assigned before Scene.Load and the first Run, so both of them already have the writer
        // when they run.
        StandIn.Output = output;
        Scene = Scene.Load();
        StandIn.Run(0.25f);
    }

    public void Execute(string line)
    {
        // The count of 2 keeps everything after the command word as one argument, so "click Some
        // Name" passes "Some Name".
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line returns here, before Quit is updated from StandIn.
        if (parts.Length == 0)
            return;
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        // Command words match case-sensitively, so "Show" is an unknown command.
        switch (parts[0])
        {
            case "show": Show(); break;
            case "click": Click(arg); break;
            case "tap": Tap(); break;
            case "key": Key(arg); break;
            case "wait": Wait(arg); break;
            case "focus": Focus(arg); break;
            case "quit": Quit = true; break;
            default: Error("unknown command '" + parts[0] + "' (show, click NAME, tap, key NAME, wait SECONDS, focus off|on, quit)"); break;
        }
        // The or-assignment means a quit, once set, is never cleared by a later command.
        Quit |= StandIn.QuitRequested;
    }

    void Error(string message) => output.WriteLine("error: " + message);

    void Show()
    {
        // Screens and names are paired by index, so UIScreens must keep the order of ScreenNames;
        // every active screen is listed.
        var screens = Scene.UI.UIScreens.Select((s, i) => s.activeInHierarchy ? Scene.ScreenNames[i] : null).Where(n => n != null);
        output.WriteLine("screen: " + string.Join(", ", screens));
        var panels = Scene.Panels.Where(p => p.go.activeInHierarchy).Select(p => p.name).ToList();
        if (panels.Count > 0)
            output.WriteLine("panels: " + string.Join(", ", panels));
        // Printed only when not 1, for example 0 while the game is paused.
        if (Time.timeScale != 1)
            output.WriteLine("time scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        var live = StandIn.SceneObjects.Where(g => g.activeInHierarchy).ToList();
        foreach (var g in live)
        {
            var t = g.GetComponent<Text>();
            // Skips any object whose text would not be seen: no Text, a disabled one, empty text,
            // or alpha 0.
            if (t == null || !t.enabled || string.IsNullOrEmpty(t.text) || t.color.a <= 0)
                continue;
            // Rich-text tags such as <b> are removed and line breaks are joined with spaces.
            output.WriteLine("  " + g.name + ": " + Regex.Replace(t.text, "<[^>]*>", string.Empty).Replace("\n", " "));
        }
        if (TankManager.instance != null && TankManager.instance.hitEffect.gameObject.activeInHierarchy && TankManager.instance.hitEffect.color.a > 0.01f)
            output.WriteLine("  TankManager.hitEffect: red flash");
        var buttons = live.Select(g => g.GetComponent<Button>()).Where(b => b != null)
            .Select(b => b.name + (b.interactable ? string.Empty : " [off]"));
        output.WriteLine("buttons: " + string.Join(", ", buttons));
        // Lists only the topmost runtime object of each runtime chain, so a spawned object appears
        // once, without its runtime children.
        var objects = live.Where(g => StandIn.IsRuntime(g) && (g.transform.parent == null || !StandIn.IsRuntime(g.transform.parent.gameObject)))
            .Select(g => g.name.Replace("(Clone)", string.Empty) + " " + Position(g.transform.position)).ToList();
        if (objects.Count > 0)
            output.WriteLine("objects: " + string.Join(", ", objects));
        if (StandIn.PlayedSounds.Count > 0)
            output.WriteLine("sounds: " + string.Join(", ", StandIn.PlayedSounds.GroupBy(s => s.Replace("AudioManager.", string.Empty))
                .Select(s => s.Key + (s.Count() > 1 ? " x" + s.Count() : string.Empty))));
        StandIn.PlayedSounds.Clear();
    }

    /// <summary>
    /// Only x and y are printed, with at most one decimal: (2.0, 7.46) prints "(2, 7.5)".
    /// </summary>
    static string Position(Vector3 p) =>
        string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", p.x, p.y);

    void Click(string name)
    {
        var all = StandIn.SceneObjects.Where(g => g.name == name && g.GetComponent<Button>() != null).ToList();
        var shown = all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).ToList();
        // The checks run in order: no such button, none active, none interactable.
        if (all.Count == 0)
            Error("no button named '" + name + "'");
        else if (shown.Count == 0)
            Error("button '" + name + "' is not on screen");
        else if (!shown.Any(b => b.interactable))
            Error("button '" + name + "' is not interactable");
        else
        {
            // Only the first active interactable match is invoked; later duplicates are ignored.
            shown.First(b => b.interactable).onClick.Invoke();
            StandIn.Run(Settle);
        }
    }

    void Tap()
    {
        // Takes the first pointer-down handler among active objects in scene order; the error text
        // assumes that handler is the play field.
        var field = StandIn.SceneObjects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).OfType<IPointerDownHandler>().FirstOrDefault();
        if (field == null)
        {
            Error("nothing to tap here: the play field shows in game");
            return;
        }
        field.OnPointerDown(new PointerEventData(null));
        StandIn.Run(Settle);
    }

    void Key(string name)
    {
        // Enum.TryParse also accepts numbers such as "32", so the int check rejects them. Names
        // ignore case: "space" works.
        if (!Enum.TryParse(name, true, out KeyCode key) || int.TryParse(name, out _))
        {
            Error("unknown key '" + name + "'");
            return;
        }
        StandIn.PressKey(key);
        StandIn.Run(Settle);
    }

    void Wait(string seconds)
    {
        // Parsed with the invariant culture, so "2.5" works in any locale. A missing argument or a
        // value outside 0 to 3600 gives the usage error.
        if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0 || s > 3600)
        {
            Error("wait takes seconds, e.g. wait 2.5");
            return;
        }
        StandIn.Run(s);
    }

    void Focus(string state)
    {
        // Only lowercase "on" and "off" are accepted.
        if (state != "on" && state != "off")
        {
            Error("focus takes on or off");
            return;
        }
        StandIn.SetFocus(state == "on");
        StandIn.Run(Settle);
    }
}
