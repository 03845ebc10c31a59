using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes afresh in this process and drives them with its commands.</summary>
public static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "dap-tests-" + Environment.ProcessId + ".prefs"));
        Scenes.Register();
    }

    public static GameLogic Game
    {
        get { return GameLogic._instance; }
    }

    /// <summary>A new start of the Main scene; the guide counts as done unless asked for.</summary>
    public static void StartMain(bool guideDone = true, bool keepPrefs = false)
    {
        Engine.Reset();
        MessengerInternal.eventTable.Clear();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        if (guideDone) PlayerPrefs.SetInt("NewPlayerGuide", 1);
        GlobalData.hasAppearAD = false;
        Engine.Build("Main");
        Run("wait 0.1");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Execute(command);
    }

    public static void Until(Func<bool> done, float seconds = 20f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
    }

    static PlatformBlock Rising
    {
        get { return Game.Blocks[Game.curBlock].GetComponent<PlatformBlock>(); }
    }

    static bool Rises()
    {
        return Game.gameGS == GameLogic.GameState.GS_BlockMove && Rising.Moving;
    }

    /// <summary>Menu Start, then the intro and the countdown, until the first platform rises.</summary>
    public static void StartRun()
    {
        Run("click Start");
        Until(Rises);
    }

    /// <summary>A timely tap: just below the line; then waits for the next rise or the end.</summary>
    public static void Jump()
    {
        Until(() => Rises() && Rising.transform.position.y >= Game.DeadLine.transform.position.y - 0.15f);
        Run("tap");
        Until(() => Rises() || Game.gameGS == GameLogic.GameState.GS_GameOver);
    }

    /// <summary>No tap: the platform passes the line; waits for the panel after death.</summary>
    public static void Die()
    {
        Until(() => Game.gameGS == GameLogic.GameState.GS_GameOver);
        Run("wait 0.5");
    }

    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => c.name == name);
    }

    public static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        return Scenes.Panels.Any(p => p && p.name == name && p.activeInHierarchy);
    }

    public static AudioManager Audio
    {
        get { return Singleton<AudioManager>.Instance; }
    }

    /// <summary>AudioManager's two sources, music first, as its Awake adds them.</summary>
    public static AudioSource Bgm
    {
        get { return Audio.GetComponentsInChildren<AudioSource>()[0]; }
    }

    public static AudioSource Effects
    {
        get { return Audio.GetComponentsInChildren<AudioSource>()[1]; }
    }
}
