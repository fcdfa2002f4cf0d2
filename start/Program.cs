// The start: the host's part, which the engine would play. It loads the scene (Scene.cs), runs its
// frames at a fixed step of game time and hands on typed input, one command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
        Quit();
    }

    // Loads the scene with its save in dataFolder and runs the first frame.
    public static void Start(string dataFolder)
    {
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        PlayerPrefs.Reload();
        Scene.Build();
        EngineLoop.Load();
        EngineLoop.Frame(Step);
    }

    public static void Quit() => EngineLoop.Quit();

    public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name);

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                for (int i = (int)Math.Ceiling(float.Parse(argument, CultureInfo.InvariantCulture) / Step); i > 1; i--) EngineLoop.Frame(Step);
                break;
            case "click" when words.Length == 2:
                Click(argument);
                break;
            case "tap" when words.Length == 3:
                Press(new Vector2(float.Parse(argument, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                return;
            case "tap" when words.Length == 2 && Find(argument) != null:
                Press(Camera.main.WorldToScreenPoint(Find(argument).transform.position));
                return;
            case "swipe" when argument == "up" || argument == "down":
                Press(new Vector2(540, 960), new Vector2(540, argument == "up" ? 1160 : 760));
                return;
            case "focus" when argument == "on" || argument == "off":
                EngineLoop.SendToAll("OnApplicationFocus", argument == "on");
                break;
            case "show":
                foreach (GameObject o in EngineLoop.objects.Where(o => o.activeInHierarchy))
                {
                    string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
                    if (text != null) Console.WriteLine(o.name + ": " + text);
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        EngineLoop.Frame(Step);
    }

    // A button takes the tap only where it is shown and interactable, and no raycast filter lets it pass.
    static void Click(string name)
    {
        GameObject target = Find(name);
        Button button = target?.GetComponent<Button>();
        if (target != null && target.components.OfType<ICanvasRaycastFilter>().Any(f => !f.IsRaycastLocationValid(new Vector2(540, 960), Camera.main)))
            Console.WriteLine(name + ": the touch passes through");
        else if (button != null && target.activeInHierarchy && button.interactable)
            button.onClick.Invoke();
        else
            Console.WriteLine(name + ": nothing to click");
    }

    // A finger down in one frame and up in the next, where it began or at the end of a drag.
    static void Press(Vector2 start, Vector2? end = null)
    {
        Input.Feed(new Touch { position = start, phase = TouchPhase.Began });
        EngineLoop.Frame(Step);
        Input.Feed(new Touch { position = end ?? start, phase = TouchPhase.Ended });
        EngineLoop.Frame(Step);
        Input.Feed();
    }
}
