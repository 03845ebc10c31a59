using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The DAP ads, end to end through the bridges and the SDK stand-in.</summary>
public class AdsTests
{
    /// <summary>
    /// Console.Out is restored in finally, so an action that throws still leaves the console as it
    /// was; the result is all text written during the action.
    /// </summary>
    static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static AdsManager Ads
    {
        get { return Find<AdsManager>("AdsManager"); }
    }

    [Fact]
    public void StartUp_SdkGetsTheConfig_NotificationLoads_AdsLoadOnTimers()
    {
        string log = Log(() => StartMain());
        Assert.Contains("[DuAdSDK] init " + Ads.cp_configJson + Environment.NewLine, log);
        Assert.StartsWith("{", Ads.cp_configJson);
        Assert.Contains("Notification isSuccessfulView : True, isCallToActionClicked : False", log);
        Run("wait 9.5");
        Assert.True(Ads.isLoadExit);
        Assert.False(Ads.isLoadVideo || Ads.isLoadIntersitial);
        Run("wait 0.5");
        Assert.True(Ads.isLoadVideo && Ads.isLoadIntersitial);
        Assert.NotNull(Ads.GetComponent<DAP.AdHandler>());
    }

    [Fact]
    public void Revive_WatchingTheVideoLetsGoOnContinueTheSameRun()
    {
        StartMain();
        Run("wait 10.1");
        StartRun();
        Jump();
        Jump();
        Die();
        // GoOn before the video was watched does not revive: the revive panel closes and the
        // result panel opens.
        Run("click GoOn", "wait 0.1");
        Assert.True(Shown("RevivePanel") == false && Shown("ResultPanel"));
        Run("click Restart");
        StartRun();
        Jump();
        Jump();
        Die();
        // After the video, AD is disabled and GoOn resumes the same run with its jump count of 2
        // and score of 3 kept.
        Run("click AD", "wait 0.1");
        Assert.False(Find<UnityEngine.UI.Button>("AD").interactable);
        Run("click GoOn", "wait 0.1");
        Assert.True(Shown("UI_Pause"));
        Assert.Equal(2, GlobalData.PlayerJumpCount);
        Assert.Equal("3", Text("GameScore"));
        Assert.Equal("ItemName_EN6", UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel").ItemName.sprite.name);
        StartRun();
        Jump();
        Assert.Equal("6", Text("GameScore"));
        // A second death in that run goes straight to the result panel, so a revive is offered
        // once per run.
        Die();
        Assert.True(Shown("ResultPanel"));
        Assert.False(Shown("RevivePanel"));
    }

    [Fact]
    public void Interstitial_ShownWhenTheResultPanelOpensOnceLoaded()
    {
        StartMain();
        Run("wait 10.1");
        StartRun();
        Die();
        string log = Log(() => Run("click GiveUp", "wait 0.1"));
        Assert.Contains("InterstitialAdPresent", log);
        Assert.False(Ads.isLoadIntersitial);
    }

    [Fact]
    public void Escape_ShowsTheLoadedExitAd_WhoseExitEndsTheApp()
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // A fresh temp file as PLAYERPREFS_FILE keeps the child's saved prefs apart from the
        // test's.
        start.Environment["PLAYERPREFS_FILE"] = Path.GetTempFileName();
        Process example = Process.Start(start);
        example.StandardInput.Write("click CloseAD\nwait 4\nkey escape\nwait 1\nshow\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        Assert.Contains("GetKeyDown Escape", output);
        Assert.Contains("ExitAdExit", output);
        // The show command is never echoed, so the app ended after the exit ad and before reading
        // it.
        Assert.DoesNotContain("> show", output);
    }
}
