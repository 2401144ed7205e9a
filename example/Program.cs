/*
 * Runs the game from text commands. Main registers the scenes, loads Loading, then hands each
 * input line to Command until input ends or the engine asks to quit. Command splits a line into
 * words: the first picks the action, and the second is the object name or argument; every command
 * ends with Engine.Flush. Tap plays out a touch in order: EasyTouch's events, then the tk2d button
 * if the UI camera's mask reaches the object's layer, then OnMouseDown. Any, Show and Format find
 * objects through Engine.Live and print an object, its children and its components' public fields.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: starts at scene Loading and reads one command a line from standard input
/// (tap, key, wait, send, enable, show, yes, no), printing what happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Loading");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // The line is echoed when input is redirected, so a transcript shows each command
            // above its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Command(line);
        }
        // The input has ended: the program closes as the application does.
        Engine.Quit();
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // This is null for a one-word command, which lets a bare "tap" touch empty space.
        string name = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "tap": Tap(name); break;
            case "key":
                // Enum.Parse takes the KeyCode member's name, as in "key Escape"; one engine frame
                // runs right after the press.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
                Engine.Frame();
                break;
            // InvariantCulture makes "wait 0.5" read its dot as a decimal point on any machine
            // locale.
            case "wait": Engine.Run(float.Parse(name, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "send":
                // An animation event: it reaches only an object that carries an animation.
                GameObject receiver = GameObject.Find(name);
                // words[2] is the method and words[3] its optional string argument, so "send Hero
                // Attack" calls Attack with null.
                if (receiver == null) Engine.Print("no active object " + name);
                else if (receiver.GetComponent<Animator>() == null && receiver.GetComponent<SkeletonAnimation>() == null)
                    Engine.Print(name + " has no animation");
                else receiver.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "enable":
                // Any is used instead of GameObject.Find, which in Unity finds only active objects
                // and so could not reach one to enable.
                GameObject inactive = Any(name);
                if (inactive != null) inactive.SetActive(true);
                break;
            case "show":
                GameObject shown = Any(name);
                if (shown != null) Engine.Print(Show(shown, ""));
                break;
            case "yes": NativeDialogManager.Answer(true); break;
            case "no": NativeDialogManager.Answer(false); break;
            default: Engine.Print("commands: tap [NAME], key Escape, wait SECONDS, send NAME METHOD [ARG], enable NAME, show NAME, yes, no"); break;
        }
        Engine.Flush();
    }

    /// <summary>A finger on the active object (or on empty space): EasyTouch's touch and tap, the
    /// object's button when the UI camera's mask lets it through, and its OnMouseDown.</summary>
    public static void Tap(string name)
    {
        GameObject target = name == null ? null : GameObject.Find(name);
        if (name != null && target == null)
        {
            Engine.Print("no active object " + name);
            return;
        }
        // A single disabled box or 2D collider refuses the whole tap, before any touch event
        // fires.
        if (target != null)
        {
            // A disabled collider takes no touch.
            if (target.GetComponents<BoxCollider>().Concat<Behaviour>(target.GetComponents<BoxCollider2D>()).Any(c => !c.enabled))
            {
                Engine.Print(name + " does not take touches now");
                return;
            }
        }
        // The touch events fire even on empty space; only after them does a missing target end the
        // tap.
        EasyTouch.Tap(new Gesture { pickedObject = target });
        if (target == null) return;
        var item = target.GetComponent<tk2dUIItem>();
        Camera camera = Camera.main;
        tk2dUICamera uiCamera = camera == null ? null : camera.GetComponent<tk2dUICamera>();
        // A button whose layer bit is clear in the UI camera's mask is not clicked; layer 8, for
        // example, passes only when 1 << 8 is set. With no main camera, or no tk2dUICamera on it,
        // the button is clicked.
        if (item != null && uiCamera != null && !uiCamera.Reaches(target.layer)) Engine.Print(name + ": the tutorial holds the input");
        else if (item != null) item.SimulateClick();
        // DontRequireReceiver lets objects without OnMouseDown take the tap silently.
        target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
    }

    static GameObject Any(string name)
    {
        GameObject found = Engine.Live().FirstOrDefault(g => g.name == name);
        if (found == null) Engine.Print("no object " + name);
        return found;
    }

    // The object, its children, and each component's public fields and its class's public statics.
    static string Show(GameObject g, string indent)
    {
        var text = new StringBuilder();
        // activeSelf marks only an object switched off itself, not one hidden by an inactive
        // parent.
        text.Append(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Transform) continue;
            text.Append("\n" + indent + "  [" + c.GetType().Name + "]");
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                text.Append(" " + f.Name + "=" + Format(f.GetValue(c)));
            // DeclaredOnly keeps statics to the component's own class, and const fields are
            // skipped.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral) text.Append(" static " + f.Name + "=" + Format(f.GetValue(null)));
        }
        // Children recurse with two more spaces of indent.
        for (int i = 0; i < g.transform.childCount; i++)
            text.Append("\n" + Show(g.transform.GetChild(i).gameObject, indent + "  "));
        return text.ToString();
    }

    static string Format(object value)
    {
        // Strings are tested before IEnumerable, or they would print as a list of characters.
        if (value is string) return "\"" + value + "\"";
        // A destroyed Unity object compares equal to null, so it prints "null" rather than a name.
        if (value is UnityEngine.Object) return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
        var list = value as IEnumerable;
        // An int array {1, 2} prints "[1, 2]", and nested lists recurse through Format.
        if (list != null) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }
}
