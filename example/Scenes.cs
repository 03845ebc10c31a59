// The game's scenes, built in code as their scene files would hold them; art and sound are blank
// placeholders named as the code looks them up. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders registered with Engine by scene name. Each creates the objects of its scene and fills
/// the fields that the game's components read.
/// </summary>
public static class Scenes
{
    /// <summary>Panel objects that `show` reports when active.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>
    /// "Road" gets an empty builder, so building it creates no objects.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Logo"] = Logo;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["Road"] = () => { };
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps x and y as a position local to the parent.
    /// With a null parent the object is a root, and the position is in world space.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Panels are inactive by default and are recorded in Panels so that show can list them.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = false)
    {
        GameObject go = Obj(name, parent, 0, 0, active);
        Panels.Add(go);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// A button gets its own Image, a child Image named Image_Text, and the click listener. Its own
    /// Image is what callers fetch with GetComponent&lt;Image&gt;.
    /// </summary>
    static Button Btn(string name, Transform parent, Action onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Img("Image_Text", go.transform);
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The listener drops the float it is given and passes the slider itself, so the handler reads
    /// value and anything else it needs from the Slider.
    /// </summary>
    static Slider Bar(string name, Transform parent, Action<Slider> onChange)
    {
        Slider s = Obj(name, parent).AddComponent<Slider>();
        s.onValueChanged.AddListener(v => onChange(s));
        return s;
    }

    /// <summary>
    /// Placeholder asset holding nothing but a name, which is all that lookups by name see.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Names run as prefix plus an index from zero: Sprites("Best", 2) gives Best0 and Best1.
    /// </summary>
    static List<Sprite> Sprites(string prefix, int count)
    {
        return Enumerable.Range(0, count).Select(i => Art<Sprite>(prefix + i)).ToList();
    }

    /// <summary>
    /// center defaults to the zero vector, the middle of the object.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        box.center = center;
        return box;
    }

    /// <summary>
    /// Only the AD panel starts active, while LogoPanel stays hidden. The CloseAD button is bound
    /// to the LogoScene component.
    /// </summary>
    static void Logo()
    {
        LogoScene logo = Obj("Logo").AddComponent<LogoScene>();
        logo.ADPanel = Panel("ADPanel", null, true);
        Label("ADText", logo.ADPanel.transform, "AD");
        Btn("CloseAD", logo.ADPanel.transform, logo.CloseAD);
        logo.LogoPanel = Panel("LogoPanel", null);
        Label("LogoText", logo.LogoPanel.transform, "LOGO");
    }

    static void MainScene()
    {
        // Clearing Panels first drops entries from an earlier scene, so show reports only the
        // panels built below.
        Panels.Clear();
        Physics.gravity = new Vector3(0, -9.81f, 0);
        GameObject camera = Obj("Main Camera", null, -2, 0);
        camera.tag = "MainCamera";
        // Obj set a local position of (-2, 0, 0); this moves the camera back to z -10 while
        // keeping x at -2.
        camera.transform.position = new Vector3(-2, 0, -10);
        camera.AddComponent<Camera>();

        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        // Ten clips, each a placeholder carrying one of these names.
        audio.Sounds = new[] { "ButtonClick", "NPCHitItem", "NPChitScore", "BGM_Test", "Death", "Jump", "Land", "CountDown", "HugeStone", "Plat" }
            .Select(n => Art<AudioClip>(n)).ToArray();

        SceneLooper looper = Obj("SceneLooper").AddComponent<SceneLooper>();
        // formerScene is the transform of a root object at the origin.
        looper.formerScene = Obj("Scene1", null, 0, 0).transform;
        Obj("Scene2").AddComponent<ScenePosController>();

        // World: the start stage, the player and three platforms one width apart below it.
        GameObject stage = Obj("StartStage", null, 0, 0);
        Box(stage, new Vector3(1.8f, 1, 1));
        stage.AddComponent<StartStage>();

        GameObject player = Obj("Player", null, 0, 1);
        player.tag = "Chara";
        Box(player, new Vector3(0.6f, 1, 0.6f));
        // Only the player's Rigidbody gets a set mass; the stone's Rigidbody keeps its defaults.
        player.AddComponent<Rigidbody>().mass = 7;
        Animator playerAnime = player.AddComponent<Animator>();

        GameObject gameObject = Obj("GameLogic");
        GameLogic game = gameObject.AddComponent<GameLogic>();
        UI_GamePanel gamePanel = null;
        GameObject canvas = Obj("Canvas");

        // Blocks sit at y -4 and x = 2 + 2i: Block0 at 2, Block1 at 4, Block2 at 6. Each is 1.8
        // wide, so neighbours are 0.2 apart.
        game.Blocks = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject block = Obj("Block" + i, null, 2 + 2 * i, -4);
            block.tag = "PlatformBlock";
            Box(block, new Vector3(1.8f, 1, 1));
            PlatformBlock plat = block.AddComponent<PlatformBlock>();
            plat.Game = game;
            plat.m_renderer = block.AddComponent<MeshRenderer>();
            // Star and chest are hidden trigger children one unit above their block's origin, both
            // at the same spot.
            GameObject star = Obj("Star", block.transform, 0, 1, false);
            Box(star, new Vector3(0.5f, 0.5f, 0.5f), true);
            plat.StarBlock = star.AddComponent<GameStar>();
            GameObject chest = Obj("Chest", block.transform, 0, 1, false);
            Box(chest, new Vector3(0.5f, 0.5f, 0.5f), true);
            GameItem item = chest.AddComponent<GameItem>();
            item.Game = game;
            GameObject model = Obj("ChestModel", chest.transform);
            Obj("ER_Chest", model.transform);
            // The chest's Animator sits on ChestModel, and its particle system sits on a hidden
            // child of the chest.
            item.ani = model.AddComponent<Animator>();
            item.particle = Obj("Particle", chest.transform, 0, 0, false).AddComponent<ParticleSystem>();
            plat.ItemBlock = item;
            game.Blocks[i] = block.transform;
        }

        // The death line follows the current platform; its box lies where the next one rises.
        GameObject line = Obj("DeadLine", null, 0, 0);
        line.tag = "DeadLine";
        // The trigger box is 1 by 0.1 by 1, offset by (2, 0.85, 0) from the line's own position.
        Box(line, new Vector3(1f, 0.1f, 1f), true, new Vector3(2, 0.85f, 0));
        line.AddComponent<DeadLine>().Game = game;

        // The stone starts hidden, with a trigger box and a Rigidbody.
        GameObject stone = Obj("Stone", null, 0, 0, false);
        stone.tag = "Stone";
        stone.AddComponent<Rigidbody>();
        Box(stone, new Vector3(0.8f, 0.8f, 0.8f), true);

        GameObject spring = Obj("Spring", null, 0, 0, false);
        Animator springAni = spring.AddComponent<Animator>();
        // Two events on the Jump clip: OnFinishSpringAni at 0.2 and OnSpringEnd at 1.4.
        springAni.AddEvent("Jump", 0.2f, "OnFinishSpringAni");
        springAni.AddEvent("Jump", 1.4f, "OnSpringEnd");

        game.GameCamera = camera.GetComponent<Camera>();
        game.Player = player;
        game.Platform = stage;
        game.DeadLine = line;
        game.Items = Obj("Items");
        // The game's StarBlock and ItemBlock start as Block0's, read from the PlatformBlock filled
        // in by the loop above.
        game.StarBlock = game.Blocks[0].GetComponent<PlatformBlock>().StarBlock;
        game.ItemBlock = game.Blocks[0].GetComponent<PlatformBlock>().ItemBlock;
        game.PlayerAnime = playerAnime;
        game.stone = stone;
        // SpringItem goes on the Spring object, next to the Animator that carries the events.
        game.springItem = spring.AddComponent<SpringItem>();
        game.platMoveEndY = 2f;
        game.landTimes = new[] { 0.3f, 0.15f };
        // Four effect objects, all created hidden.
        game.landEffect = Obj("LandEffect", null, 0, 0, false);
        game.deathEffect = Obj("DeathEffect", null, 0, 0, false);
        game.stoneExploseEffect = Obj("StoneExploseEffect", null, 0, 0, false);
        game.stoneFallEffect = Obj("StoneFallEffect", null, 0, 0, false);
        // itemDisplayRate holds five values and stoneFallEffectIntervals holds two. platMats below
        // holds three textures.
        game.itemDisplayRate = new List<float> { 20, 20, 20, 15, 15 };
        game.stoneFallEffectIntervals = new List<float> { 3, 6 };
        game.platMats = new[] { Art<Texture>("Plat0"), Art<Texture>("Plat1"), Art<Texture>("Plat2") };

        // UI: every UI_Base panel starts inactive and is registered with UI_Manager.
        UI_StartMenu menu = Panel("UI_StartMenu", canvas.transform).AddComponent<UI_StartMenu>();
        Label("Title", menu.transform, "JUMP");
        Btn("Start", menu.transform, menu.OnStartClicked);
        Btn("Setting", menu.transform, menu.OnSettingClicked);
        Btn("Ranking", menu.transform, menu.OnRankingClicked);

        gamePanel = Panel("UI_GamePanel", canvas.transform).AddComponent<UI_GamePanel>();
        Transform gp = gamePanel.transform;
        gamePanel.Game = game;
        gamePanel.GameScore = Label("GameScore", gp);
        gamePanel.HistoryScore = Label("HistoryScore", gp);
        gamePanel.NewRecord = Obj("NewRecord", gp);
        Label("NewRecordText", gamePanel.NewRecord.transform, "NEW RECORD");
        gamePanel.PlusScore = Label("PlusScore", gp);
        // BestScoreContent and BestScorePos each have two entries, matched index for index.
        gamePanel.BestScoreContent = Sprites("Best", 2);
        gamePanel.BestScorePos = new List<Vector3> { Vector3.zero, Vector3.zero };
        gamePanel.currentScoreContent = Sprites("Current", 2);
        gamePanel.HistoryScoreTitle = Img("HistoryScoreTitle", gp);
        gamePanel.currentScoreTitle = Img("CurrentScoreTitle", gp);
        gamePanel.ItemName = Img("ItemName", gp);
        gamePanel.ItemDes = Img("ItemDes", gp);
        // Seven sprites per list, in CN and EN sets for names and descriptions.
        gamePanel.ItemDesContent = Sprites("ItemName_CN", 7);
        gamePanel.ItemDesExpContent = Sprites("ItemDes_CN", 7);
        gamePanel.ItemDesContent_EN = Sprites("ItemName_EN", 7);
        gamePanel.ItemDesExpContent_EN = Sprites("ItemDes_EN", 7);
        gamePanel.NewGuide = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Guides are named Guide1 and Guide2 from i + 1, and they start hidden.
            gamePanel.NewGuide[i] = Obj("Guide" + (i + 1), gp, 0, 0, false);
            Img("tip", gamePanel.NewGuide[i].transform);
            Label("Text", gamePanel.NewGuide[i].transform, "TAP NOW");
        }
        gamePanel.NewGuideDisplay_CH = Sprites("Guide_CN", 2);
        gamePanel.NewGuideDisplay_EN = Sprites("Guide_EN", 2);
        // The blocks were built before the game panel, so their Panel field can only be set now.
        // Every block gets the same panel.
        foreach (Transform block in game.Blocks) block.GetComponent<PlatformBlock>().Panel = gamePanel;

        UI_Pause pause = Panel("UI_Pause", canvas.transform).AddComponent<UI_Pause>();
        pause.Game = game;
        pause.CountDown = Label("CountDown", pause.transform);
        // ContinueButton is the button's GameObject; a click on it calls StartCountDown.
        pause.ContinueButton = Btn("Continue", pause.transform, pause.StartCountDown).gameObject;

        UI_GameResult gameResult = Panel("UI_GameResult", canvas.transform).AddComponent<UI_GameResult>();
        gameResult.game = game;
        gameResult.Best = Label("Best", gameResult.transform);
        gameResult.Score = Label("Score", gameResult.transform);
        Btn("GR_Restart", gameResult.transform, gameResult.OnRestartClicked);
        Btn("GR_Share", gameResult.transform, gameResult.OnShareClicked);
        Btn("GR_Quit", gameResult.transform, gameResult.OnQuiteClicked);

        UI_InnerAD innerAD = Panel("UI_InnerAD", canvas.transform).AddComponent<UI_InnerAD>();
        innerAD.Game = game;
        Btn("Sure", innerAD.transform, innerAD.OnSureClicked);
        Btn("Cancel", innerAD.transform, innerAD.OnCancelClicked);

        UI_NewPlayerGuide guide = Panel("UI_NewPlayerGuide", canvas.transform).AddComponent<UI_NewPlayerGuide>();
        Btn("Tips", guide.transform, guide.OnClickTips);
        UI_ItemBox itemBox = Panel("UI_ItemBox", canvas.transform).AddComponent<UI_ItemBox>();
        UI_Ranking ranking = Panel("UI_Ranking", canvas.transform).AddComponent<UI_Ranking>();

        AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
        // The ad configuration is a literal JSON string, kept with its leading tab and trailing
        // newline.
        ads.cp_configJson = "\t{\"native\":[{\"pid\":158271},{\"pid\":155456},{\"pid\":158272}],\"video\":[{\"pid\":158273}]}\n";

        // UI_AD, UI_Result and UI_Setting are plain objects, not panels. Each holds its content in
        // a child panel, and that child is what Panels records.
        UI_AD uiAD = Obj("UI_AD", canvas.transform).AddComponent<UI_AD>();
        uiAD.adsManager = ads;
        uiAD.UIPanel = Panel("RevivePanel", uiAD.transform);
        Transform ap = uiAD.UIPanel.transform;
        uiAD.MiddleShowText = Label("MiddleShowText", ap, "REVIVE?");
        uiAD.ADButton = Btn("AD", ap, uiAD.OnClickADButton);
        uiAD.GoOnButton = Btn("GoOn", ap, uiAD.OnClickGoOnButton);
        Btn("GiveUp", ap, uiAD.OnClickGiveupButton);
        Btn("Exit", ap, uiAD.OnClickExitGame);
        uiAD.ItemTitle = Img("ItemTitle", ap);
        uiAD.ItemName = Img("ItemName", ap);
        uiAD.ItemDesc = Img("ItemDesc", ap);
        uiAD.List_CN_UI = Sprites("AD_UI_CN", 3);
        uiAD.List_EN_UI = Sprites("AD_UI_EN", 3);
        uiAD.List_CN_Names = Sprites("AD_Name_CN", 7);
        uiAD.List_CN_Content = Sprites("AD_Content_CN", 7);
        uiAD.List_EN_Names = Sprites("AD_Name_EN", 7);
        uiAD.List_EN_Content = Sprites("AD_Content_EN", 7);
        uiAD.CN_BeforeGot = Art<Sprite>("CN_BeforeGot");
        uiAD.CN_AfterGot = Art<Sprite>("CN_AfterGot");
        uiAD.EN_BeforeGot = Art<Sprite>("EN_BeforeGot");
        uiAD.EN_AfterGot = Art<Sprite>("EN_AfterGot");
        uiAD.spriteGreen = Art<Sprite>("Green");
        uiAD.spriteGary = Art<Sprite>("Gray");

        UI_Result result = Obj("UI_Result", canvas.transform).AddComponent<UI_Result>();
        result.adsManager = ads;
        result.UIPanel = Panel("ResultPanel", result.transform);
        Transform rp = result.UIPanel.transform;
        result.CurScore = Label("CurScore", rp);
        result.BestScore = Label("BestScore", rp);
        result.List_CN_UI = Sprites("Result_CN", 3);
        result.List_EN_UI = Sprites("Result_EN", 3);
        result.thisResult = Img("ThisResult", rp);
        result.history = Img("History", rp);
        Btn("Restart", rp, result.OnRestartClicked);
        Btn("MainMenu", rp, result.OnBackToMainMenu);
        result.Share = Btn("Share", rp, result.OnShareCliced).GetComponent<Image>();

        UI_Setting setting = Obj("UI_Setting", canvas.transform).AddComponent<UI_Setting>();
        setting.UIPanel = Panel("SettingPanel", setting.transform);
        Transform sp = setting.UIPanel.transform;
        setting.SliderBGM = Bar("BGMSlider", sp, setting.OnBGMClicked);
        setting.SliderSE = Bar("SESlider", sp, setting.OnSEClicked);
        // The setting screen reuses the green and gray sprites made for UI_AD, so it must be built
        // after UI_AD.
        setting.spriteGary = uiAD.spriteGary;
        setting.spriteGreen = uiAD.spriteGreen;
        setting.image_BGM = Btn("BGMButton", sp, setting.OnBGMButtonClick).GetComponent<Image>();
        setting.image_SE = Btn("SEButton", sp, setting.OnSEButtonClick).GetComponent<Image>();
        setting.List_CN_UI = Sprites("Setting_CN", 4);
        setting.List_EN_UI = Sprites("Setting_EN", 4);
        setting.SE = Img("SE", sp);
        setting.Music = Img("Music", sp);
        setting.Rank = Btn("Rank", sp, setting.OnRankingCliced).GetComponent<Image>();
        setting.More = Btn("More", sp, setting.OnMoreGameClicked).GetComponent<Image>();
        Btn("Close", sp, setting.OnCancelClicked);

        UI_Manager manager = Obj("UI_Manager").AddComponent<UI_Manager>();
        // openlist holds the eight UI_Base panels and is filled last, when every one of them
        // exists. UI_AD, UI_Result and UI_Setting are not in it.
        manager.openlist = new UI_Base[] { menu, gamePanel, pause, gameResult, innerAD, guide, itemBox, ranking };

        // The guide object, wired to the game, is created after everything else.
        Obj("NewPlayerGuide").AddComponent<NewPlayerGuide>().Game = game;
    }
}
