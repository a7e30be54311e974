// The host's console: builds the scene, then reads one command a line (wait S, key NAME,
// tap TYPE.MEMBER [N], background, foreground) and prints what a player would see after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds per simulated frame, passed as the delta to Host.Frame; "wait 1" therefore runs 50
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Child names printed even without "btn" or "Root", as parent.name plus the mark, e.g.
    /// "items0.locked" for the first character item.
    /// </summary>
    static readonly string[] Marks = { "selected", "locked", "already", "normal", "cannot" };

    public static void Main()
    {
        Scene.Build();
        string line;
        // Reading stops at end of input or once the game has asked to quit.
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line);
            Run(line);
            Print();
        }
        if (Host.quitRequested) Console.WriteLine("(the game quit)");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames: "wait 0.5" gives 0.5 / 0.02 = 25 frames, ending
                // early if the game quits.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0 && !Host.quitRequested; i--)
                    Host.Frame(FrameTime);
                break;
            // The name must match a KeyCode member exactly, as in "key Escape"; it is fed to one
            // frame.
            case "key": Host.Frame(FrameTime, (KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "tap": Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1); break;
            case "background": Host.Pause(true); break;
            case "foreground": Host.Pause(false); break;
            default: Console.WriteLine("commands: wait S | key NAME | tap TYPE.MEMBER [N] | background | foreground"); break;
        }
    }

    /// <summary>Touches a button: runs the public handler, or the UIButton field's onClick, of the
    /// n-th live component of that type.</summary>
    static void Tap(string target, int n)
    {
        string[] parts = target.Split('.');
        Type type = typeof(GamePlay).Assembly.GetType(parts[0]);
        // Matching components, derived types included, are numbered from 1 in FindObjectsOfType
        // order; an unknown type or too short a list yields null.
        MonoBehaviour c = type == null ? null : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(type.IsInstanceOfType).ElementAtOrDefault(n - 1);
        if (c == null) { Console.WriteLine("nothing to tap: " + target); return; }
        FieldInfo field = type.GetField(parts[1]);
        // A UIButton field runs each onClick delegate from a copy of the list, so a handler that
        // edits it does not disturb the loop; any other name is called as a public method with no
        // parameters.
        if (field != null && field.GetValue(c) is UIButton)
            foreach (EventDelegate d in ((UIButton)field.GetValue(c)).onClick.ToArray()) d.Execute();
        else
            type.GetMethod(parts[1], Type.EmptyTypes).Invoke(c, null);
    }

    static void Print()
    {
        foreach (UIWindow w in UnityEngine.Object.FindObjectsOfType<UIWindow>())
        {
            var labels = w.GetComponentsInChildren<UILabel>().Where(l => l.text != "").Select(l => l.name + " \"" + l.text + "\"");
            // Skip(1) drops the window's own transform, which comes first. As && binds tighter
            // than ||, a Marks name always passes; other names need "btn" in any case or a
            // trailing "Root", and no trailing "Sprite".
            var shown = w.GetComponentsInChildren<Transform>().Skip(1)
                .Where(t => (t.name.IndexOf("btn", StringComparison.OrdinalIgnoreCase) >= 0 || t.name.EndsWith("Root")) && !t.name.EndsWith("Sprite") || Marks.Contains(t.name))
                .Select(t => Marks.Contains(t.name) ? t.parent.name + "." + t.name : t.name);
            Console.WriteLine("  " + w.GetType().Name + ": " + string.Join(", ", labels) + " | showing: " + string.Join(" ", shown));
        }
        GamePlay game = GamePlay.Instance;
        if (game == null || game.GetRole() == null) return;
        // Each cube prints its height and angle, e.g. "L3@90°" for a cube at y 3 turned 90
        // degrees.
        var cubes = UnityEngine.Object.FindObjectsOfType<CubeObj>()
            .Select(c => string.Format(CultureInfo.InvariantCulture, "L{0}@{1:F0}°", c.transform.localPosition.y, c.GetDegree()));
        // The theme is the index of the first active ThemeData, -1 if none; score shows "-"
        // without a menu window.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  game: theme {0}, character at {1:F2}, cubes [{2}], score {3}",
            Array.FindIndex(game.allThemeData, t => t.gameObject.activeSelf), game.GetRole().transform.localPosition.y,
            string.Join(" ", cubes), MenuWindow.Instance == null ? "-" : MenuWindow.Instance.scoreLabel.text));
        if (AudioSource.played.Count > 0) Console.WriteLine("  sounds: " + string.Join(" ", AudioSource.played.Select(a => a.name)));
        // Clearing the list makes each print show only the sounds since the previous command.
        AudioSource.played.Clear();
    }
}
