// Stands in for the Unity player: registers the two scenes, loads scene 0, then reads one command a
// line from standard input and plays 0.02-s frames through the engine stand-in (stubs/UnityEngine).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Starts at the menu, then passes each input line to Do until input ends or the game has quit.
    /// hasQuit is tested before each read, so a quit stops the loop without reading another line.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Do(line);
    }

    /// <summary>Starts the player afresh at the menu.</summary>
    public static void Start()
    {
        // Show formats its floats with the current culture, so fixing that culture to invariant
        // keeps "." as the decimal point on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clearing the asset cache before the menu loads makes a restart build new sprites and
        // prefabs instead of reusing those of the previous run.
        Scenes.Reset();
        Player.Start(Scenes.Menu, Scenes.Game);
    }

    static void Frames(int count)
    {
        // Stops early once the game quits, so a long wait ends with the quit.
        for (int i = 0; i < count && !Application.hasQuit; i++) Player.Frame();
    }

    /// <summary>Plays one command: the mouse, the keyboard, the UI buttons, waiting or showing.</summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines, and lines whose first word starts with "#", are ignored as comments.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = string.Join(" ", words.Skip(1));
        // Every argument becomes a float, or NaN if it does not parse. A point needs exactly two
        // numbers and a number exactly one, so "click 3 x" gives [3, NaN], matches no guarded case
        // and falls through to the unknown-command default.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool point = numbers.Length == 2 && !numbers.Any(float.IsNaN), number = numbers.Length == 1 && !float.IsNaN(numbers[0]);
        switch (words[0])
        {
            case "move" when point:
                Input.MoveMouse(numbers[0], numbers[1]);
                Frames(1);
                break;
            // Moving, pressing and releasing each take their own frame. Scripts therefore see the
            // pointer arrive before the button goes down, and see down and up on different frames.
            case "click" when point:
                Input.MoveMouse(numbers[0], numbers[1]);
                Frames(1);
                Input.PressMouseButton(0);
                Frames(1);
                Input.ReleaseMouseButton(0);
                Frames(1);
                break;
            // Moves and presses in one frame and leaves the button held. A later "up" releases it,
            // so move commands in between drag.
            case "down" when point:
                Input.MoveMouse(numbers[0], numbers[1]);
                Input.PressMouseButton(0);
                Frames(1);
                break;
            case "up" when words.Length == 1:
                Input.ReleaseMouseButton(0);
                Frames(1);
                break;
            case "rclick" when words.Length == 1:
                Input.PressMouseButton(1);
                Frames(1);
                Input.ReleaseMouseButton(1);
                Frames(1);
                break;
            // The argument must equal a KeyCode name exactly, case included, because the string
            // comparison is ordinal.
            case "key" when Enum.GetNames(typeof(KeyCode)).Contains(arg):
                var key = Enum.Parse<KeyCode>(arg);
                Input.PressKey(key);
                Frames(1);
                Input.ReleaseKey(key);
                Frames(1);
                break;
            case "scroll" when number:
                Input.Scroll(numbers[0]);
                Frames(1);
                break;
            case "press":
            case "hover":
            case "leave":
                // The button name is every word after the command, rejoined with single spaces.
                UseButton(words[0], arg);
                break;
            case "wait" when number:
                // Seconds become whole frames. With 0.02-s frames, "wait 1" plays 50 frames and
                // "wait 0.005" rounds to 0; a negative time plays none.
                Frames((int)Math.Round(numbers[0] / Player.FrameTime));
                break;
            case "show" when words.Length == 1:
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    static void UseButton(string use, string name)
    {
        // The action stays null unless the named button exists and is active in the hierarchy.
        // Buttons made without a hover or leave action also give null here and are reported the
        // same way.
        Action action = null;
        if (Scenes.Buttons.TryGetValue(name, out Scenes.Button button) && button.gameObject != null && button.gameObject.activeInHierarchy)
            action = use == "press" ? button.press : use == "hover" ? button.hover : button.leave;
        if (action == null)
        {
            Console.WriteLine($"no active button to {use}: {name}");
            return;
        }
        // An exception thrown by the action is logged and the frame still plays, so one failing
        // button does not end the session.
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
        Frames(1);
    }

    /// <summary>
    /// Joins names from the root down, e.g. "UI/Server/Price" for the price label of the Server
    /// store button.
    /// </summary>
    public static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>
    /// Paths need not be unique. The first matching object in Player.Objects is returned, or null
    /// when none matches.
    /// </summary>
    public static GameObject Find(string path) => Player.Objects.FirstOrDefault(o => Path(o) == path);

    static string Name(UnityEngine.Object o) => o == null ? "none" : o.name;

    /// <summary>The screen: one line per active object that shows something.</summary>
    public static string Show()
    {
        // The header line comes first; then each active object adds one line for each shown
        // component it has.
        var screen = new StringBuilder($"scene {Player.scene}, time {Time.time:F2}, timeScale {Time.timeScale:F2}\n");
        foreach (GameObject go in Player.Objects.Where(o => o.activeInHierarchy))
        {
            string path = Path(go);
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled)
                screen.Append($"{path} {(Vector2)go.transform.position} sprite {Name(sprite.sprite)}\n");
            var line = go.GetComponent<LineRenderer>();
            if (line != null && line.enabled)
                screen.Append($"{path} line {(Vector2)line.GetPosition(0)}-{(Vector2)line.GetPosition(1)} width {line.startWidth:F2} material {Name(line.material)}\n");
            var text = go.GetComponent<Text>();
            if (text != null)
                screen.Append($"{path} text \"{text.text}\"\n");
            var image = go.GetComponent<Image>();
            if (image != null)
                screen.Append($"{path} image {Name(image.sprite)} fill {image.fillAmount:F2}\n");
        }
        return screen.ToString();
    }
}
