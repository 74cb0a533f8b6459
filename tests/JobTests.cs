/*
 * Runs one xUnit fact per player-facing job by typing the same commands the console player accepts
 * (wait, click, slide, down/move/up, collide, trigger, key, show) through the PlayerTest helpers.
 * Each fact then checks scene objects, component state, PlayerPrefs and the captured console
 * output. Every test starts on a freshly booted program with its own new prefs file, and a Boot
 * call inside a test restarts the program on that same file, which is how persistence is checked.
 * Time moves only through "wait" commands and Until, so the timings asserted here are game
 * seconds, except for the luck-draw countdown, which also needs real time to pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md, through the player's scenes.</summary>
public class JobTests : PlayerTest
{
    [Fact]
    public void BootWaitsOneSecondThenHomePlaysItsMusic()
    {
        // 0.9 s is just under the one-second boot delay, so home must not be up yet; the next 0.3
        // s brings the total to 1.2 s, past it.
        Do("wait 0.9");
        Assert.Null(Find("StoryBtn"));
        Do("wait 0.3");
        Assert.NotNull(Find("StoryBtn"));
        Assert.Contains("[music] Music_Tomorrow", Output);
    }

    [Fact]
    public void VolumeSlidersSetAndKeepTheVolumes()
    {
        // The slider values are read back exactly, so a slide must set the audio volume to the
        // given value with no rescaling.
        Do("wait 2", "click MenuBtn", "slide MusicSlider 0.3", "slide SoundSlider 0.6");
        Assert.Equal(0.3f, AudioControl.Instance.MusicAudio.volume);
        Assert.Equal(0.6f, AudioControl.Instance.SoundAudio.volume);
        // Boot reuses this test's prefs file, so the values that survive the restart can only come
        // from PlayerPrefs.
        Boot();
        Do("wait 2");
        Assert.Equal(0.3f, AudioControl.Instance.MusicAudio.volume);
        Assert.Equal(0.6f, AudioControl.Instance.SoundSlider.value);
    }

    [Fact]
    public void PauseMenuShowsTheModeInAGameAndResumesOrGoesHome()
    {
        Do("wait 2", "click MenuBtn");
        Assert.NotNull(Find("HUD"));
        // The pause menu opened from home has no mode label; it appears only once a game is
        // running.
        Assert.Null(Find("GameModeText"));
        Do("click Btn_Continue");
        Assert.Null(Find("HUD"));

        Do("click StoryBtn", "wait 0.5", "click SkipAnimBtn", "click MenuBtn");
        Assert.Equal("故事模式", TextOf("GameModeText"));
        // GetGameState reads false while the pause menu is open and true again after Continue.
        Assert.False(Game.Instance.GetGameState());
        Do("click Btn_Continue");
        Assert.True(Game.Instance.GetGameState());
        Do("click MenuBtn", "click Btn_BackHome");
        // Assert.Null would compare references, but Unity's overloaded == also reports a destroyed
        // object as null, so this is what shows the game was torn down.
        Assert.True(Game.Instance == null);
        Assert.NotNull(Find("StoryBtn"));
    }

    [Fact]
    public void StoryButtonLoadsTheGameInStoryMode()
    {
        Do("wait 2", "click StoryBtn");
        Assert.NotNull(Game.Instance);
        Assert.Equal(Base.Story, Base.Instance.GameMode);
        // Output collects every console line since boot, so Contains only proves the ad call
        // happened at some point, not on this click.
        Assert.Contains("[ad] showChap", Output);
    }

    [Fact]
    public void EndlessIsLockedUntilDoodling0ThenLoads()
    {
        Do("wait 2", "click EndlessBtn");
        // With the default unlock index the endless button shows a popup and loads no game.
        Assert.Equal("先玩故事模式解锁一些图鉴吧~", TextOf("PopupText"));
        Assert.True(Game.Instance == null);

        // The index is written before a reboot so that the home scene starts with it.
        PlayerPrefs.SetInt("UnlockDoodlingIndex", 3);
        Boot();
        Do("wait 2", "click EndlessBtn");
        Assert.Equal(Base.Endless, Base.Instance.GameMode);
        Do("click SkipAnimBtn", "click MenuBtn");
        Assert.Equal("无尽模式", TextOf("GameModeText"));
    }

    [Fact]
    public void HelpPanelShowsAndATapHidesIt()
    {
        Do("wait 2");
        Assert.Null(Find("HelpPanel"));
        Do("click HelpBtn");
        Assert.NotNull(Find("HelpPanel"));
        // Opening help also logs an ad call, the same one the story button makes.
        Assert.Contains("[ad] showChap", Output);
        Do("click HelpPanel");
        Assert.Null(Find("HelpPanel"));
    }

    [Fact]
    public void HandbookListsThirtyDoodlesLockedOrUnlocked()
    {
        // The constructor has already booted, but the handbook reads the index only when it is
        // opened, so setting it before the click is enough.
        PlayerPrefs.SetInt("UnlockDoodlingIndex", 3);
        Do("wait 2", "click HandbookBtn");
        var items = Children("HandbookContainer", "HandBookItem(Clone)");
        Assert.Equal(30, items.Count);
        // The first item is unlocked, with its name and sprite and no lock; the second is still
        // locked and shows the distance that unlocks it.
        HandBookItem first = items[0].GetComponent<HandBookItem>(), second = items[1].GetComponent<HandBookItem>();
        Assert.Equal("黑夜", first._name.text);
        Assert.Equal("Doodling_0", first._img.sprite.name);
        Assert.False(first.LockObj.activeSelf);
        Assert.Equal("逃离1460CM 解锁", second._distanceText.text);
        Assert.True(second.LockObj.activeSelf);
        Do("click HandbookCloseBtn");
        Assert.Null(Find("HandbookCanvas"));
    }

    [Fact]
    public void StarShopTakesThePriceStartsBoostersAndAddsRevives()
    {
        // With 100 stars the brush booster costs 15 (100 to 85), and the inv, conversion and
        // revive purchases together cost another 35 (85 to 50), which is also written back to
        // PlayerPrefs.
        PlayerPrefs.SetInt("GameStarCount", 100);
        Do("wait 2", "click LuckDrawBtn");
        Assert.Equal("100", TextOf("GameStarText"));
        Assert.Equal("00:00", TextOf("LuckDrawText_0"));
        Do("click BuyBrushBtn");
        Assert.Equal("85", TextOf("GameStarText"));
        // The pattern accepts 05:00 as well as any 04:xx, since a second may tick between the
        // purchase and the read.
        Assert.Matches("^0[45]:[0-5][0-9]$", TextOf("LuckDrawText_0"));
        Assert.Equal("超大能量槽", TextOf("PopupText"));
        Do("click BuyInvBtn", "click BuyConversionBtn", "click BuyReviveBtn");
        Assert.Equal("50", TextOf("GameStarText"));
        Assert.Equal(50, PlayerPrefs.GetInt("GameStarCount"));
        Assert.Matches("^0[45]:", TextOf("LuckDrawText_1"));
        Assert.Matches("^0[45]:", TextOf("LuckDrawText_2"));
        // The revive slot shows a count rather than a timer.
        Assert.Equal("1", TextOf("LuckDrawText_3"));
        Assert.Equal("复活次数+1", TextOf("PopupText"));

        Do("click LuckDrawHelpBtn");
        Assert.NotNull(Find("LuckDrawHelpCanvas"));
        Do("click LuckDrawHelpCanvas");
        Assert.Null(Find("LuckDrawHelpCanvas"));

        // The countdown reads the wall clock once a (game) second, until the page closes.
        Text left = Get<Text>("LuckDrawText_0");
        string shown = left.text;
        // Real time has to pass because the countdown reads the wall clock; the following game
        // wait then lets the per-second update run and redraw the text.
        System.Threading.Thread.Sleep(1100);
        Do("wait 1.1");
        Assert.NotEqual(shown, left.text);
        Do("click LuckDrawCloseBtn");
        shown = left.text;
        System.Threading.Thread.Sleep(1100);
        Do("wait 1.1");
        // After the close click the update no longer runs, so the same real and game time leaves
        // the text unchanged.
        Assert.Equal(shown, left.text);
    }

    [Fact]
    public void LiveBoostersShowTheirIconsAndChangeTheRun()
    {
        PlayerPrefs.SetInt("Guidetest1", 1);
        PlayerPrefs.SetInt("GameStarCount", 100);
        // The three timed boosters are bought on home before the game starts, so the game scene
        // picks them up on load and shows their icons.
        Do("wait 2", "click LuckDrawBtn", "click BuyBrushBtn", "click BuyInvBtn", "click BuyConversionBtn", "click LuckDrawCloseBtn");
        StoryGame();
        Assert.NotNull(Find("SkinIcon_BrushCapacity"));
        Assert.NotNull(Find("SkinIcon_Inv"));
        Assert.NotNull(Find("SkinIcon_Conversion"));
        Stroke(960, 1060);
        int points = Children("BrushContainer", "Brush(Clone)").Count;
        // With the brush booster the capacity is 600, so Ink reads the fill against 600; every
        // point drawn costs one.
        Assert.Equal(600 - points, Ink(600));
        Touch(Find("Brush(Clone)"), false);
        Do("wait 0.25");
        // The ball touching one point with both boosters live gives back 2 ink after the 0.25 s
        // wait, where the plain game gives 1.
        Assert.Equal(600 - points + 2, Ink(600));
    }

    [Fact]
    public void ExpiredBoosterFallsBackToTheDefault()
    {
        PlayerPrefs.SetInt("Guidetest1", 1);
        PlayerPrefs.SetInt("GameStarCount", 100);
        Do("wait 2", "click LuckDrawBtn", "click BuyBrushBtn", "click LuckDrawCloseBtn");
        // A negative duration makes the brush booster already expired when the game starts, so no
        // icon shows and the capacity stays at the default 300.
        Base.Instance.SetMaxBrushDurationTime(-301);
        StoryGame();
        Assert.Null(Find("SkinIcon_BrushCapacity"));
        Assert.Equal(300, Base.Instance.GetBrushCapacity());
    }

    [Fact]
    public void PopupShowsTwoSecondsFromItsLastMessage()
    {
        // Timeline: first popup at 2 s, second at 3.5 s. The 1.9 s wait ends 3.4 s after the first
        // message but only 1.9 s after the last, so the popup must still be up; the extra 0.2 s
        // passes two seconds from the last message and it is gone.
        Do("wait 2", "click EndlessBtn", "wait 1.5", "click EndlessBtn", "wait 1.9");
        Assert.NotNull(Find("PopupText"));
        Do("wait 0.2");
        Assert.Null(Find("Popup"));
    }

    [Fact]
    public void IntroDrawsLineAndBallThenTheEraserStartsTheGame()
    {
        Do("wait 2", "click StoryBtn", "wait 1");
        // One second into the intro neither the ball nor the game UI has been drawn yet.
        Assert.Null(Find("Role"));
        Assert.Null(Find("GameUI"));
        // Up to 20 game seconds of frames for the intro to finish by itself, with no skip.
        Until(() => Find("GameUI") != null, 20);
        Assert.True(Game.Instance.GetGameState());
        // A fill of 1 means the ball's draw-in animation ran to the end.
        Assert.Equal(1, Get<Image>("Role").fillAmount);
        Assert.Null(Find("Pencil"));
        Assert.Null(Find("SkipAnimBtn"));
        foreach (string sound in new[] { "DrawLine", "DrawRole", "EraserSound" }) Assert.Contains("[sound] " + sound, Output);
    }

    [Fact]
    public void SkipAnimStartsTheGameAtOnce()
    {
        // Skipping one second into the intro must give the same end state as waiting it out: UI,
        // ball, running game, plus a banner ad call.
        Do("wait 2", "click StoryBtn", "wait 1", "click SkipAnimBtn");
        Assert.NotNull(Find("GameUI"));
        Assert.NotNull(Find("Role"));
        Assert.True(Game.Instance.GetGameState());
        Assert.Contains("[ad] showBanner", Output);
    }

    [Fact]
    public void DrawingPlacesAPointEveryTenPixelsForOneInkEach()
    {
        StoryGame();
        Stroke(960, 1060);
        // Trace: a stroke from x=960 to x=1060 spans 100 px; a point every 10 px, counting both
        // ends, makes 11 points, so ink falls from 300 to 289. One game second later it has risen
        // back by one, to 290.
        Assert.Equal(11, Children("BrushContainer", "Brush(Clone)").Count);
        Assert.Equal(289, Ink());
        Do("wait 1");
        Assert.Equal(290, Ink());
    }

    [Fact]
    public void WithNoInkNothingIsDrawn()
    {
        StoryGame();
        // The first full-width stroke needs about 193 points and the second needs the same again,
        // more than the remaining ink, so ink ends at 0. The third stroke, higher on the screen at
        // y=800, must add no points; the earlier strokes all lie lower on the page.
        Stroke(0, 1920);
        Stroke(0, 1920, 300);
        Assert.Equal(0, Ink());
        Stroke(0, 1920, 800);
        Assert.DoesNotContain(Children("BrushContainer", "Brush(Clone)"), p => p.transform.localPosition.y > 200);
    }

    [Fact]
    public void BallCollectsAPointAFifthOfASecondLater()
    {
        StoryGame();
        Stroke(960, 1060);
        GameObject point = Find("Brush(Clone)");
        int ink = Ink();
        // Collection is delayed: 0.1 s after contact the point is still active, and by 0.25 s
        // (past a fifth of a second) it is gone and has returned one ink.
        Do("collide Role Brush(Clone)", "wait 0.1");
        Assert.True(point.activeSelf);
        Do("wait 0.15");
        Assert.False(point.activeSelf);
        Assert.Equal(ink + 1, Ink());
    }

    [Fact]
    public void MapScrollsPlacesItemsByDistanceAndRecyclesThem()
    {
        StoryGame();
        long start = Game.Instance.GetGameDistance();
        // BlockStep moves one frame and measures a block's x change: -4 per frame at normal speed,
        // checked to three decimals, while the distance grows by 1 for that frame.
        Assert.Equal(-4, BlockStep(), 3);
        Assert.Equal(start + 1, Game.Instance.GetGameDistance());
        Until(() => Game.Instance.GetGameDistance() > 23000, 420);
        // activeOnly is false so that pooled, inactive items also count as having been created.
        foreach (string item in new[] { "Block(Clone)", "trap(Clone)", "trap1(Clone)", "Prop(Clone)", "trapObs(Clone)" })
            Assert.True(Children("Map", item, false).Count > 0, item);
        // Past 22000 the bands only hold kinds 24 and up, and each obstacle is made from its kind.
        Assert.NotEmpty(Obstacles());
        // The slice strips the 9-character prefix "Obstacle_" and the 7-character suffix
        // "(Clone)", leaving the kind number; for Obstacle_24(Clone) it yields 24.
        Assert.All(Obstacles(), o => Assert.True(int.Parse(o.name[9..^7]) >= 24, o.name));
        // The map block count staying within 1 to 150 after 23000 distance shows blocks are
        // recycled rather than created without bound.
        Assert.InRange(Children("Map", "Block(Clone)", false).Count, 1, 150);
    }

    [Fact]
    public void PropsGiveInkInvincibilityAndObstaclesToEat()
    {
        StoryGame();
        GameObject heart = WaitForProp("PropHeart");
        // The full-width stroke spends ink first, so the heart's +15 is not lost against a full
        // tank.
        Stroke(0, 1920);
        int ink = Ink();
        Touch(heart, true);
        Assert.Equal(ink + 15, Ink());

        GameObject star = WaitForProp("PropStar");
        Touch(star, true);
        Assert.True(Game.Instance.role.GetInvincible());
        Assert.Equal(1, Game.Instance.GetStarCount());
        // While the star is active the page scrolls at -6 per frame instead of -4, and the eraser
        // falls back.
        Assert.Equal(-6, BlockStep(), 3);
        float eraser = Find("Eraser").transform.localPosition.x;
        Do("wait 0.3");
        Assert.True(Find("Eraser").transform.localPosition.x < eraser);
        // The ghost trail objects are created unnamed, so they carry Unity's default name.
        Assert.NotEmpty(Children("Ghosts", "New Game Object"));

        Until(() => Obstacles().Count > 0, 30);
        ink = Ink();
        GameObject obstacle = Obstacles()[0];
        // A collision (not a trigger) with an obstacle while invincible removes the obstacle and
        // gives 5 ink.
        Touch(obstacle, false);
        Assert.False(obstacle.activeSelf);
        Assert.Equal(ink + 5, Ink());
        Do("wait 11");
        Assert.False(Game.Instance.role.GetInvincible());
    }

    [Fact]
    public void DoubleTapBoostsThePageForHalfASecond()
    {
        StoryGame();
        // Down, up, down within one frame-step is a double tap; the finger stays down afterwards.
        Do("wait 1", "down 500 500", "up", "down 500 500");
        Assert.True(Game.Instance.role.GetAddSpeedState());
        long distance = Game.Instance.GetGameDistance();
        // During the boost a frame moves the page -6 and adds 2 to the distance; half a second
        // after release it is back to -4 and +1.
        Assert.Equal(-6, BlockStep(), 3);
        Assert.Equal(distance + 2, Game.Instance.GetGameDistance());
        Do("up", "wait 0.5");
        distance = Game.Instance.GetGameDistance();
        Assert.Equal(-4, BlockStep(), 3);
        Assert.Equal(distance + 1, Game.Instance.GetGameDistance());
    }

    [Fact]
    public void TutorialStopsTheGameFourTimesOnlyOnTheFirstRun()
    {
        // firstRun leaves Guidetest1 unset, so the tutorial is active.
        StoryGame(firstRun: true);
        string[] steps = { "*用手指画出点线让球躲避障碍", "*双击屏幕可以让球加速", "*画点线会消耗能量", "*五角星可以让球暴走" };
        // Each tutorial step is dismissed by a matching input: a drawn stroke for the first, a
        // double tap for the second, and a single tap for the last two.
        string[][] answers = { new[] { "down 900 600", "wait 0.05", "move 1000 600", "wait 0.05", "up" }, new[] { "down 500 500", "up", "down 500 500", "up" }, new[] { "down 500 500", "up" }, new[] { "down 500 500", "up" } };
        for (int i = 0; i < 4; i++)
        {
            Until(() => Find("GuideText") != null, 20);
            Assert.StartsWith(steps[i], TextOf("GuideText"));
            // The game is paused while a guide text is shown and resumes once it is answered.
            Assert.False(Game.Instance.GetGameState());
            Do(answers[i]);
            Assert.True(Game.Instance.GetGameState());
            Assert.Null(Find("GuideText"));
        }
        // Guidetest1 ends at 1, and the reboot reuses the same prefs file, so the second run shows
        // no guide for 20 s and keeps running.
        Assert.Equal(1, PlayerPrefs.GetInt("Guidetest1"));

        Boot();
        StoryGame(firstRun: true);
        Do("wait 20");
        Assert.Null(Find("GuideText"));
        Assert.True(Game.Instance.GetGameState());
    }

    [Fact]
    public void PauseButtonOrSpaceTogglesAndResetReloads()
    {
        StoryGame();
        Do("click PauseBtn");
        Assert.False(Game.Instance.GetGameState());
        // The pause button also logs a full-screen video ad call; space then toggles the pause
        // both ways.
        Assert.Contains("[ad] fullVideo", Output);
        Do("key space");
        Assert.True(Game.Instance.GetGameState());
        Do("key space");
        Assert.False(Game.Instance.GetGameState());
        Game old = Game.Instance;
        Do("click ResetBtn");
        // The old Game reads as destroyed under Unity's == while a new instance exists, back at
        // its intro.
        Assert.True(old == null);
        Assert.NotNull(Game.Instance);
        Assert.NotNull(Find("SkipAnimBtn"));
    }

    [Fact]
    public void GameOverCountsDownToTheResultPage()
    {
        StoryGame();
        // Touching the eraser ends the run and opens the revive page counting down from 3; after
        // three seconds it closes onto the results.
        Do("wait 2", "trigger Role Eraser");
        Assert.Equal("3", TextOf("ReviveTimeText"));
        Do("wait 1");
        Assert.Equal("2", TextOf("ReviveTimeText"));
        Do("wait 2");
        Assert.Null(Find("RevivePage"));
        long distance = Game.Instance.GetGameDistance();
        Assert.Equal("本次距离" + distance + "cm", TextOf("DistanceText"));
        Assert.Equal("最远距离" + distance + "cm", TextOf("MaxDistanceText"));
        // On this first run the distance is also the record, 5 stars are added and the new-record
        // marker shows; the prefs file started empty, so the saved total is 5.
        Assert.Equal("+5", TextOf("AddStarText"));
        Assert.NotNull(Find("NewResult"));
        Assert.Equal(5, PlayerPrefs.GetInt("GameStarCount"));

        // The second run is ended almost at once by a trigger contact, so it stays short of the
        // first run's record: the best distance is unchanged, no stars are added and no new-record
        // marker shows.
        Do("click RestartBtn", "click SkipAnimBtn", "trigger Role Main Camera", "wait 3.1");
        Assert.Equal("最远距离" + distance + "cm", TextOf("MaxDistanceText"));
        Assert.Equal("+0", TextOf("AddStarText"));
        Assert.Null(Find("NewResult"));
        Do("click BackHomeBtn");
        Assert.NotNull(Find("StoryBtn"));
    }

    [Fact]
    public void ReviveSpendsATicketOrCallsTheRewardAdThenCountsDown()
    {
        // One revive ticket is stored before the game, so the first revive spends it instead of
        // calling the reward ad.
        PlayerPrefs.SetInt("ReviveCount", 1);
        StoryGame();
        Stroke(960, 1060);
        Do("trigger Role Eraser", "click ReviveBtn");
        Assert.Equal(0, Base.Instance.GetReviveCount());
        // Reviving puts the ball back at (-300, 200) and pauses for a 3-second countdown; when
        // play resumes the ink is full at 300 again, although the stroke had spent 11.
        Assert.Equal(new Vector2(-300, 200), (Vector2)Find("Role").transform.localPosition);
        Assert.Equal("3", TextOf("TimeText"));
        Assert.False(Game.Instance.GetGameState());
        Do("wait 3.1");
        Assert.True(Game.Instance.GetGameState());
        Assert.Equal(300, Ink());
        Assert.DoesNotContain("[ad] showReward", Output);

        // With no ticket left, a second revive goes through the reward ad call instead.
        Do("trigger Role Eraser", "click ReviveBtn");
        Assert.Contains("[ad] showReward", Output);
        Assert.NotNull(Find("Role"));
        Assert.NotNull(Find("TimeText"));
    }

    [Fact]
    public void StoryRunUnlocksEachDoodleAtItsDistance()
    {
        StoryGame();
        // Distance grows about 1 per frame, so polling each frame catches the unlock within a few
        // units of its threshold; the asserted windows are 300 to 310 and 1460 to 1470.
        Until(() => Base.Instance.GetDoodlingState("Doodling_0"), 10);
        Assert.InRange(Game.Instance.GetGameDistance(), 300, 310);
        Assert.False(Base.Instance.GetDoodlingState("Doodling_1"));
        Until(() => Base.Instance.GetDoodlingState("Doodling_1"), 30);
        Assert.InRange(Game.Instance.GetGameDistance(), 1460, 1470);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockDoodlingIndex"));
    }

    [Fact]
    public void StoryEndsAtTheRedLineThroughThePageOntoTheDesktop()
    {
        StoryGame();
        Until(() => Find("BoundaryImg") != null, 500);
        // The red line appears after a long run (up to 500 game seconds) together with a desk
        // background and a logged remaining-count line.
        Assert.Contains("剩余100", Output);
        Assert.NotNull(Find("TableBgImg"));
        // The first contact with the line starts the sprint and stops the distance; another
        // contact a second later does not break through while the bar is not full.
        Do("collide Role BoundaryImg");
        Assert.NotNull(Find("Sprint"));
        long distance = Game.Instance.GetGameDistance();
        Do("wait 1", "collide Role BoundaryImg");
        Assert.Equal(distance, Game.Instance.GetGameDistance());
        Assert.Null(Find("Broken"));
        // 101 taps fill the sprint bar; a full bar draws SprintFill 600 wide.
        for (int i = 0; i < 101; i++) Do("down 500 500", "up");
        Do("show SprintFill");
        Assert.Contains("SprintFill (0, 0) size=(600, 40)", Output);
        // With a full bar the next contact breaks through: the broken image appears and the sprint
        // closes.
        Do("collide Role BoundaryImg", "wait 0.1");
        Assert.NotNull(Find("Broken"));
        Assert.Null(Find("Sprint"));
        Until(() => Find("Flee0Img") != null, 60);
        Assert.Equal("SplashDown", Get<Image>("Role").sprite.name);
        // The desktop fades in until its alpha reaches 1, by which point the second flee image is
        // gone and the desktop music has started.
        Until(() => Find("DesktopImg") != null && Get<Image>("DesktopImg").color.a >= 1, 20);
        Assert.Null(Find("Flee1Img"));
        Assert.Contains("[music] Music_xingguangshanshan", Output);
    }

    [Fact]
    public void DoodleBookPagesThroughTheDoodlesToTheSuccessPage()
    {
        PlayToDesktop();
        Do("click BookBtn");
        Assert.Equal("Doodling_0", Get<Image>("BookImg").sprite.name);
        Assert.Equal("黑夜", TextOf("BookTitle"));
        Assert.Equal("请更新最新版本!!!", TextOf("BookDesc"));
        // The book image fades in from nearly transparent to opaque within 1.2 s.
        Assert.True(Get<Image>("BookImg").color.a < 0.1f);
        Do("wait 1.2");
        Assert.True(Get<Image>("BookImg").color.a >= 1);
        Do("click NextBtn");
        Assert.Equal("打针", TextOf("BookTitle"));
        // Trace: one Next reaches the second doodle and 29 more pass the thirtieth, which opens
        // the success page while the title stays on the last doodle.
        for (int i = 0; i < 29; i++) Do("click NextBtn");
        Assert.NotNull(Find("SuccessPage"));
        Assert.Equal("死亡", TextOf("BookTitle"));
        // Prev from the success page only hides it, leaving the last doodle.
        Do("click PreBtn");
        Assert.Null(Find("SuccessPage"));
        Assert.Equal("死亡", TextOf("BookTitle"));
        // Closed, reopened, then Prev: the book closes.
        Do("click BookCloseBtn", "click BookBtn", "click PreBtn");
        Assert.Null(Find("Book"));
        Do("click BookBtn", "click BookHomeBtn");
        Assert.NotNull(Find("StoryBtn"));
    }

    [Fact]
    public void ProgressIsThereAfterARestart()
    {
        PlayerPrefs.SetInt("Guidetest1", 1);
        PlayerPrefs.SetInt("GameStarCount", 100);
        // Revive plus invincibility cost 20 of the 100 stars, so 80 must survive the reboot.
        Do("wait 2", "click LuckDrawBtn", "click BuyReviveBtn", "click BuyInvBtn", "click LuckDrawCloseBtn");
        StoryGame();
        // Playing past 350 distance unlocks Doodling_0 before the run is ended.
        Until(() => Game.Instance.GetGameDistance() > 350, 10);
        Do("trigger Role Eraser", "wait 3.1");
        long distance = Game.Instance.GetGameDistance();

        Boot();
        Do("wait 2", "click LuckDrawBtn");
        Assert.Equal("80", TextOf("GameStarText"));
        Assert.Equal("1", TextOf("LuckDrawText_3"));
        Assert.Matches("^0[45]:", TextOf("LuckDrawText_1"));
        Assert.True(Base.Instance.GetDoodlingState("Doodling_0"));
        // The saved story record equals the distance of the run that just ended.
        Assert.Equal(distance, Base.Instance.GetStoryMaxDistance(0, out _));
        Assert.True(Base.Instance.GetGuideState());
        Do("click LuckDrawCloseBtn");
        StoryGame();
        Assert.NotNull(Find("SkinIcon_Inv"));
        // The invincibility booster bought before the reboot still applies in a new game, with a
        // time of 15.
        Assert.Equal(15, Base.Instance.GetInvTime());
    }

    [Fact]
    public void ScaleImgStretchesToTheCanvasHeightKeepingProportions()
    {
        Do("wait 2");
        // Bg matches the 1920x1080 canvas; the show command prints BgPaper's position and size,
        // which are checked as text.
        Assert.Equal(new Vector2(1920, 1080), Get<RectTransform>("Bg").sizeDelta);
        Do("show BgPaper");
        Assert.Contains("BgPaper (120, 60) size=(960, 540)", Output);
    }

    [Fact]
    public void AdvScriptKeepsTheCallbacksAndCallsNeither()
    {
        Do("wait 2");
        bool called = false;
        // Output is remembered at this length so that only the lines after the call are searched
        // for ad calls.
        int at = Output.Length;
        AdvScript.Instance.ShowAdv("reward", () => called = true, () => called = true);
        Do("wait 1");
        Assert.False(called);
        Assert.DoesNotContain("[ad]", Output.Substring(at));
    }
}
