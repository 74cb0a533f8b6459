/*
 * Checks the rules behind the jobs by calling game components directly alongside the player's
 * commands: which obstacle kinds the obstacle script offers by distance or unlock index, how the
 * sprint bar and countdown treat edge values, how drawn points are pooled, how the eraser moves,
 * and how ScaleImg fills the canvas width. Obstacle offers are sampled through the
 * ObstaclesOffered helper rather than waiting for them to appear on the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : PlayerTest
{
    /// <summary>
    /// Calls Create forty times and collects each result's index in Obs; the set holds the kinds
    /// that come up in those forty draws.
    /// </summary>
    static HashSet<int> ObstaclesOffered()
    {
        var offered = new HashSet<int>();
        for (int i = 0; i < 40; i++) offered.Add(ObstacleScript.Instance.Obs.IndexOf(ObstacleScript.Instance.Create()));
        return offered;
    }

    [Fact]
    public void ObstaclesFollowTheStoryDistanceBand()
    {
        StoryGame();
        // At the start of a story run only kind 0 is offered; past 1100 distance kind 1 joins it.
        Assert.Equal(new HashSet<int> { 0 }, ObstaclesOffered());
        Until(() => Game.Instance.GetGameDistance() > 1100, 30);
        Assert.Equal(new HashSet<int> { 0, 1 }, ObstaclesOffered());
    }

    [Fact]
    public void EndlessOffersObstaclesByUnlockIndexAndUnlocksNothing()
    {
        PlayerPrefs.SetInt("Guidetest1", 1);
        PlayerPrefs.SetInt("UnlockDoodlingIndex", 5);
        Do("wait 2", "click EndlessBtn", "wait 0.5", "click SkipAnimBtn");
        // In endless mode an unlock index of 5 offers kinds 0 to 2, and playing past 2200 still
        // leaves Doodling_3 locked.
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, ObstaclesOffered());
        Until(() => Game.Instance.GetGameDistance() > 2200, 60);
        Assert.False(Base.Instance.GetDoodlingState("Doodling_3"));
    }

    [Fact]
    public void SprintBarClampsBetweenEmptyAndFull()
    {
        StoryGame();
        SprintScript sprint = Game.Instance._Sprint;
        sprint.Show();
        // A value of 1.5 is clamped to 1 (fill 600 wide) and -1 to 0 (fill 0 wide).
        sprint.SetSlider(1.5f);
        Assert.Equal(1, sprint.GetValue());
        Assert.Equal(600, Get<RectTransform>("SprintFill").sizeDelta.x);
        sprint.SetSlider(-1);
        Assert.Equal(0, sprint.GetValue());
        Assert.Equal(0, Get<RectTransform>("SprintFill").sizeDelta.x);
    }

    [Fact]
    public void CountDownEndsAtZeroAndAZeroStartStillWaitsASecond()
    {
        StoryGame();
        int ended = 0;
        // A 2-second countdown shows "1" after 1.05 s and fires its callback once after about 2 s,
        // closing with "0" shown; a 0-second start fires only after a full second, not at 0.9 s.
        Game.Instance._CountDown.StartCountDown(2, () => ended++);
        Do("wait 1.05");
        Assert.Equal("1", TextOf("TimeText"));
        Do("wait 1");
        Assert.Equal(1, ended);
        Assert.Null(Find("CountDown"));
        Assert.Equal("0", Game.Instance._CountDown.TimeText.text);

        Game.Instance._CountDown.StartCountDown(0, () => ended++);
        Do("wait 0.9");
        Assert.Equal(1, ended);
        Do("wait 0.2");
        Assert.Equal(2, ended);
    }

    [Fact]
    public void PointsLeavingTheScreenGoBackToThePoolAndAreReused()
    {
        StoryGame();
        Stroke(960, 1060);
        var first = Children("BrushContainer", "Brush(Clone)");
        Until(() => Children("BrushContainer", "Brush(Clone)").Count == 0, 10);
        Stroke(960, 1060);
        // After every point has left the screen, a second identical stroke gets the very same
        // objects back, in the same order.
        Assert.Equal(first, Children("BrushContainer", "Brush(Clone)"));
    }

    [Fact]
    public void EraserChasesToTheFrontBacksOffFromAStarAndStops()
    {
        StoryGame();
        float X() => Find("Eraser").transform.localPosition.x;
        Until(() => X() >= -600, 15);
        Do("wait 1");
        // The eraser advances to x=-600 and holds there within half a unit.
        Assert.InRange(X(), -600.5f, -599.5f);

        Touch(WaitForProp("PropStar"), true);
        // After a star the eraser backs off to -1000 or further and stands still; once
        // invincibility ends it moves forward again.
        Until(() => X() <= -1000, 15);
        float stopped = X();
        Do("wait 1");
        Assert.Equal(stopped, X());
        Until(() => !Game.Instance.role.GetInvincible(), 12);
        Do("wait 1");
        Assert.True(X() > stopped);
    }

    [Fact]
    public void ScaleImgWithScaleWTakesTheFullCanvasWidth()
    {
        Do("wait 2");
        GameObject wide = new GameObject("Wide");
        wide.transform.SetParent(Find("Canvas").transform);
        wide.AddComponent<Image>();
        wide.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 800);
        ScaleImg scale = wide.AddComponent<ScaleImg>();
        scale._Canvas = Get<Canvas>("Canvas");
        scale.ScaleW = true;
        Do("wait 0.1");
        // With ScaleW set, a 1000x800 image is resized to the full 1920x1080 canvas within 0.1 s.
        Assert.Equal(new Vector2(1920, 1080), wide.GetComponent<RectTransform>().sizeDelta);
    }
}
