using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console player: does the host's part for the game's scripts. It starts the boot scene,
/// runs frames at 60 per second and takes typed commands from standard input, one per line.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start(Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"), Environment.TickCount);
        string line;
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
    }

    /// <summary>Names the PlayerPrefs file, seeds Random, loads the boot scene "Main".</summary>
    public static void Start(string prefsFile, int seed)
    {
        EngineHost.Reset();
        EngineHost.SetPrefsFile(prefsFile);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene("Main");
        EngineHost.Frame(0);
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Button button = Find(rest)?.GetComponent<Button>();
                    if (button == null) throw new ArgumentException("no active button " + rest);
                    EngineHost.Frame(FrameTime, button.onClick.Invoke);
                    break;
                case "down":
                    EngineHost.MouseDown(Point(words));
                    EngineHost.Frame(FrameTime);
                    break;
                case "move":
                    EngineHost.MouseMove(Point(words));
                    EngineHost.Frame(FrameTime);
                    break;
                case "up":
                    EngineHost.MouseUp();
                    EngineHost.Frame(FrameTime);
                    break;
                case "key":
                    if (rest != "space") throw new ArgumentException("unknown key " + rest);
                    EngineHost.KeyDown(KeyCode.Space);
                    EngineHost.Frame(FrameTime);
                    break;
                case "slide":
                    string name = string.Join(" ", words.Skip(1).SkipLast(1));
                    Slider slider = Find(name)?.GetComponent<Slider>();
                    if (slider == null) throw new ArgumentException("no active slider " + name);
                    float value = float.Parse(words[^1], CultureInfo.InvariantCulture);
                    EngineHost.Frame(FrameTime, () => slider.value = value);
                    break;
                case "collide":
                case "trigger":
                    // The first word names A, the rest of the line B (B may hold spaces: "Main Camera").
                    GameObject a = Find(words[1]), b = Find(string.Join(" ", words.Skip(2)));
                    if (a == null || b == null) throw new ArgumentException("no active object " + (a == null ? words[1] : string.Join(" ", words.Skip(2))));
                    EngineHost.Frame(FrameTime, () => EngineHost.Contact(a, b, words[0] == "trigger"));
                    break;
                case "show":
                    if (words.Length == 1)
                    {
                        foreach (GameObject root in EngineHost.Roots) Show(root, "");
                    }
                    else
                    {
                        Show(Find(rest) ?? throw new ArgumentException("no active object " + rest), "");
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line.Trim());
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("can't do '" + line.Trim() + "': " + e.Message);
        }
        return true;
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) EngineHost.Frame(FrameTime);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static Vector2 Point(string[] words) => new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));

    /// <summary>The active tree as text: names, local positions, sizes, texts, images, sliders.</summary>
    static void Show(GameObject go, string indent)
    {
        if (!go.activeSelf) return;
        var line = new StringBuilder(indent + go.name + " " + (Vector2)go.transform.localPosition + " size=" + ((RectTransform)go.transform).sizeDelta);
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        if (text != null) line.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
        if (image != null) line.Append(FormattableString.Invariant($" image={image.sprite?.name ?? "-"} fill={image.fillAmount:0.###} alpha={image.color.a:0.##}"));
        if (slider != null) line.Append(FormattableString.Invariant($" value={slider.value:0.###}"));
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
