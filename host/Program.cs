// The console player: starts a scene, reads commands from standard input, one a line, and prints
// what happens. See README.md for the commands.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text. Main reads lines, Run parses each into a command and hands it to
/// Click, Set, Drag, wait or Show. Each of these finds its target through Split, FindType and Find
/// among the live objects that Engine holds.
/// </summary>
public static class Player
{
    public static int Main(string[] args)
    {
        // Prefs are opened before the first scene loads, so game code that reads PlayerPrefs while
        // starting sees the saved values. GAME_PREFS overrides the file path.
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt");
        Start(args.Length > 0 ? args[0] : "Menu");
        bool echo = Console.IsInputRedirected;
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
                Console.WriteLine("> " + line.Trim());
            if (!Run(line))
                break;
        }
        return 0;
    }

    /// <summary>Loads the first scene; its components' Start waits for the first command that is not a set.</summary>
    public static void Start(string scene)
    {
        // The builder and the scene list go to Engine before LoadScene. ApplySceneLoad follows at
        // once, so the scene is in place before the first command is read.
        Engine.sceneBuilder = Scenes.Build;
        Engine.scenes = Scenes.Names;
        Engine.LoadScene(scene);
        Engine.ApplySceneLoad();
        Console.WriteLine("-- scene " + scene + " --");
    }

    /// <summary>Runs one command; false once the player ends.</summary>
    public static bool Run(string line)
    {
        // A line gives at most three words, and the third keeps its inner spaces: "set Menu.title
        // Hello there" gives set, Menu.title and "Hello there".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string command = words[0];
        if (command == "quit")
            return false;
        // Every command except set first runs the pending Start calls. So a run of set lines at
        // the beginning can change inspector values before any Start sees them.
        if (command != "set")
            Engine.RunStarts();
        try
        {
            switch (command)
            {
                case "click":
                    // A missing target makes words[1] throw IndexOutOfRangeException, which the
                    // filter below turns into a "cannot" line.
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "set":
                    Set(words[1], words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "drag":
                    Drag(words[1], words[2]);
                    break;
                case "wait":
                    // Seconds become whole frames: with 0.02 s frames, "wait 0.5" runs 25 frames.
                    // Math.Round rounds halves to even, and a wait shorter than half a frame runs
                    // none.
                    int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameSeconds);
                    for (int f = 0; f < frames && !Engine.quit; f++)
                        SceneChanged(Engine.Frame());
                    // Returning here skips the EndOfFrame step below, and each Frame call has
                    // already reported its own scene change.
                    return !Engine.quit;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command " + command + "; the commands are click, set, drag, wait, show, quit");
                    return true;
            }
        }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is MissingMemberException)
        {
            Console.WriteLine("cannot " + line.Trim() + ": " + e.Message);
        }
        // The frame ends after every command that reaches this point, failed ones too, and the new
        // scene name is printed if the scene changed.
        SceneChanged(Engine.EndOfFrame());
        return !Engine.quit;
    }

    static void SceneChanged(bool loaded)
    {
        if (loaded)
            Console.WriteLine("-- scene " + Engine.activeScene + " --");
    }

    /// <summary>
    /// Global-namespace types win over namespaced types of the same name. A name that matches
    /// nothing throws ArgumentException, which Run reports.
    /// </summary>
    static Type FindType(string name) =>
        typeof(Player).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace == null)
        ?? typeof(Player).Assembly.GetTypes().FirstOrDefault(t => t.Name == name)
        ?? throw new ArgumentException("no type " + name);

    /// <summary>The first live component of a type, in the order the scene holds them.</summary>
    public static Component Find(Type type)
    {
        // Objects are walked in Engine's order, and IsInstanceOfType also matches subclasses, so
        // when two live components match, the earlier one is always used.
        foreach (GameObject go in Engine.Objects)
            foreach (Component c in go.GetComponents())
                if (type.IsInstanceOfType(c))
                    return c;
        return null;
    }

    static (Type type, string member) Split(string target)
    {
        // The split is at the last dot, so "Mini1.score" is type Mini1 and member score.
        int dot = target.LastIndexOf('.');
        if (dot < 0)
            throw new ArgumentException("write it as Component.member");
        return (FindType(target.Substring(0, dot)), target.Substring(dot + 1));
    }

    /// <summary>Calls a public method as a Button's On Click does: arg a whole number, else a text.</summary>
    static void Click(string target, string arg)
    {
        var (type, name) = Split(target);
        int count = arg == null ? 0 : 1;
        // Public instance and static methods both count. The method is picked by name and by
        // parameter count, zero or one, depending on whether an argument was given. Among matches,
        // the first one found is taken.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count)
            ?? throw new MissingMethodException("no public method " + target + " taking " + count + " argument(s)");
        object self = method.IsStatic ? null : Find(type) ?? throw new ArgumentException("no live " + type.Name + " in the scene");
        // An int parameter gets the argument parsed as a whole number. Every other parameter gets
        // the text as it is, and Invoke rejects a type mismatch with ArgumentException.
        object[] values = count == 0 ? null : new[] { method.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)arg };
        object result = method.Invoke(self, values);
        // A method that returns IEnumerator runs as a coroutine on its own component. A static
        // method has no component, so its routine is not started.
        if (result is IEnumerator routine && self is MonoBehaviour mb)
            mb.StartCoroutine(routine);
    }

    /// <summary>Types into an InputField or Text, or sets an inspector or static value.</summary>
    static void Set(string target, string value)
    {
        var (type, name) = Split(target);
        FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            ?? throw new MissingFieldException("no public field " + target);
        object self = field.IsStatic ? null : Find(type) ?? throw new ArgumentException("no live " + type.Name + " in the scene");
        // The field's current value decides what happens. A field holding an InputField or Text
        // keeps that object and only its text changes, as typing would; anything else is replaced
        // by the converted value.
        object current = field.GetValue(self);
        if (current is InputField input)
            input.text = value;
        else if (current is Text text)
            text.text = value;
        else
            field.SetValue(self, Convert(value, field.FieldType));
    }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, value);
        if (type == typeof(string))
            return value;
        // Invariant culture makes "0.5" mean one half on any machine. Enum names must match
        // exactly, and Enum.Parse throws ArgumentException on a name it doesn't know.
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Mouse at the label, BeignDrag, mouse at the target, Drag, EndDrag.</summary>
    static void Drag(string labelName, string targetName)
    {
        GameObject label = GameObject.Find(labelName) ?? throw new ArgumentException("no object " + labelName);
        GameObject target = GameObject.Find(targetName) ?? throw new ArgumentException("no object " + targetName);
        DragNDrop drag = label.GetComponent<DragNDrop>() ?? throw new ArgumentException(labelName + " is no DragNDrop label");
        // The pointer is placed at the label before BeignDrag and at the target before Drag, so
        // each call finds it where a real drag would have it. EndDrag then drops at the target.
        Input.mousePosition = label.transform.position;
        drag.BeignDrag();
        Input.mousePosition = target.transform.position;
        drag.Drag();
        drag.EndDrag();
    }

    /// <summary>Every public Text, Button, Canvas, Slider, InputField, image and GameObject field of
    /// the scene's own components, arrays by index, then all PlayerPrefs.</summary>
    public static void Show()
    {
        Console.WriteLine("scene " + Engine.activeScene + ", time " + Engine.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale);
        foreach (GameObject go in Engine.Objects.ToArray())
            foreach (Component c in go.GetComponents())
            {
                // Only the game's own scripts are listed. Components with a namespace, such as the
                // UI ones, and components that aren't MonoBehaviours are skipped. Array fields
                // print one line per element, labelled like Mini6.n[0].
                if (c.GetType().Namespace != null || !(c is MonoBehaviour))
                    continue;
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(c);
                    if (value is Array array)
                    {
                        for (int a = 0; a < array.Length; a++)
                            ShowValue(c.GetType().Name + "." + field.Name + "[" + a + "]", array.GetValue(a));
                    }
                    else
                        ShowValue(c.GetType().Name + "." + field.Name, value);
                }
            }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(kv => kv.Key + "=" + kv.Value)));
    }

    static void ShowValue(string label, object value)
    {
        // Arms are tried in order and the first match wins, so a destroyed GameObject prints
        // "destroyed" before the general GameObject arm is reached. Any other type gives null and
        // prints nothing. A Text shows its colour only when it differs from Text.defaultColor, and
        // its line breaks print as a backslash and n.
        string shown = value switch
        {
            Text t => "\"" + t.text.Replace("\n", "\\n") + "\"" + (t.color != Text.defaultColor ? " (" + t.color + ")" : ""),
            Button b => b.interactable ? "unlocked" : "locked",
            Canvas c => c.enabled ? "on" : "off",
            Slider s => s.value.ToString(CultureInfo.InvariantCulture) + " / " + s.maxValue.ToString(CultureInfo.InvariantCulture),
            InputField i => "input \"" + i.text + "\"",
            RawImage r => (r.texture == null ? "no texture" : r.texture.ToString()) + ", uvRect " + r.uvRect,
            Image i => "sprite " + (i.sprite == null ? "none" : i.sprite.name),
            GameObject g when g.destroyed => "destroyed",
            GameObject g => (g.activeSelf ? "active" : "inactive") + (g.GetComponentInChildren<Text>() is Text t ? " \"" + t.text + "\"" : ""),
            _ => null,
        };
        if (shown != null)
            Console.WriteLine("  " + label + ": " + shown);
    }
}
