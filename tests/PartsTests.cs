/*
 * Tests the CSV config tables, the string-keyed Messenger, the Singleton lookup and the small
 * visual effect components, each against the engine the Play helpers drive. GlobalData,
 * MessengerInternal.eventTable and the engine scene are static and shared between tests, so each
 * test resets the state it reads before acting. Time-driven tests advance the clock with
 * Commands.Wait or Engine.Frame and compare the result with a value worked from Time.time, not
 * from the requested wait.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Config tables, Messenger, Singleton and the effect components.</summary>
public class PartsTests
{
    [Fact]
    public void ConfigTables_AreReadThroughWwwFromTheApkPath()
    {
        // Only the prefix is checked: a jar:file URL built from Application.dataPath and
        // "!/assets/csv/", with the file name after it.
        Assert.StartsWith("jar:file://" + Application.dataPath + "!/assets/csv/", GlobalData.DataPath("ItemInfo.csv"));
        // The load snapshots the run values, so a run left by another test is reset first.
        GlobalData.ResetData();
        GlobalData.OpenCSVFile();
        Assert.Equal(7, GlobalData.ItemInfos.Count);
        Assert.Equal("Spring", GlobalData.ItemInfos[1].Name);
        Assert.Equal(5, GlobalData.ItemInfos[0].Time);
        Assert.Equal(1.5f, GlobalData.ItemInfos[3].Effect);
        Assert.Equal(6, GlobalData.ItemAppear);
        Assert.Equal(2f, GlobalData.PlayerJumpHight);
    }

    [Fact]
    public void ConfigTables_ABadRowFailsTheLoad()
    {
        // The empty line is not counted, so the header and the one data row give 2.
        Assert.Equal(2, new CSVReader("ID,Name\r\n\r\n0,A\r\n").Row);
        // Time is read as a whole number, so 2.5 in that column is expected to fail the whole
        // read.
        Assert.Throws<FormatException>(() => ItemInfo.Read(new CSVReader("ID,Name,Description,Time,Effect\n0,Slow,x,2.5,1.5\n")));
        // Two rows sharing ID 0 are expected to reject the table.
        Assert.Throws<ArgumentException>(() => BaseCfg.Read(new CSVReader("ID,Name,Effect\n0,A,1\n0,B,2\n")));
    }

    [Fact]
    public void Messenger_BroadcastsZeroToThreeArguments_AndRemovesListeners()
    {
        // eventTable is static, so listeners left by earlier tests would clash with these
        // signatures.
        MessengerInternal.eventTable.Clear();
        List<string> got = new List<string>();
        // The delegate is kept because RemoveListener must be given the same instance that was
        // added.
        Callback<int> one = x => got.Add("1:" + x);
        Messenger.AddListener("e0", () => got.Add("0"));
        Messenger<int>.AddListener("e1", one);
        Messenger<int, string>.AddListener("e2", (x, y) => got.Add("2:" + x + y));
        Messenger<int, string, bool>.AddListener("e3", (x, y, z) => got.Add("3:" + x + y + z));
        Messenger.Broadcast("e0");
        Messenger<int>.Broadcast("e1", 1);
        Messenger<int, string>.Broadcast("e2", 2, "b");
        Messenger<int, string, bool>.Broadcast("e3", 3, "c", true);
        // Broadcasts run their listeners at once and in call order, and a bool is formatted as
        // "True".
        Assert.Equal(new[] { "0", "1:1", "2:2b", "3:3cTrue" }, got);
        Messenger<int>.RemoveListener("e1", one);
        // Removing the last listener drops the event key entirely.
        Assert.False(MessengerInternal.eventTable.ContainsKey("e1"));
        // With DONT_REQUIRE_LISTENER, a broadcast to no listener neither throws nor adds anything,
        // so the count stays 4.
        Messenger<int>.Broadcast("e1", 5, MessengerMode.DONT_REQUIRE_LISTENER);
        Assert.Equal(4, got.Count);
    }

    [Fact]
    public void Messenger_RejectsAnotherSignature_AndRequiresAListenerByDefault()
    {
        MessengerInternal.eventTable.Clear();
        Messenger<int>.AddListener("e", x => { });
        // An event name is bound to the signature it was first given, so another type argument
        // fails on add and remove, and on broadcast with BroadcastException.
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<string>.AddListener("e", x => { }));
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<string>.RemoveListener("e", x => { }));
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<string>.Broadcast("e", "x"));
        // Removing from an unknown event fails, and the default mode makes a listener-less
        // broadcast fail.
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("none", () => { }));
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("none"));
    }

    [Fact]
    public void Singleton_FindsTheSceneInstance_OrMakesOneThatOutlivesLoads()
    {
        Engine.Reset();
        AudioManager placed = new GameObject("Audio").AddComponent<AudioManager>();
        Assert.Same(placed, Singleton<AudioManager>.Instance);
        Engine.Reset();
        // With no instance in the scene, one is created under the name "(singleton) AudioManager",
        // and later reads return that same object.
        AudioManager made = Singleton<AudioManager>.Instance;
        Assert.Equal("(singleton) AudioManager", made.name);
        Assert.Same(made, Singleton<AudioManager>.Instance);
    }

    /// <summary>
    /// Adds a MeshRenderer when the object has no Renderer, so the effect can find a material; go
    /// defaults to a new object named after T.
    /// </summary>
    static T Effect<T>(GameObject go = null) where T : Component
    {
        go = go ?? new GameObject(typeof(T).Name);
        if (go.GetComponent<Renderer>() == null) go.AddComponent<MeshRenderer>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void SpriteSheetsAndScroll_SetTextureOffsetsFromTheTime()
    {
        Engine.Reset();
        Material sheet = Effect<AnimationSpriteSheet>().GetComponent<Renderer>().material;
        Material sheetST = Effect<AnimationSpriteSheetST>().GetComponent<Renderer>().material;
        Material scroll = Effect<AnimationScrollTexture>().GetComponent<Renderer>().material;
        Commands.Wait(2.3f);
        // Whole frames only, and the second row once the first is done.
        int f = (int)(Time.time * 2) % 8;
        // At about 2.3 s, f = (int)4.6 % 8 = 4, which gives column 0 of the 4-column sheet and y =
        // 0.5 - 1 * 0.5 = 0, the second row.
        Assert.Equal(f % 4 * 0.25f, sheet.GetTextureOffset("_MainTex").x, 4);
        Assert.Equal(0.5f - f / 4 * 0.5f, sheet.GetTextureOffset("_MainTex").y, 4);
        // A scale of 0.5 on y means the sheet has two rows.
        Assert.Equal(0.5f, sheet.GetTextureScale("_MainTex").y);
        // This variant steps at 24 frames per second on the same 4 × 2 grid: 2.3 * 24 = 55.2, and
        // 55 % 8 = 7, so x is 0.75 and y is 0.
        int n = (int)(Time.time * 24f) % 8;
        Assert.Equal(n % 4 * 0.25f, sheetST.GetTextureOffset("_MainTex").x, 4);
        Assert.Equal(0.5f - n / 4 * 0.5f, sheetST.GetTextureOffset("_MainTex").y, 4);
        // The texture scrolls down at 0.25 per second, about -0.575 at 2.3 s.
        Assert.Equal(-Time.time * 0.25f, scroll.mainTextureOffset.y, 3);
    }

    [Fact]
    public void CameraShake_ShakesForItsDurationThenReturns()
    {
        Engine.Reset();
        CameraShake shake = new GameObject("Camera").AddComponent<CameraShake>();
        shake.transform.localPosition = new Vector3(1, 2, 3);
        // Disabling and then enabling runs OnEnable again after the new position is set, and y is
        // later expected to return to 2.
        shake.enabled = false;
        shake.enabled = true;
        shake.shakeDuration = 0.5f;
        Engine.Frame();
        Assert.NotEqual(2f, shake.transform.localPosition.y);
        Commands.Wait(0.6f);
        // After 0.6 s, past the 0.5 s duration, the position is back and the duration has run down
        // to exactly 0.
        Assert.Equal(2f, shake.transform.localPosition.y);
        Assert.Equal(0f, shake.shakeDuration);
    }

    [Fact]
    public void CameraZoom_EasesTowardTheZoomSetByMessage()
    {
        Engine.Reset();
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraZoom>();
        Engine.Frame();
        camera.SendMessage("SetZoom", 2f);
        Commands.Wait(0.1f);
        // From Unity's default orthographic size of 5, a zoom of 2 is expected to ease toward 10,
        // passing between 5.5 and 9 after 0.1 s.
        Assert.InRange(camera.orthographicSize, 5.5f, 9f);
        Commands.Wait(3);
        Assert.Equal(10f, camera.orthographicSize, 1);
    }

    [Fact]
    public void RotateObject_TurnsItsTransform_OrItsChildBody()
    {
        Engine.Reset();
        RotateObject plain = new GameObject("Plain").AddComponent<RotateObject>();
        plain.rotation = new Vector3(0, 90, 0);
        GameObject parent = new GameObject("WithBody");
        Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
        // Gravity is off so the body stays in place while it turns.
        body.useGravity = false;
        body.transform.SetParent(parent.transform);
        RotateObject driver = parent.AddComponent<RotateObject>();
        driver.rotation = new Vector3(0, 90, 0);
        Commands.Wait(1);
        // 90 degrees per second for 1 s is a 90-degree turn about y, whose quaternion y is sin
        // 45°.
        Assert.Equal(Mathf.Sin(Mathf.Deg2Rad * 45), plain.transform.rotation.y, 3);
        Assert.Equal(Mathf.Sin(Mathf.Deg2Rad * 45), body.rotation.y, 3);
        // With a child Rigidbody the body is turned instead, and the parent's own rotation stays
        // at identity.
        Assert.Equal(0f, parent.transform.rotation.y);
    }

    [Fact]
    public void Finger_MovesOutAndBackEveryFourTenths()
    {
        Engine.Reset();
        GameObject finger = new GameObject("Finger");
        finger.transform.position = new Vector3(10, 20, 0);
        finger.AddComponent<Finger>();
        Commands.Wait(0.42f);
        // From (10, 20), the expected (90, -60) is an offset of +80, -80 at the far point; 0.2 s
        // later x is on its way back.
        Assert.Equal(90f, finger.transform.position.x, 0);
        Assert.Equal(-60f, finger.transform.position.y, 0);
        Commands.Wait(0.2f);
        Assert.InRange(finger.transform.position.x, 40f, 60f);
    }

    [Fact]
    public void PlayerAni_AnimationEndGoesBackToIdleAndEndsTheLanding()
    {
        // A fresh Main scene with a run started, so Game.Blocks exists and the first platform is
        // rising.
        StartMain();
        StartRun();
        Animator animator = new GameObject("Model").AddComponent<Animator>();
        // The Jump2 clip raises OnPlayerAniEnd at 0.1 s, so the 0.2 s wait lets it fire once.
        animator.AddEvent("Jump2", 0.1f, "OnPlayerAniEnd");
        PlayerAni ani = animator.gameObject.AddComponent<PlayerAni>();
        ani.currentPlat = Game.Blocks[0].GetComponent<PlatformBlock>();
        animator.Play("Jump2");
        Commands.Wait(0.2f);
        Assert.Equal("Sst", animator.state);
        // The landing on Blocks[0] is expected to leave curBlock at 1.
        Assert.Equal(1, Game.curBlock);
    }
}
