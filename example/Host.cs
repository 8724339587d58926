using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: steps frames and turns command lines into clicks, touches, keys
/// and contacts. Run returns what the command printed: the lines logged and, after each frame, the
/// screen lines that went away ("- ") and came up ("+ ").
/// </summary>
public static class Host
{
    static List<string> shown = new List<string>();

    static float FrameRate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

    /// <summary>Points persistentDataPath at the folder, registers the scenes and loads scene 0.</summary>
    public static string Start(string saveFolder)
    {
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        return Capture(() => { Engine.LoadScene(0); Step(); });
    }

    /// <summary>
    /// What the one who starts a Test launch sets: the level, as "STAGE MODE VEHICLE" by their enum
    /// names (House Free Medic), and new settings.
    /// </summary>
    public static void SetTestLevel(string level)
    {
        string[] words = level.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Config.testLevelData = new TestLevelData
        {
            stageType = (StageType)Enum.Parse(typeof(StageType), words[0]),
            gameMode = (GameMode)Enum.Parse(typeof(GameMode), words[1]),
            vehicleID = (VehicleID)Enum.Parse(typeof(VehicleID), words[2])
        };
        Config.settingsData = new SettingsData();
    }

    public static string Run(string command)
    {
        return Capture(() => Do(command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
    }

    static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds * FrameRate));
        for (int i = 0; i < frames; i++)
        {
            Step();
        }
    }

    /// <summary>
    /// One frame, then the screen lines that went away ("- ") and came up ("+ "); a line whose
    /// object is still there with a new value only comes up.
    /// </summary>
    static void Step()
    {
        Engine.Step(1f / FrameRate);
        List<string> now = Screen();
        List<string> added = now.Except(shown).ToList();
        shown.Except(now).Where(line => !added.Any(other => Key(other) == Key(line))).ToList().ForEach(line => Console.WriteLine("- " + line));
        added.ForEach(line => Console.WriteLine("+ " + line));
        shown = now;
    }

    /// <summary>The object at the path (an active one first).</summary>
    public static GameObject Find(string path)
    {
        GameObject found = Engine.Objects.Where(go => PathOf(go) == path).OrderBy(go => !go.activeInHierarchy).FirstOrDefault();
        if (found == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return found;
    }

    /// <summary>The names from the root; a name that an earlier sibling also has gets #1, #2...</summary>
    static string PathOf(GameObject go)
    {
        Transform parent = go.transform.parent;
        if (parent == null)
        {
            return go.name;
        }
        int same = 0;
        for (int i = 0; i < go.transform.GetSiblingIndex(); i++)
        {
            same += parent.GetChild(i).name == go.name ? 1 : 0;
        }
        return PathOf(parent.gameObject) + "/" + go.name + (same > 0 ? "#" + same : "");
    }

    /// <summary>
    /// The active screens and panels (names ending in Screen, Panel or PopUp), texts, buttons,
    /// hold buttons, images that are not full (their fill) and objects that can be touched.
    /// </summary>
    public static List<string> Screen()
    {
        var lines = new List<string>();
        foreach (GameObject root in Engine.Objects.Where(go => go.transform.parent == null))
        {
            List(root, lines);
        }
        return lines;
    }

    static void List(GameObject go, List<string> lines)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        string path = PathOf(go);
        string name = go.name.Replace("(Clone)", "");
        string line = path;
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            line += " \"" + text.text + "\"";
        }
        Button button = go.GetComponent<Button>();
        Image image = go.GetComponent<Image>();
        if (button != null)
        {
            bool selected = image != null && image.color == button.colors.highlightedColor && image.color != button.colors.normalColor;
            line += (button.interactable ? " [button" : " [button off") + (selected ? " selected]" : "]");
        }
        else if (image != null && image.fillAmount < 1f)
        {
            line += " fill " + Math.Max(0f, image.fillAmount).ToString("0.0", CultureInfo.InvariantCulture);
        }
        if (go.GetComponent<ButtonController>() != null)
        {
            line += " [hold]";
        }
        if (go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled)
        {
            line += " (touch)";
        }
        if (line != path || name.EndsWith("Screen") || name.EndsWith("Panel") || name.EndsWith("PopUp"))
        {
            lines.Add(line);
        }
        foreach (Transform child in go.transform)
        {
            List(child.gameObject, lines);
        }
    }

    static string Key(string line)
    {
        return line.Split(' ')[0];
    }

    static string Capture(Action action)
    {
        shown = Screen();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static void Do(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : "";
        var pointer = new PointerEventData();
        switch (words[0])
        {
            case "click":
                Button button = Find(arg).GetComponent<Button>();
                if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                {
                    throw new ArgumentException(arg + " cannot be clicked");
                }
                button.onClick.Invoke();
                break;
            case "down":
                Find(arg).GetComponent<ButtonController>().OnPointerDown(pointer);
                break;
            case "up":
                Find(arg).GetComponent<ButtonController>().OnPointerUp(pointer);
                break;
            case "drag":
            case "swipe":
                pointer.position = new Vector2(Number(arg), Number(words[2]));
                TouchPanelController panel = UnityEngine.Object.FindObjectOfType<TouchPanelController>();
                panel.OnDrag(pointer);
                if (words[0] == "swipe")
                {
                    panel.OnEndDrag(pointer);
                }
                break;
            case "key":
            case "unkey":
                Key(arg, words[0] == "key");
                break;
            case "touch":
                Engine.Contact(Find(arg), Find(words[2]));
                break;
            case "wait":
                Wait(Number(arg));
                return;
            case "push":
                Firebase.Messaging.FirebaseMessaging.ReceiveMessage(arg);
                break;
            case "offline":
                Engine.Offline = arg == "on";
                break;
            case "pause":
            case "resume":
                Engine.SendMessageToAll("OnApplicationPause", words[0] == "pause");
                break;
            case "screen":
                Step();
                Screen().ForEach(Console.WriteLine);
                return;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Step();
    }

    /// <summary>
    /// An axis name (Horizontal, Vertical) sets the axis to 1, or to -1 with a leading minus
    /// (key -Vertical); unkey sets it back to 0. Any other name is a KeyCode held until unkey.
    /// </summary>
    static void Key(string name, bool down)
    {
        string axis = name.TrimStart('-');
        if (axis == "Horizontal" || axis == "Vertical")
        {
            Input.SetAxis(axis, down ? (name.StartsWith("-") ? -1f : 1f) : 0f);
        }
        else
        {
            Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name), down);
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
