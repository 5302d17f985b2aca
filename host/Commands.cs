// The host's command reader: what a player does on the device (wait, tap, click a button, type,
// press Back, switch the network) and what they see (show, get), one command a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// find_type searches these assemblies in this order (game scripts, the assembly holding
    /// AdmobManager, the engine) and takes the first that knows the name.
    /// </summary>
    static readonly Assembly[] assemblies = { typeof(BoardController).Assembly, typeof(AdmobManager).Assembly, typeof(GameObject).Assembly };

    // The live objects, the current scene's before the kept ones, as the scene's own buttons see them.
    static IEnumerable<GameObject> scene_first() { return Engine.live_objects.OrderBy(Engine.is_kept); }

    static Type find_type(string name)
    {
        // A name is tried as given, then with "UnityEngine." in front, so "Animator" finds
        // UnityEngine.Animator; the ArgumentException on no match reaches Run as an error line.
        return assemblies.Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null) ?? throw new ArgumentException("no type " + name);
    }

    static IEnumerable<Component> components(Type type)
    {
        // Each live object gives at most one component, its first of that type, and current-scene
        // objects come before kept ones, so callers that take the first match get the current
        // scene's instance.
        return scene_first().Select(go => go.GetComponent(type)).Where(c => c != null);
    }

    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        // The line splits into at most three words (command, target, rest), so "type field two
        // words" keeps "two words" as its third word; a blank line is echoed and then ignored.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Any failure here, such as a missing word, a bad number or a missing object, is printed
        // as one "error:" line and not rethrown, so Main goes on reading the following commands.
        try { run(words, line.Trim()); }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static void run(string[] words, string line)
    {
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, parsed with the invariant culture so "0.5" reads
                // alike everywhere; with a frame_time of 0.1, "0.25" gives about 2.5, which
                // Math.Round's round-half-to-even makes 2.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frame_time);
                for (int i = 0; i < frames; i++) Engine.Frame();
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                break;
            case "tap":
                // The optional third word is a 1-based index among same-named active objects in
                // scene_first order; 0 or a number past the last match gives null from
                // ElementAtOrDefault and so the error below.
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                GameObject target = scene_first().Where(go => go.name == words[1] && go.activeInHierarchy).ElementAtOrDefault(n - 1)
                    ?? throw new ArgumentException("no active object " + words[1] + " " + n);
                // Taps go through SendMessage("OnMouseDown"), the message the engine sends to a
                // touched object, so the object's own handler runs.
                target.SendMessage("OnMouseDown");
                Console.WriteLine("tapped " + target.name + " " + n);
                break;
            case "click":
                click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "type":
                // Unlike tap, this also matches inactive objects; First throws when no object of
                // that name has an InputField, and with no third word the field is set to empty
                // text.
                InputField field = scene_first().Where(go => go.name == words[1]).Select(go => go.GetComponent<InputField>()).First(f => f != null);
                field.text = words.Length > 2 ? words[2] : "";
                Console.WriteLine("typed " + words[1] + ": " + field.text);
                break;
            case "key":
                // Enum.Parse is case-sensitive, so the word must be a KeyCode name as written (for
                // Back, "Escape"); one frame runs with that key down.
                Engine.Frame((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                break;
            case "net":
                // Only the word "off" cuts the network; any other word makes it reachable over the
                // local network.
                Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Console.WriteLine("internet " + Application.internetReachability);
                break;
            case "seed":
                // Seeding has no output line; it fixes UnityEngine.Random so the dice rolls after
                // it repeat from run to run.
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            case "show":
                show();
                break;
            case "get":
                get(words[1]);
                break;
            case "match":
                OnlineMatch.match(words[1], int.Parse(words[2]));
                Console.WriteLine("match with " + words[1] + ", my turn " + words[2]);
                break;
            case "opponent":
                // The message is cut from the whole trimmed line, not from words, so a JSON body
                // with spaces reaches OnlineMatch intact.
                OnlineMatch.opponent(line.Substring("opponent".Length).Trim());
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static void click(string what, string arg)
    {
        // The target is written "Type.Method"; without a dot parts[1] is out of range and the
        // command fails with an error line.
        string[] parts = what.Split('.');
        Type type = find_type(parts[0]);
        // The overload is chosen by parameter count alone: none without an argument, one with it.
        int count = arg == null ? 0 : 1;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == count) ?? throw new ArgumentException("no method " + what);
        Component target = components(type).FirstOrDefault() ?? throw new ArgumentException("no " + parts[0] + " in the scene");
        // The argument is parsed as int only when the method's parameter is int; otherwise the
        // string is passed on as typed.
        object[] args = count == 0 ? new object[0]
            : new[] { method.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(arg) : arg };
        // The "clicked" line is printed before the call, so anything the method prints appears
        // after it.
        Console.WriteLine("clicked " + what + (arg == null ? "" : " " + arg));
        Engine.call(target, parts[1], args);
    }

    static string text(object value)
    {
        // Unity objects print by name; the check uses UnityEngine.Object's own ==, so an object it
        // counts as null prints "null".
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    static void print(string label, object value)
    {
        // A list prints its count and then one line per item; a nested list, such as a row of
        // token_Master_List, is joined with commas on its item's line.
        if (value is IList list)
        {
            Console.WriteLine(label + ": " + list.Count + " items");
            for (int i = 0; i < list.Count; i++) Console.WriteLine("  [" + i + "] " + (list[i] is IList inner ? string.Join(", ", inner.Cast<object>().Select(text)) : text(list[i])));
        }
        else Console.WriteLine(label + " = " + text(value));
    }

    static void get(string what)
    {
        string[] parts = what.Split('.');
        Type type = find_type(parts[0]);
        // Fields of any visibility, static or instance, can be read; a static prints once, and an
        // instance field prints once for each component of the type, labelled with its object's
        // name.
        FieldInfo field = type.GetField(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
            ?? throw new ArgumentException("no field " + what);
        if (field.IsStatic) print(what, field.GetValue(null));
        else foreach (Component c in components(type)) print(what + " (" + c.name + ")", field.GetValue(c));
    }

    static void show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Only objects active in the hierarchy are listed, each once for every kind of UI part it
        // carries.
        foreach (GameObject go in scene_first().Where(o => o.activeInHierarchy))
        {
            if (go.GetComponent<Text>() is Text t) Console.WriteLine("text " + go.name + ": " + t.text);
            if (go.GetComponent<TextMesh>() is TextMesh m) Console.WriteLine("name " + go.name + ": " + m.text);
            if (go.GetComponent<InputField>() is InputField f) Console.WriteLine("input " + go.name + ": " + f.text);
            if (go.GetComponent<Button>() is Button b) Console.WriteLine("button " + go.name + (b.interactable ? "" : " (not interactable)"));
            // A panel counts as open when its x scale is above zero, matching Scenes.fill, which
            // closes panels at scale zero, and Main_menu, which opens them by scaling to one.
            if (go.transform is RectTransform && go.transform.localScale.x > 0 && (go.name.Contains("panel") || go.name == "paused"))
                Console.WriteLine("panel " + go.name + " open");
        }
        // GetFields without flags gives public fields only, so the listed flags are the public
        // ones whose names start with "is_".
        foreach (Component c in components(typeof(Main_menu)).Concat(components(typeof(BoardController))))
            Console.WriteLine(string.Join(", ", c.GetType().GetFields().Where(f => f.Name.StartsWith("is_")).Select(f => f.Name + " " + f.GetValue(c))));
        BoardController board = BoardController.instance;
        if (board == null) return;
        // The turn's name comes from master_turn_string when the turn index is inside it and is
        // left blank otherwise.
        Console.WriteLine("turn " + board.turn + " (" + (board.turn < board.master_turn_string.Count ? board.master_turn_string[board.turn] : "") + "), die " + board.die_clone + (board.is_dieRolled ? ", rolled" : ", to roll"));
        for (int i = 0; i < board.token_Master_List.Count; i++)
            for (int j = 0; j < board.token_Master_List[i].Count; j++)
            {
                token piece = board.token_Master_List[i][j].GetComponent<token>();
                // Each token is printed with its colour, its 1-based place in its list and its
                // position, plus "home", "won" and "can move" when those flags are set.
                Console.WriteLine("token " + piece.type + " " + (j + 1) + ": position " + piece.position
                    + (piece.is_dead ? ", home" : "") + (piece.is_won ? ", won" : "") + (piece.is_eligible ? ", can move" : ""));
            }
    }
}
