// The console player: it starts the game in MenuInicial and turns each command into what the
// phone would give the game (a button press, a tap, the back key, time passing), then runs a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Script names from commands are resolved in the assembly that holds GridScript, by exact,
    /// case-sensitive full type name, so a misspelt name finds no type and gets the "no active
    /// object carries" reply.
    /// </summary>
    static readonly Assembly game = typeof(GridScript).Assembly;

    public bool Finished { get; private set; }

    /// <summary>Starts the game; PlayerPrefs are kept in the file named (none: in memory only).</summary>
    public Player(string prefsPath)
    {
        // Stores and game state are reset before any scene exists, and the scenes must be
        // registered before LoadScene can name MenuInicial.
        Host.Reset(prefsPath);
        GoogleIAB.Reset();
        EstadoJuego.estadoJuego = new EstadoJuego();
        Scenes.Register();
        Host.LoadScene("MenuInicial");
        Host.Frame();
    }

    /// <summary>Runs one command and returns what the player answers (the screen, or why nothing was done).</summary>
    public string Execute(string line)
    {
        // A null separator array splits on any whitespace and empty entries are dropped, so extra
        // spaces are harmless; a blank line returns "" without running a frame.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string reply = "";
        switch (words[0])
        {
            // A press takes a script name, a method name and at most one number, so it has three
            // or four words.
            case "press" when words.Length is 3 or 4:
                reply = Press(words[1], words[2], words.Skip(3).ToArray());
                break;
            case "tap" when words.Length >= 2:
                reply = Tap(words[1], words.Skip(2).ToArray());
                break;
            case "key" when words.Length == 2 && words[1] == "escape":
                Host.PressKey(KeyCode.Escape);
                break;
            // Waiting returns before the frame step below, so it runs no extra frame; the
            // invariant culture makes "0.5" parse on any locale, and a word that is not a number
            // falls through to the unknown-command reply.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Host.Wait(seconds);
                return "";
            case "show":
                reply = Show(words.Length > 1 ? words[1] : "");
                break;
            case "quit":
                Finished = true;
                return "";
            default:
                return "unknown command: " + line + " (press, tap, key escape, wait, show, quit)";
        }
        // A reply that begins with "no " means nothing was done, so no frame is run; a show reply
        // begins with "scene:" and still runs one.
        if (reply.StartsWith("no ")) return reply;
        // If the frame changes ScenesLoaded, a second frame is run, so the new scene gets a frame
        // of its own before the reply comes back.
        int loaded = Host.ScenesLoaded;
        Host.Frame();
        if (Host.ScenesLoaded != loaded) Host.Frame();
        // Finished is taken from Host.QuitRequested, which Application.Quit sets, so a quit from
        // the game ends the read loop in Program.
        Finished = Host.QuitRequested;
        return reply;
    }

    string Press(string scriptName, string methodName, string[] args)
    {
        if (!(Newest(scriptName, new string[0]) is MonoBehaviour script)) return "no active object carries " + scriptName;
        int number = 0;
        // With no argument, number stays 0 and is never passed; an argument such as "7.5" stops
        // here.
        if (args.Length == 1 && !int.TryParse(args[0], out number)) return "no number in " + args[0];
        // The method must be public and take exactly as many int parameters as numbers were given;
        // an overload with other parameter types is skipped, and of several matches the first one
        // reflection lists is used.
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m =>
            m.Name == methodName && m.GetParameters().Length == args.Length
            && m.GetParameters().All(p => p.ParameterType == typeof(int)));
        if (method == null) return $"no public method {scriptName}.{methodName} taking {args.Length} number(s)";
        Host.Run(() => method.Invoke(script, args.Length == 1 ? new object[] { number } : null));
        return "";
    }

    string Tap(string scriptName, string[] filters)
    {
        if (!(Newest(scriptName, filters) is MonoBehaviour script))
            return "no active object carries " + scriptName + (filters.Length > 0 ? " with " + string.Join(" ", filters) : "");
        Host.Tap(script.gameObject);
        return "";
    }

    /// <summary>The script on the newest active object that carries it and whose public fields have the values given.</summary>
    public static MonoBehaviour Newest(string scriptName, string[] filters)
    {
        Type type = game.GetType(scriptName);
        if (type == null) return null;
        // The list is walked from its end, so when several active objects carry the script, the
        // one listed last in Host.Objects wins.
        foreach (GameObject go in Host.Objects.Reverse())
        {
            if (!go.activeInHierarchy) continue;
            // The type must match exactly; a subclass of the named script does not count.
            MonoBehaviour script = go.Components.OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType() == type);
            if (script != null && filters.All(f => Matches(script, f))) return script;
        }
        return null;
    }

    static bool Matches(MonoBehaviour script, string filter)
    {
        // Only the first '=' splits, so "a=b=c" compares field a with "b=c"; a filter with no '='
        // or naming no public instance field matches nothing.
        string[] pair = filter.Split('=', 2);
        FieldInfo field = script.GetType().GetField(pair[0], BindingFlags.Public | BindingFlags.Instance);
        // Values are compared as invariant text, ignoring case, so "numCasilla=12" matches an int
        // 12 and "x=true" matches a bool printed as "True".
        return pair.Length == 2 && field != null && string.Equals(Convert.ToString(field.GetValue(script), CultureInfo.InvariantCulture), pair[1], StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The screen: the scene, then each active object whose name or scripts contain the text, with what it shows.</summary>
    public static string Show(string text)
    {
        StringBuilder screen = new StringBuilder("scene: " + Host.Scene + "\n");
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy) continue;
            // Plain Transforms are left out, since every GameObject carries one, but a
            // RectTransform is still listed.
            List<string> kinds = go.Components.Where(c => !(c is Transform) || c is RectTransform).Select(c => c.GetType().Name).ToList();
            // An empty text keeps every active object; otherwise the text must occur in the
            // object's name or in one of its component type names, ignoring case.
            if (text != "" && !go.name.Contains(text, StringComparison.OrdinalIgnoreCase)
                && !kinds.Any(k => k.Contains(text, StringComparison.OrdinalIgnoreCase))) continue;
            screen.Append(go.name).Append(" [").Append(string.Join(", ", kinds)).Append(']');
            foreach (Component c in go.Components) screen.Append(Describe(c));
            screen.Append('\n');
        }
        return screen.ToString().TrimEnd('\n');
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            // Newlines are written as \n so each object stays on one line of the screen.
            case Text t: return $" text=\"{t.text?.Replace("\n", "\\n")}\"";
            case TextMesh t: return $" text=\"{t.text?.Replace("\n", "\\n")}\"";
            case Image i: return " color=" + i.color;
            case Animation a: return a.lastPlayed == null ? "" : " played=" + a.lastPlayed;
            case Animator a: return string.Concat(a.Parameters.Select(p => $" {p.Key}={p.Value}"));
            case AudioSource s: return s.clip == null ? "" : $" clip={s.clip.name} ({(s.isPlaying ? "playing" : "paused")})";
            // Scripts reach this case only after the built-in components above; only their public
            // int and bool fields are printed, such as " numCasilla=12".
            case MonoBehaviour m:
                return string.Concat(m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(bool))
                    .Select(f => $" {f.Name}={f.GetValue(m)}"));
            default: return "";
        }
    }
}
