using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the console player does: the boot scene on a fresh PlayerPrefs file with a
/// fixed seed, then typed commands and frames. A command that can't be done, or a script that
/// throws, fails the test.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected PlayerTest()
    {
        Console.SetOut(output);
        Boot();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Starts the program (again) on this test's PlayerPrefs file.</summary>
    protected void Boot() => Program.Start(prefs, 7);

    protected string Output => output.ToString();

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            int at = output.GetStringBuilder().Length;
            Program.Command(command);
            Assert.DoesNotContain("can't do", output.GetStringBuilder().ToString(at, output.GetStringBuilder().Length - at));
        }
    }

    /// <summary>Runs frames until the condition holds, at most the given game seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Program.FrameTime)
        {
            Assert.True(t < seconds, "not reached in " + seconds + " s");
            EngineHost.Frame(Program.FrameTime);
        }
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    /// <summary>Ink left, read off HeartImg's fill.</summary>
    protected static int Ink(int capacity = 300) => (int)Math.Round(Get<Image>("HeartImg").fillAmount * capacity);

    protected static List<GameObject> Children(string parent, string name, bool activeOnly = true) => Children(parent, n => n == name, activeOnly);

    protected static List<GameObject> Children(string parent, Func<string, bool> name, bool activeOnly = true)
    {
        var found = new List<GameObject>();
        Transform t = Find(parent).transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (name(child.name) && (child.activeSelf || !activeOnly)) found.Add(child);
        }
        return found;
    }

    /// <summary>Home, then a story game past its intro (skipped); the tutorial counts as done
    /// unless this is the first run.</summary>
    protected void StoryGame(bool firstRun = false)
    {
        if (!firstRun) PlayerPrefs.SetInt("Guidetest1", 1);
        Do("wait 2", "click StoryBtn", "wait 0.5", "click SkipAnimBtn");
    }

    /// <summary>A stroke from (x0, y) to (x1, y) in screen pixels.</summary>
    protected void Stroke(float x0, float x1, float y = 540)
    {
        Do($"down {x0} {y}", "wait 0.05", $"move {x1} {y}", "wait 0.05", "up");
    }

    /// <summary>A physics contact with one given object, as the player's collide/trigger does.</summary>
    protected static void Touch(GameObject other, bool trigger)
    {
        EngineHost.Frame(Program.FrameTime, () => EngineHost.Contact(Find("Role"), other, trigger));
    }

    /// <summary>Runs until a map prop with that sprite (PropHeart, PropStar) is out.</summary>
    protected static GameObject WaitForProp(string sprite)
    {
        GameObject Prop() => Children("Map", "Prop(Clone)").Find(p => p.GetComponent<Image>().sprite.name == sprite);
        Until(() => Prop() != null, 120);
        return Prop();
    }

    protected static float BlockStep()
    {
        Transform block = Find("Block(Clone)").transform;
        float x = block.localPosition.x;
        EngineHost.Frame(Program.FrameTime);
        return block.localPosition.x - x;
    }

    /// <summary>The obstacles on the page, named by their kind: Obstacle_N(Clone).</summary>
    protected static List<GameObject> Obstacles() => Children("Map", n => n.StartsWith("Obstacle_"));

    /// <summary>A story game played to the red line, through the page, to the desktop.</summary>
    protected void PlayToDesktop()
    {
        StoryGame();
        Until(() => Find("BoundaryImg") != null, 500);
        Do("collide Role BoundaryImg");
        for (int i = 0; i < 101; i++) Do("down 500 500", "up");
        Do("collide Role BoundaryImg");
        Until(() => Find("DesktopImg") != null && Get<Image>("DesktopImg").color.a >= 1, 60);
    }
}
