// The start: loads the Logo scene as Unity would and runs 60 frames a simulated second, fed by one
// typed command a line (wait, tap, key escape, click, slide, open, background, foreground, show).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes.Register fills Engine.Scenes with the builders by name, so it runs before
    /// Engine.Build is asked for "Logo".
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Build("Logo");
        string line;
        // QuitRequested is checked before each read, so a command that requests quit ends the loop
        // at once. ReadLine returning null at the end of input ends it too.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
    }
}

public static class Commands
{
    public static void Execute(string line)
    {
        // RemoveEmptyEntries keeps runs of spaces from making empty words. A blank line, or one
        // whose first word starts with #, returns here without being echoed.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same under any system locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Engine.Frame(tap: true);
                break;
            case "key":
                // Any key name other than escape still runs one frame, with no key pressed.
                Engine.Frame(escape: words[1] == "escape");
                break;
            case "click":
                Button button = Active<Button>(words[1]);
                // The click calls onClick directly, and only for a button that is interactable.
                if (button != null && button.interactable) button.onClick.Invoke();
                else Console.WriteLine("no active button " + words[1]);
                break;
            case "slide":
                Slider slider = Active<Slider>(words[1]);
                // In Unity, setting value raises onValueChanged when the value changes, so the
                // listener attached by Scenes.Bar runs.
                if (slider != null) slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                else Console.WriteLine("no active slider " + words[1]);
                break;
            case "open":
                UI_Manager.OpenUI(words[1]);
                break;
            case "background":
                // Background sends focus loss before pause. Foreground below reverses the order,
                // turning pause off before giving focus.
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "foreground":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded. At 60 frames a second, wait
        // 0.5 gives 30 frames. The loop stops early if a frame requests quit.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    static T Active<T>(string name) where T : Component
    {
        // FindObjectsOfType returns only active objects, so a component on an inactive object is
        // not found. The first match wins among duplicate names, and null comes back when none
        // match.
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => c.name == name);
    }

    static void Show()
    {
        // The bool test skips destroyed panels as well as inactive ones.
        foreach (GameObject panel in Scenes.Panels.Where(p => p && p.activeInHierarchy))
        {
            string texts = string.Join(", ", panel.GetComponentsInChildren<Text>().Select(t => t.name + "=" + t.text));
            Console.WriteLine("panel " + panel.name + (texts.Length > 0 ? ": " + texts : ""));
        }
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>())
        {
            // With no one-shots, LastOrDefault yields a pair whose Key is null, and the
            // last-played part of the line is left out.
            var last = source.oneShots.LastOrDefault();
            Console.WriteLine("audio " + (source.clip != null ? source.clip.name + (source.isPlaying ? " playing" : " stopped") : "effects")
                + " volume " + source.volume + (last.Key != null ? ", last " + last.Key.name + " at " + last.Value : ""));
        }
        GameLogic game = GameLogic._instance;
        if (game)
        {
            Console.WriteLine("player " + game.Player.transform.position + ", state " + game.gameGS + ", jumps " + GlobalData.PlayerJumpCount);
        }
    }
}
