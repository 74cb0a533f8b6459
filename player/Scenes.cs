using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes built in code, as the engine's scene loader would build them from the scene
/// files: every script with its public fields set, panels active (each script hides its own),
/// prefabs under an inactive "Prefabs" root. Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Main", BuildMain);
        EngineHost.RegisterScene("Home", BuildHome);
        EngineHost.RegisterScene("Game", BuildGame);
    }

    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector2(x, y);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return go;
    }

    static Image Img(string name, GameObject parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        return Node(name, parent, x, y, w, h).AddComponent<Image>();
    }

    static Text Txt(string name, GameObject parent, float x = 0, float y = 0)
    {
        return Node(name, parent, x, y, 400, 60).AddComponent<Text>();
    }

    static Button Btn(string name, GameObject parent, float x = 0, float y = 0, float w = 160, float h = 80)
    {
        GameObject go = Img(name, parent, x, y, w, h).gameObject;
        return go.AddComponent<Button>();
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>The menu button, wired to ClickBtn.OpenMenu as the inspector would wire it.</summary>
    static void MenuBtn(GameObject parent)
    {
        Button button = Btn("MenuBtn", parent, 860, 440);
        button.onClick.AddListener(button.gameObject.AddComponent<ClickBtn>().OpenMenu);
    }

    static GameObject Prefabs()
    {
        GameObject prefabs = Node("Prefabs", null);
        prefabs.SetActive(false);
        return prefabs;
    }

    static void BuildMain()
    {
        Node("Main", null).AddComponent<Main>();

        GameObject kept = Node("DontDestory", null, 0, 0, 1920, 1080);
        kept.AddComponent<Canvas>();
        kept.AddComponent<DontDestory>();
        kept.AddComponent<Base>();
        AudioControl audio = kept.AddComponent<AudioControl>();
        kept.AddComponent<AdvScript>();
        audio.MusicAudio = Node("MusicAudio", kept).AddComponent<AudioSource>();
        audio.SoundAudio = Node("SoundAudio", kept).AddComponent<AudioSource>();

        GameObject hud = Img("HUD", kept, 0, 0, 1920, 1080).gameObject;
        HUDScript menu = hud.AddComponent<HUDScript>();
        menu.GameModeText = Txt("GameModeText", hud, 0, 300);
        menu.Btn_Continue = Btn("Btn_Continue", hud, 0, 150);
        menu.Btn_BackHome = Btn("Btn_BackHome", hud, 0, 0);
        audio.MusicSlider = Node("MusicSlider", hud, 0, -150, 600, 40).AddComponent<Slider>();
        audio.SoundSlider = Node("SoundSlider", hud, 0, -250, 600, 40).AddComponent<Slider>();

        GameObject popup = Img("Popup", kept, 0, 0, 800, 120).gameObject;
        popup.AddComponent<PopupScript>().PopupText = Txt("PopupText", popup);
    }

    static void BuildHome()
    {
        GameObject root = Node("Canvas", null, 0, 0, 1920, 1080);
        Canvas canvas = root.AddComponent<Canvas>();

        GameObject bg = Img("Bg", root, 0, 0, 1600, 900).gameObject;
        ScaleImg scale = bg.AddComponent<ScaleImg>();
        scale._Canvas = canvas;
        scale.ChildImg = Img("BgPaper", bg, 100, 50, 800, 450).gameObject;

        GameObject homeObj = Node("Home", root, 0, 0, 1920, 1080);
        Home home = homeObj.AddComponent<Home>();
        home.StoryBtn = Btn("StoryBtn", homeObj, 0, 100);
        home.EndlessBtn = Btn("EndlessBtn", homeObj, 0, -50);
        home.HelpBtn = Btn("HelpBtn", homeObj, -860, -440);
        home.HelpPanel = Btn("HelpPanel", homeObj, 0, 0, 1600, 900).gameObject;

        MenuBtn(root);
        GameObject prefabs = Prefabs();

        GameObject bookObj = Node("HandBook", root);
        HandBookScript book = bookObj.AddComponent<HandBookScript>();
        book.HandbookBtn = Btn("HandbookBtn", bookObj, -860, 300);
        book.HandbookCanvas = Img("HandbookCanvas", bookObj, 0, 0, 1920, 1080).gameObject;
        book.CloseBtn = Btn("HandbookCloseBtn", book.HandbookCanvas, 860, 440);
        book.Container = Node("HandbookContainer", book.HandbookCanvas, 0, 0, 1600, 900);
        GameObject item = Node("HandBookItem", prefabs, 0, 0, 200, 260);
        HandBookItem entry = item.AddComponent<HandBookItem>();
        entry.UnlockObj = Node("UnlockObj", item);
        entry._img = Img("Img", entry.UnlockObj);
        entry._name = Txt("Name", entry.UnlockObj, 0, -90);
        entry._describe = Txt("Describe", entry.UnlockObj, 0, -120);
        entry.LockObj = Node("LockObj", item);
        entry._LockImg = Img("LockImg", entry.LockObj);
        entry._distanceText = Txt("DistanceText", entry.LockObj, 0, -90);
        book.ItemPrefab = item;

        GameObject shopObj = Node("LuckDraw", root);
        LuckDrawScript shop = shopObj.AddComponent<LuckDrawScript>();
        shop.OpenBtn = Btn("LuckDrawBtn", shopObj, -860, 150);
        shop.Page = Img("LuckDrawPage", shopObj, 0, 0, 1920, 1080).gameObject;
        shop.CloseBtn = Btn("LuckDrawCloseBtn", shop.Page, 860, 440);
        shop.LuckDrawHelpBtn = Btn("LuckDrawHelpBtn", shop.Page, 660, 440);
        shop.GameStarText = Txt("GameStarText", shop.Page, -700, 440);
        shop.BottomList = Node("BottomList", shop.Page, 0, -200, 1600, 400);
        string[] buys = { "BuyBrushBtn", "BuyInvBtn", "BuyConversionBtn", "BuyReviveBtn" };
        var buttons = new Button[4];
        var times = new Text[4];
        var prices = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = Btn(buys[i], shop.BottomList, -600 + 400 * i, 0, 300, 300);
            times[i] = Txt("LuckDrawText_" + i, buttons[i].gameObject, 0, -100);
            prices[i] = Txt("NeedStar_ID_" + i, buttons[i].gameObject, 0, 100);
        }
        (shop.BuyBrushBtn, shop.BuyInvBtn, shop.BuyConversionBtn, shop.BuyReviveBtn) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        (shop.LuckDrawText_0, shop.LuckDrawText_1, shop.LuckDrawText_2, shop.LuckDrawText_3) = (times[0], times[1], times[2], times[3]);
        (shop.NeedStar_ID_0, shop.NeedStar_ID_1, shop.NeedStar_ID_2, shop.NeedStar_ID_3) = (prices[0], prices[1], prices[2], prices[3]);
        shop.LuckDrawHelpCanvas = Btn("LuckDrawHelpCanvas", shopObj, 0, 0, 1920, 1080).gameObject;
    }

    /// <summary>A map prop: a heart (0) or a star (1) image that the ball collects by trigger.</summary>
    static Prop NewProp(string name, GameObject parent, float x, float y, int id)
    {
        GameObject go = Img(name, parent, x, y, 60, 60).gameObject;
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        Prop prop = go.AddComponent<Prop>();
        prop.DefaultPropID = id;
        prop.Imgs = new List<Sprite> { Blank("PropHeart"), Blank("PropStar") };
        return prop;
    }

    static BoxCollider2D Box(string name, GameObject parent, float x = 0, float y = 0)
    {
        return Img(name, parent, x, y, 5, 5).gameObject.AddComponent<BoxCollider2D>();
    }

    static void BuildGame()
    {
        GameObject cam = Node("Main Camera", null);
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 5.4f;
        cam.AddComponent<CameraCollider>();
        cam.AddComponent<CameraControl>();

        GameObject root = Node("Canvas", null, 0, 0, 1920, 1080);
        root.AddComponent<Canvas>();
        root.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        GameObject prefabs = Prefabs();

        GameObject gameObj = Node("Game", root, 0, 0, 1920, 1080);
        Game game = gameObj.AddComponent<Game>();
        game.Bg = Img("Bg", gameObj, 0, 0, 1920, 1080);
        game.Map = Node("Map", gameObj);
        game.BrushContainer = Node("BrushContainer", gameObj);
        GameObject ghosts = Node("Ghosts", gameObj);
        game.Mask = Img("Mask", gameObj, 0, 0, 1920, 1080);

        // Markers: the intro runs about 13 s (pencil down, line, ball, eraser).
        game.PencilUpPosi = Node("PencilUpPosi", gameObj, -900, 600).transform;
        game.PencilStartPosi = Node("PencilStartPosi", gameObj, -900, 0).transform;
        game.PencilEndPosi = Node("PencilEndPosi", gameObj, 900, 0).transform;
        game.RoleStartPosi = Node("RoleStartPosi", gameObj, -330, 60, 60, 60).transform;
        game.RoleCurrentPosi = Node("RoleCurrentPosi", gameObj, -300, 30).transform;
        game.RoleEndPosi = Node("RoleEndPosi", gameObj, -270, 0).transform;
        game.EraserFontPosi = Node("EraserFontPosi", gameObj, -600, 0).transform;
        game.EraserBehindPosi = Node("EraserBehindPosi", gameObj, -900, 0).transform;
        game.EraserUpPosi = Node("EraserUpPosi", gameObj, -750, 300).transform;
        game.EraserDownPosi = Node("EraserDownPosi", gameObj, -750, 0).transform;
        game.EraserInInvPosi = Node("EraserInInvPosi", gameObj, -1000, 0).transform;
        game.RevivePosi = Node("RevivePosi", gameObj, -300, 200).GetComponent<RectTransform>();
        game.LastRevivePosi = Node("LastRevivePosi", gameObj, 0, 200).GetComponent<RectTransform>();

        GameObject roleObj = Img("Role", gameObj, -300, 30, 60, 60).gameObject;
        roleObj.tag = "Role";
        roleObj.GetComponent<Image>().fillAmount = 0;
        roleObj.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        roleObj.AddComponent<CircleCollider2D>().radius = 30;
        GhostEffect ghost = roleObj.AddComponent<GhostEffect>();
        ghost.Container = ghosts;
        ghost.Ghost = roleObj;
        ghost.Img = Blank("RoleGhost");
        ghost.IntervalTime = 0.1f;
        game.role = roleObj.AddComponent<Role>();
        game.role.Surprised = Img("Surprised", roleObj, 0, 60, 20, 40).gameObject;
        game.role.SplashDownSprite = Blank("SplashDown");

        game._Shadow = Img("Shadow", gameObj, -300, 0, 60, 20).gameObject;
        game._Broken = Img("Broken", gameObj, 0, 0, 120, 120).gameObject;

        GameObject eraser = Img("Eraser", gameObj, -750, 0, 120, 80).gameObject;
        eraser.AddComponent<BoxCollider2D>().isTrigger = true;
        eraser.AddComponent<Eraser>();
        game.Eraser = eraser;

        game.Pencil = Node("Pencil", gameObj);
        PencilControl pencil = game.Pencil.AddComponent<PencilControl>();
        pencil.Pencil = Img("PencilImg", game.Pencil, 0, 20, 40, 200).gameObject;
        pencil.Shadow = Img("PencilShadow", game.Pencil, 0, -30, 40, 10).gameObject;

        game.BoundaryImg = Img("BoundaryImg", gameObj, 0, 0, 20, 1080).gameObject;
        game.BoundaryImg.AddComponent<BoxCollider2D>().size = new Vector2(20, 1080);
        BoxCollider2D through = game.BoundaryImg.AddComponent<BoxCollider2D>();
        through.isTrigger = true;
        through.offset = new Vector2(20, 0);
        game.BoundaryImg.AddComponent<Boundary>();
        game.TableBgImg = Img("TableBgImg", gameObj, 0, -300, 1920, 500).gameObject;
        game.Flee0Img = Img("Flee0Img", gameObj, 0, 0, 1920, 1080).gameObject;
        game.Flee1Img = Img("Flee1Img", gameObj, 0, 0, 1920, 1080).gameObject;
        game.DesktopImg = Img("DesktopImg", gameObj, 0, 0, 1920, 1080).gameObject;
        Button bookBtn = Btn("BookBtn", game.DesktopImg, 700, -400);

        game.GameUI = Node("GameUI", gameObj, 0, 0, 1920, 1080);
        game.ResetBtn = Btn("ResetBtn", game.GameUI, 680, 440);
        game.PauseBtn = Btn("PauseBtn", game.GameUI, 500, 440);
        MenuBtn(game.GameUI);
        game.HeartImg = Img("HeartImg", game.GameUI, -860, 440, 80, 80);
        game.SkinIcon_BrushCapacity = Img("SkinIcon_BrushCapacity", game.GameUI, -760, 440, 60, 60).gameObject;
        game.SkinIcon_Inv = Img("SkinIcon_Inv", game.GameUI, -690, 440, 60, 60).gameObject;
        game.SkinIcon_Conversion = Img("SkinIcon_Conversion", game.GameUI, -620, 440, 60, 60).gameObject;
        game.MoveMapText = Txt("MoveMapText", game.GameUI, 0, 440);
        game.SkipAnimBtn = Btn("SkipAnimBtn", gameObj, 860, -440);

        GameObject countObj = Node("CountDown", gameObj);
        game._CountDown = countObj.AddComponent<CountDown>();
        game._CountDown.TimeText = Txt("TimeText", countObj);

        GameObject sprintObj = Node("Sprint", gameObj, 0, 400, 600, 40);
        game._Sprint = sprintObj.AddComponent<SprintScript>();
        game._Sprint._Slider = Node("SprintSlider", sprintObj, 0, 0, 600, 40);
        game._Sprint._SliderBg = Img("SprintBg", game._Sprint._Slider, 0, 0, 600, 40).gameObject;
        game._Sprint._SliderFill = Img("SprintFill", game._Sprint._Slider, 0, 0, 0, 40).gameObject;

        // Prefabs, by the names DrawMap pools them under.
        game.MapBlockPrefab = Img("Block", prefabs, 0, 0, 100, 5).gameObject;
        game.MapBlockPrefab.AddComponent<BoxCollider2D>();
        game.MapBlockPrefab.AddComponent<MapBlock>();

        GameObject trapObj = Img("trap", prefabs).gameObject;
        Trap trap = trapObj.AddComponent<Trap>();
        trap.LeftBorder = Box("LeftBorder", trapObj, -50).gameObject;
        trap.RightBorder = Box("RightBorder", trapObj, 50).gameObject;
        trap.DownBorder = Box("DownBorder", trapObj).gameObject;
        game.TrapPrefab = trapObj;

        GameObject trap1Obj = Node("trap1", prefabs);
        Trap1 trap1 = trap1Obj.AddComponent<Trap1>();
        trap1.UpTrap = Img("UpTrap", trap1Obj, 0, 100).gameObject;
        trap1.UpDownBox = trap1.UpTrap.AddComponent<BoxCollider2D>();
        trap1.UpLeftTopBox = Box("UpLeftTop", trap1.UpTrap, -50, 400);
        trap1.UpLeftBottomBox = Box("UpLeftBottom", trap1.UpTrap, -50);
        trap1.UpRightTopBox = Box("UpRightTop", trap1.UpTrap, 50, 400);
        trap1.UpRightBottomBox = Box("UpRightBottom", trap1.UpTrap, 50);
        trap1.UpLeftTop = trap1.UpLeftTopBox.gameObject;
        trap1.UpLeftBottom = trap1.UpLeftBottomBox.gameObject;
        trap1.UpRightTop = trap1.UpRightTopBox.gameObject;
        trap1.UpRightBottom = trap1.UpRightBottomBox.gameObject;
        trap1.DownTrap = Img("DownTrap", trap1Obj).gameObject;
        trap1.DownLeftBox = Box("DownLeft", trap1.DownTrap, -50);
        trap1.DownRightBox = Box("DownRight", trap1.DownTrap, 50);
        trap1.DownDownBox = Box("DownDown", trap1.DownTrap);
        game.Trap1Prefab = trap1Obj;

        GameObject trap2Obj = Node("trap2", prefabs);
        Trap2 trap2 = trap2Obj.AddComponent<Trap2>();
        trap2.UpTrap = Img("UpTrap", trap2Obj).gameObject;
        trap2.UpBox = trap2.UpTrap.AddComponent<BoxCollider2D>();
        trap2.UpLeftBox = Box("UpLeft", trap2.UpTrap, -25);
        trap2.UpRightBox = Box("UpRight", trap2.UpTrap, 25);
        trap2.UpDownBox = Box("UpDown", trap2.UpTrap);
        trap2.DownTrap = Img("DownTrap", trap2Obj).gameObject;
        trap2.DownBox = trap2.DownTrap.AddComponent<BoxCollider2D>();
        trap2.DownLeftBox = Box("DownLeft", trap2.DownTrap, -25);
        trap2.DownRightBox = Box("DownRight", trap2.DownTrap, 25);
        trap2.DownDownBox = Box("DownDown", trap2.DownTrap);
        game.Trap2Prefab = trap2Obj;

        GameObject boxObj = Img("trapObs", prefabs, 0, 0, 60, 60).gameObject;
        boxObj.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        TrapObs box = boxObj.AddComponent<TrapObs>();
        box._boxCollider = boxObj.AddComponent<BoxCollider2D>();
        box._circleCollider = boxObj.AddComponent<CircleCollider2D>();
        box.RectSprite = Blank("TrapObsRect");
        box.CircleSprite = Blank("TrapObsCircle");
        box.img = boxObj.GetComponent<Image>();
        game.TrapObsPrefab = boxObj;

        game.PropPrefab = NewProp("Prop", prefabs, 0, 0, -1).gameObject;

        game.Brush = Img("Brush", prefabs, 0, 0, 10, 10).gameObject;
        game.Brush.tag = "Brush";
        game.Brush.AddComponent<CircleCollider2D>().radius = 5;
        game.Brush.AddComponent<Brush>();

        var obstacles = new List<GameObject>();
        for (int i = 0; i < 30; i++)
        {
            GameObject obs = Img("Obstacle_" + i, prefabs, 0, 0, 50, 50).gameObject;
            obs.GetComponent<Image>().sprite = Blank("Obstacle_" + i);
            obs.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
            obs.AddComponent<Obstacle>();
            obstacles.Add(obs);
        }
        game.ObstaclePrefab = obstacles[0];

        // Built after Game: GuideScript's Start reads Game.Instance.ScreenWidth.
        GameObject guideObj = Node("Guide", root, 0, 0, 1920, 1080);
        GuideScript guide = guideObj.AddComponent<GuideScript>();
        guide.GuideText = Txt("GuideText", guideObj, 0, 300);
        guide.StartGuidePosi = Node("StartGuidePosi", guideObj, 600, 0).transform;
        guide.Guide0 = Img("Guide0", guideObj, 0, 0, 400, 300).gameObject;
        guide.Guide1 = Img("Guide1", guideObj, 0, 0, 400, 300).gameObject;
        guide.Guide2 = Img("Guide2", guideObj, 0, 0, 400, 300).gameObject;
        guide.Guide3 = Img("Guide3", guideObj, 0, 0, 400, 300).gameObject;
        guide.Guide0StartPosi = Node("Guide0StartPosi", guide.Guide0, -150, -100).transform;
        guide.Guide0EndPosi = Node("Guide0EndPosi", guide.Guide0, 150, 50).transform;
        guide.Guide0Finger = Img("Guide0Finger", guide.Guide0, -150, -100, 40, 40).gameObject;
        guide.Guide1Finger = Img("Guide1Finger", guide.Guide1, 0, 0, 40, 40).gameObject;
        guide.Guide2Finger = Img("Guide2Finger", guide.Guide2, 0, 0, 40, 40).gameObject;
        guide.Guide2Prop = NewProp("Guide2Prop", guide.Guide2, 0, 50, 0);
        guide.Guide2Prop.UnRemove = true;
        guide.Guide3Prop = NewProp("Guide3Prop", guide.Guide3, 0, 50, 1);
        guide.Guide3Prop.UnRemove = true;

        GameObject overObj = Img("OverPage", root, 0, 0, 1920, 1080).gameObject;
        OverPage over = overObj.AddComponent<OverPage>();
        over.SettlePage = Node("SettlePage", overObj, 0, 0, 1200, 800);
        over.DistanceText = Txt("DistanceText", over.SettlePage, 0, 200);
        over.MaxDistanceText = Txt("MaxDistanceText", over.SettlePage, 0, 100);
        over.AddStarText = Txt("AddStarText", over.SettlePage, 0, 0);
        over.NewResult = Img("NewResult", over.SettlePage, 300, 200).gameObject;
        over.RestartBtn = Btn("RestartBtn", over.SettlePage, -200, -200);
        over.BackHomeBtn = Btn("BackHomeBtn", over.SettlePage, 200, -200);
        over.RevivePage = Node("RevivePage", overObj, 0, 0, 1200, 800);
        over.ReviveTimeText = Txt("ReviveTimeText", over.RevivePage, 0, 100);
        over.ReviveBtn = Btn("ReviveBtn", over.RevivePage, 0, -100);
        over.CloseRevive = Btn("CloseRevive", over.RevivePage, 500, 300);

        GameObject obstaclesObj = Node("Obstacles", root);
        ObstacleScript obstacleScript = obstaclesObj.AddComponent<ObstacleScript>();
        obstacleScript.ObsContainer = game.Map;
        obstacleScript.Obs = obstacles;

        GameObject bookObj = Img("Book", root, 0, 0, 1920, 1080).gameObject;
        BookScript book = bookObj.AddComponent<BookScript>();
        book.BookBtn = bookBtn;
        book.CloseBtn = Btn("BookCloseBtn", bookObj, 860, 440);
        book.HomeBtn = Btn("BookHomeBtn", bookObj, 680, 440);
        book.PreBtn = Btn("PreBtn", bookObj, -860, 0);
        book.NextBtn = Btn("NextBtn", bookObj, 860, 0);
        book._img = Img("BookImg", bookObj, 0, 100, 600, 600);
        book._title = Txt("BookTitle", bookObj, 0, -250);
        book._desc = Txt("BookDesc", bookObj, 0, -320);
        book.SuccessPage = Img("SuccessPage", bookObj, 0, 0, 1920, 1080).gameObject;
    }
}
