// The engine's part: starts the client, runs its frames and takes a user's clicks and typing,
// one command a line, from standard input (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Logging is on only when "--log" is among the arguments. Each command's output is written as
    /// is, since every non-empty reply already ends in "\n". Main always returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        UnityEngine.Debug.Enabled = args.Contains("--log");
        Host host = new Host();
        host.Start();
        string line;
        // Quit is checked before each read, so a "quit" line ends the loop without reading another
        // line. End of input ends it too.
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            string output = host.Execute(line);
            if (output.Length > 0) Console.Write(output);
        }
        return 0;
    }
}

/// <summary>One run of the client: the scenes, the frame loop and the user's commands.</summary>
public class Host
{
    /// <summary>
    /// This is the object the simulated pointer is over. Click sends it a pointer-exit before
    /// entering a different object.
    /// </summary>
    GameObject hovered;

    public bool Quit { get { return Engine.QuitRequested; } }

    public GameServer.Server Server { get; private set; }

    /// <summary>Starts a new run at the first scene, with the game server stand-in on the given settings (server.json when none).</summary>
    public void Start(GameServer.Settings settings = null)
    {
        // Engine and static state are reset before the server starts and the scenes are
        // registered, so a second Start in the same process does not see values left by the first
        // run.
        Engine.Reset();
        ResetStatics();
        Server = GameServer.Server.Start(settings ?? GameServer.Settings.Load());
        Application.version = "1.0";
        Application.identifier = "com.games.tables";
        // The registered scene builders are cleared so that Scenes.Register fills the list afresh
        // on every Start.
        SceneManager.Builders.Clear();
        Scenes.Register();
        SceneManager.LoadScene("Loader");
        // Focus is sent before the first frame, so the Loader scene starts as a focused
        // application.
        Engine.SendApplicationFocus(true);
        Engine.Frame();
    }

    /// <summary>
    /// This snapshot is taken once per process, on the first ResetStatics call, and is reused by
    /// every later run.
    /// </summary>
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// The client's static fields as a new process has them: a second run in the same process
    /// starts from the values the first one started with (collections emptied).
    /// </summary>
    static void ResetStatics()
    {
        // Only the first call records values. Later calls restore from that record.
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(UIManager).Assembly.GetTypes())
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !type.ContainsGenericParameters) initialStatics[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> initial in initialStatics)
        {
            // Lists and dictionaries are emptied in place rather than replaced. Readonly fields of
            // other kinds are never set, so they keep their current values.
            if (initial.Value is IList list) list.Clear();
            else if (initial.Value is IDictionary dict) dict.Clear();
            else if (!initial.Key.IsInitOnly) initial.Key.SetValue(null, initial.Value);
        }
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // The line splits into at most three parts: command, target and the rest. For example,
        // "type Form/Name  hello world" gives ["type", "Form/Name", "hello world"], so typed text
        // keeps its spaces. A blank line or one starting with "#" prints nothing.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "click":
            case "rclick":
                return Click(arg, parts[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
            case "type":
                return WithObject(arg, go =>
                {
                    InputField field = go.GetComponent<InputField>();
                    if (field == null) return "no input field at " + arg + "\n";
                    // With no text after the target, an empty string is typed.
                    field.Type(parts.Length > 2 ? parts[2] : "");
                    Engine.Frame();
                    return "";
                });
            case "toggle":
                return WithObject(arg, go =>
                {
                    Toggle toggle = go.GetComponent<Toggle>();
                    if (toggle == null) return "no toggle at " + arg + "\n";
                    // The toggle is clicked directly, without Click's hover events or its walk up
                    // to the parents.
                    toggle.OnPointerClick(new PointerEventData(null));
                    Engine.Frame();
                    return "";
                });
            case "key":
                // The argument must be a KeyCode name. The press and the release each get their
                // own frame, so both the down state and the up state are seen.
                if (!Enum.TryParse(arg, out KeyCode key)) return "no key " + arg + "\n";
                Input.Press(key);
                Engine.Frame();
                Input.Release(key);
                Engine.Frame();
                return "";
            case "wait":
                // Seconds are parsed with the invariant culture, so "0.5" reads the same under any
                // locale.
                Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "leave":
                float away = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
                Engine.SendApplicationFocus(false);
                Engine.SendApplicationPause(true);
                // Real time passes first: 2.5 gives 2500 ms of sleep. Then engine time is advanced
                // by the same amount, and pause and focus are restored in the reverse order they
                // were sent.
                System.Threading.Thread.Sleep((int)(away * 1000));
                Engine.Skip(away);
                Engine.SendApplicationPause(false);
                Engine.SendApplicationFocus(true);
                Engine.Frame();
                return "";
            case "stop":
                Server.Stop();
                Engine.Frame();
                return "";
            case "drop":
                Server.DropAll("unknown");
                Engine.Frame();
                return "";
            case "screen":
                return Screen();
            case "quit":
                Engine.SendApplicationQuit();
                // Setting this flag ends Main's loop after this command.
                Engine.QuitRequested = true;
                return "";
            default:
                return "unknown command " + parts[0] + "\n";
        }
    }

    string WithObject(string path, Func<GameObject, string> action)
    {
        // Only active objects are found, by name or by hierarchy path.
        GameObject go = GameObject.Find(path);
        return go == null ? "no active object at " + path + "\n" : action(go);
    }

    /// <summary>The pointer moves onto the object and clicks it; the click goes to the nearest handler up the tree.</summary>
    string Click(string path, PointerEventData.InputButton button)
    {
        return WithObject(path, go =>
        {
            PointerEventData data = new PointerEventData(null) { button = button, pointerPress = go };
            // Enter and exit events fire only when the target changes, so repeated clicks on one
            // object send no new enter event.
            if (hovered != go)
            {
                if (hovered != null) ExecuteEvents.Execute(hovered, data, ExecuteEvents.pointerExitHandler);
                hovered = go;
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
            }
            Transform t = go.transform;
            while (t != null && !ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerClickHandler)) t = t.parent;
            Engine.Frame();
            return t == null ? "nothing to click at " + path + "\n" : "";
        });
    }

    /// <summary>Every active object that shows something, indented by hierarchy.</summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        // The roots are copied first, so the loop does not depend on the live collection.
        foreach (GameObject root in Engine.Roots.ToArray()) Print(root, 0, sb);
        return sb.ToString();
    }

    /// <summary>
    /// Children are printed into their own buffer first. That way the parent's line comes before
    /// them, and a parent that shows nothing is still printed when a descendant does. Inactive
    /// objects, and objects under a CanvasGroup whose alpha is 0 or less, hide their whole subtree.
    /// Depth 2 indents by 4 spaces.
    /// </summary>
    static bool Print(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return false;
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null && group.alpha <= 0f) return false;
        string shows = Shows(go);
        StringBuilder children = new StringBuilder();
        foreach (Transform child in go.transform) Print(child.gameObject, depth + 1, children);
        if (shows.Length == 0 && children.Length == 0) return false;
        sb.Append(new string(' ', depth * 2)).Append(go.name).Append(shows).Append('\n').Append(children);
        return true;
    }

    static string Shows(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        Text text = go.GetComponent<Text>();
        // Newlines are escaped, so each object stays on one output line.
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) sb.Append(" <").Append(image.sprite.name).Append('>');
        // The fill is shown only below 1. For example, 0.25 prints " fill 0.25".
        if (image != null && image.enabled && image.fillAmount < 1f) sb.Append(" fill ").Append(image.fillAmount.ToString("0.00"));
        Button button = go.GetComponent<Button>();
        if (button != null && button.enabled) sb.Append(button.interactable ? " [button]" : " [button disabled]");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.enabled) sb.Append(toggle.isOn ? " [toggle on" : " [toggle off").Append(toggle.interactable ? "]" : " disabled]");
        InputField input = go.GetComponent<InputField>();
        if (input != null && input.enabled) sb.Append(" [input \"").Append(input.text).Append(input.interactable ? "\"]" : "\" disabled]");
        Slider slider = go.GetComponent<Slider>();
        if (slider != null && slider.enabled) sb.Append(" [slider ").Append(slider.value.ToString("0.00")).Append(']');
        return sb.ToString();
    }
}
