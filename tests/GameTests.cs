/*
 * Plays the example's scenes through the Play helpers and checks game state, UI text, saved
 * PlayerPrefs and sound, with one behaviour per test. Most tests begin with StartMain and
 * StartRun, then drive play with Jump, Die, Until and Run, which takes text commands such as
 * click, wait, slide, open, tap, background and foreground. Results are read from statics such as
 * Game, GlobalData, Audio and PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The game, played through the example's scenes.</summary>
public class GameTests
{
    [Fact]
    public void Launch_ClosingTheAdShowsTheLogoThenLoadsMain()
    {
        // Starts at the Logo scene instead of StartMain, so the launch ad and the logo come first.
        Engine.Reset();
        Engine.Build("Logo");
        Run("click CloseAD");
        Assert.True(Shown("LogoPanel"));
        // The logo stays about one second: it is still shown right after the ad closes and gone
        // 1.1 s later.
        Run("wait 1.1");
        Assert.False(Shown("LogoPanel"));
        Assert.True(Shown("UI_StartMenu"));
        Assert.False(Game.gameObject.activeSelf);
    }

    [Fact]
    public void StartMenu_StartsARun_AndAStartAfterMainMenuResetsIt()
    {
        StartMain();
        Run("click Start", "wait 0.2");
        Assert.Equal(GameLogic.GameState.GS_StartAni, Game.gameGS);
        // With precision 1 both numbers are rounded to one decimal before comparing, so 9.04
        // passes as 9.0 and 9.06 fails as 9.1. Block 0 starts high for the intro and sits near -4
        // once the run begins.
        Assert.Equal(9f, Game.Blocks[0].position.y, 1);
        Run("wait 2.5");
        Assert.True(Shown("UI_Pause"));
        Assert.Equal("3", Text("CountDown"));
        StartRun();
        Assert.Equal(-4f, Game.Blocks[0].position.y, 0);
        Jump();
        Die();
        Run("click GiveUp", "click MainMenu");
        Assert.True(Shown("UI_StartMenu"));
        Assert.False(Game.gameObject.activeSelf);
        // A run started after returning to the menu begins fresh, with jumps, score and current
        // block back at zero.
        StartRun();
        Assert.Equal(0, GlobalData.PlayerJumpCount);
        Assert.Equal("0", Text("GameScore"));
        Assert.Equal(0, Game.curBlock);
        // The UI_AD_Result entry must hold one delegate, so the second run must not subscribe its
        // handler again on top of the first.
        Assert.Single(MessengerInternal.eventTable["UI_AD_Result"].GetInvocationList());
    }

    [Fact]
    public void Jumps_LandOnTheNextPlatform_CameraFollows_SceneryLoops()
    {
        StartMain();
        StartRun();
        Jump();
        // Each jump advances 2 units in x, the next platform is placed 2 beyond the current one
        // and the camera trails the player by 2; ten jumps end at x = 20.
        Assert.Equal(2f, Game.Player.transform.position.x, 1);
        Assert.Equal(1, Game.curBlock);
        Assert.Equal(Game.Blocks[1].position.x + 2, Game.Blocks[2].position.x, 2);
        Assert.Equal(Game.Player.transform.position.x - 2, Game.GameCamera.transform.position.x, 1);
        for (int i = 0; i < 9; i++) Jump();
        Assert.Equal(GameLogic.GameState.GS_BlockMove, Game.gameGS);
        Assert.Equal(20f, Game.Player.transform.position.x, 1);
        // By then the looping scenery has moved on, and the current piece is Scene1 at x 48.
        Assert.Equal(48f, SceneLooper._instance.curScene.localPosition.x);
        Assert.Equal("Scene1", SceneLooper._instance.curScene.name);
    }

    [Fact]
    public void Stars_ScoreJumpCountPlusOne_AndBestIsSavedAtOnce()
    {
        StartMain();
        StartRun();
        Jump();
        Jump();
        // In these tests the n-th jump adds n, so one, two and three jumps give totals 1, 3 and 6,
        // and the second shows +2. History is saved as soon as it is beaten.
        Assert.Equal("3", Text("GameScore"));
        Assert.Equal("+2", Text("PlusScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("History"));
        Assert.NotNull(Find<Transform>("NewRecord"));
    }

    [Fact]
    public void Death_ShowsReviveOnce_DecliningShowsScoreAndBest()
    {
        StartMain();
        // Set after StartMain so the stored best of 10 stays above this run's 3; the result shows
        // both and saves Score as 3.
        PlayerPrefs.SetInt("History", 10);
        StartRun();
        Jump();
        Jump();
        Die();
        Assert.True(Game.deathEffect.activeSelf);
        Assert.True(Shown("RevivePanel"));
        Run("click GiveUp", "wait 0.1");
        Assert.True(Shown("ResultPanel"));
        Assert.Equal("3", Text("CurScore"));
        Assert.Equal("10", Text("BestScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
    }

    static void ForceItem(int index)
    {
        // Only the rate at index is non-zero, so every roll lands on it (5 is past all bounds).
        Game.itemDisplayRate = Enumerable.Range(0, 5).Select(i => i == index ? 100f : 0f).ToList();
    }

    [Fact]
    public void Items_RollEveryItemAppearPlatform_ApplyShowTipAndExpire()
    {
        StartMain();
        ForceItem(0);
        StartRun();
        // The forced item shows on the platform reached after five jumps. Landing the sixth
        // applies it, with BlockMoveTime at 1.5, and five more jumps end it, back to 1.
        for (int i = 0; i < 5; i++) Jump();
        Assert.True(Game.Blocks[Game.curBlock].GetComponent<PlatformBlock>().ItemBlock.gameObject.activeSelf);
        Jump();
        Assert.Equal(1.5f, GlobalData.BlockMoveTime);
        Assert.True(GlobalData.EffectItems.ContainsKey(0));
        UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        Assert.Equal("ItemName_EN0", panel.ItemName.sprite.name);
        for (int i = 0; i < 5; i++) Jump();
        Assert.Equal(1f, GlobalData.BlockMoveTime, 3);
        Assert.Empty(GlobalData.EffectItems);
    }

    [Fact]
    public void ScoreItem_MultipliesTheStarScore_TruncatingTheProduct()
    {
        StartMain();
        ForceItem(3);
        StartRun();
        // With item 3 the ratio becomes 1.5. The seventh jump is worth 7, and 7 × 1.5 = 10.5 is
        // truncated, so the score grows by 10.
        for (int i = 0; i < 6; i++) Jump();
        Assert.Equal(1.5f, GlobalData.ScoreRaito);
        int before = int.Parse(Text("GameScore"));
        Jump();
        Assert.Equal(10, int.Parse(Text("GameScore")) - before);
    }

    [Fact]
    public void Spring_LiftsPlatformPlayerAndLine_CappedAtTheLineStart()
    {
        StartMain();
        ForceItem(1);
        StartRun();
        for (int i = 0; i < 5; i++) Jump();
        float lineBefore = Game.DeadLine.transform.position.y;
        Jump();
        // The dead line rises but stops at its starting height; the player ends one unit above it
        // and play resumes.
        Run("wait 0.3");
        Assert.False(Game.springItem.gameObject.activeSelf);
        Assert.Equal(Game.DeadLineBeginPos.y, Game.DeadLine.transform.position.y, 2);
        Assert.True(Game.DeadLine.transform.position.y > lineBefore);
        Assert.Equal(Game.DeadLine.transform.position.y + 1, Game.Player.transform.position.y, 1);
        Assert.Equal(GameLogic.GameState.GS_BlockMove, Game.gameGS);
    }

    [Fact]
    public void Stone_FallsOnTheLine_AndDropsPlayerPlatformAndLine()
    {
        StartMain();
        // With index 5 every rate is zero, and this test expects the stone to come instead of an
        // item.
        ForceItem(5);
        StartRun();
        for (int i = 0; i < 5; i++) Jump();
        Jump();
        Assert.Equal(GameLogic.GameState.GS_BlockMove, Game.gameGS);
        // The three platforms are reused in turn, so (curBlock + 2) % 3 is the one before the
        // current: curBlock 0 gives 2, and curBlock 1 gives 0.
        Transform landed = Game.Blocks[(Game.curBlock + 2) % 3];
        Assert.Equal(landed.position.y, Game.DeadLine.transform.position.y, 2);
        Assert.True(landed.position.y < -2f);
        Assert.Equal(landed.position.y + 1, Game.Player.transform.position.y, 1);
        Assert.False(Game.stone.activeSelf);
    }

    [Fact]
    public void Pause_BackgroundPauses_ForegroundOpensPanel_ContinueCountsDown()
    {
        StartMain();
        StartRun();
        // Going to the background and back pauses the game: time scale 0, blocks frozen and the
        // pause panel open. Continue runs a countdown that is still shown at 2 s and gone by 3.1
        // s.
        Run("wait 0.1", "background", "foreground", "wait 1");
        float y = Game.Blocks[0].position.y;
        Run("wait 1");
        Assert.Equal(y, Game.Blocks[0].position.y);
        Assert.True(Shown("UI_Pause"));
        Assert.Equal(0f, Time.timeScale);
        Run("click Continue", "wait 2");
        Assert.True(Shown("UI_Pause"));
        Run("wait 1.1");
        Assert.False(Shown("UI_Pause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Blocks[0].position.y > y);
    }

    [Fact]
    public void ResultPanel_ShareKeepsIt_RestartBeginsANewRun()
    {
        StartMain();
        StartRun();
        Die();
        Run("click GiveUp", "click Share");
        Assert.True(Shown("ResultPanel"));
        Run("click Restart", "wait 0.1");
        Assert.False(Shown("ResultPanel"));
        Assert.Equal(GameLogic.GameState.GS_StartAni, Game.gameGS);
        Assert.Equal(0, GlobalData.PlayerJumpCount);
    }

    [Fact]
    public void Settings_SlidersAndButtonsSetVolumes_KeptForTheNextStart()
    {
        StartMain();
        Run("click Setting");
        Assert.True(Shown("SettingPanel"));
        Run("slide SESlider 0.5");
        Assert.Equal(0.5f, Audio.VolumeSE);
        // Moving the sound slider plays a one-shot at the new volume, so the last shot's scale is
        // 0.5.
        Assert.Equal(0.5f, Effects.oneShots.Last().Value);
        Assert.Equal("Gray", Find<UnityEngine.UI.Image>("SEButton").sprite.name);
        Run("click BGMButton");
        Assert.Equal(0f, Bgm.volume);
        Run("click Close");
        Assert.False(Shown("SettingPanel"));
        // keepPrefs restarts with the saved values, so both volumes and the slider position carry
        // over.
        StartMain(keepPrefs: true);
        Assert.Equal(0.5f, Audio.VolumeSE);
        Assert.Equal(0f, Audio.VolumeBGM);
        Run("click Setting");
        Assert.Equal(0.5f, Find<UnityEngine.UI.Slider>("SESlider").value);
    }

    [Fact]
    public void Sound_BgmPlays_AndEachEffectByItsClipName()
    {
        StartMain();
        Assert.Equal("BGM_Test", Bgm.clip.name);
        Assert.True(Bgm.isPlaying);
        StartRun();
        Jump();
        List<string> played = Effects.oneShots.Select(p => p.Key.name).ToList();
        Assert.Equal(new[] { "ButtonClick", "Land", "CountDown", "Plat", "Jump", "NPChitScore" }.OrderBy(n => n), played.Distinct().OrderBy(n => n));
    }

    [Fact]
    public void Guide_TwoGuidedJumps_ThenNormalPlay_AndAFinishedRunMarksItDone()
    {
        StartMain(guideDone: false);
        Assert.True(GlobalData.newPlayerGuide);
        StartRun();
        Until(() => Find<Transform>("Guide1") != null);
        // The guide waits for a tap: a second with no input leaves the jump count at 0.
        Run("wait 1");
        Assert.Equal(0, GlobalData.PlayerJumpCount);
        Run("tap", "wait 2");
        Assert.Equal(1, GlobalData.PlayerJumpCount);
        Until(() => Find<Transform>("Guide2") != null);
        Run("tap", "wait 2");
        Assert.Equal(2, GlobalData.PlayerJumpCount);
        Assert.False(GlobalData.newPlayerGuide);
        Assert.False(NewPlayerGuide._instance.gameObject.activeSelf);
        Jump();
        Assert.Equal(3, GlobalData.PlayerJumpCount);
        Die();
        Run("click GiveUp");
        Assert.Equal(1, PlayerPrefs.GetInt("NewPlayerGuide"));
    }

    [Fact]
    public void AutoPlay_TapsByItself()
    {
        StartMain();
        Game.autoMove = true;
        StartRun();
        // Until stops once the count reaches 4, and these autoplay jumps must not have ended the
        // run.
        Until(() => GlobalData.PlayerJumpCount >= 4);
        Assert.Equal(4, GlobalData.PlayerJumpCount);
        Assert.NotEqual(GameLogic.GameState.GS_GameOver, Game.gameGS);
    }

    [Fact]
    public void InnerAD_SureRevives_CancelEndsTheRun()
    {
        StartMain();
        StartRun();
        Jump();
        Die();
        // Sure revives: the panel closes, play resumes through the pause countdown and the one
        // jump stays counted, while Cancel ends the run.
        Run("open UI_InnerAD", "click Sure", "wait 0.1");
        Assert.False(Shown("UI_InnerAD"));
        Assert.True(Shown("UI_Pause"));
        Assert.Equal(1, GlobalData.PlayerJumpCount);
        Run("open UI_InnerAD", "click Cancel");
        Assert.True(Shown("ResultPanel"));
    }

    [Fact]
    public void OtherPanels_GameResultGuideItemBoxRanking()
    {
        StartMain();
        PlayerPrefs.SetInt("History", 7);
        StartRun();
        Jump();
        Die();
        Run("click GiveUp", "open UI_GameResult");
        Assert.Equal("最好成绩:7", Text("Best"));
        Assert.Equal("本次成绩:1", Text("Score"));
        Run("click GR_Restart");
        Assert.False(Shown("UI_GameResult"));
        Assert.Equal(GameLogic.GameState.GS_StartAni, Game.gameGS);
        Run("open UI_GameResult", "click GR_Quit", "wait 0.1");
        Assert.True(Shown("UI_StartMenu"));
        // Tips toggles the game: the first click hides the game object, and the second shows it
        // again and closes the guide panel.
        Run("open UI_NewPlayerGuide", "click Tips");
        Assert.False(Game.gameObject.activeSelf);
        Run("click Tips");
        Assert.True(Game.gameObject.activeSelf);
        Assert.False(Shown("UI_NewPlayerGuide"));
        Run("open UI_ItemBox", "open UI_Ranking");
        Assert.True(Shown("UI_ItemBox") && Shown("UI_Ranking"));
        UI_Manager.GetUI<UI_Ranking>("UI_Ranking").Hide();
        Assert.False(Shown("UI_Ranking"));
    }
}
