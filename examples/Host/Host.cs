// The host: does Unity's part for the game's scripts. It holds the build list (Scenes.cs), starts a
// scene, runs frames of 1/30 s and carries out typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Length of one frame. wait rounds its seconds to a whole number of these, so wait 0.5 runs 15
    /// frames and a negative time runs none.
    /// </summary>
    public const float Step = 1f / 30f;

    /// <summary>
    /// Maps each simple type name to a public type, from the scripts' assembly and then the
    /// engine's. Where two types share a name, the first one found wins, so the scripts' type beats
    /// the engine's. Target looks component names up here.
    /// </summary>
    static readonly Dictionary<string, Type> types = typeof(LoginHandler).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
        .Where(t => t.IsPublic || t.IsNestedPublic).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    /// <summary>
    /// Includes non-public members, so get and set also reach private fields of the scripts.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Collects what the scene-load and quit callbacks and the commands print, until Do hands it
    /// back and clears it. Text printed before an exception stays here and comes back with the next
    /// command's result.
    /// </summary>
    readonly StringBuilder output = new StringBuilder();

    /// <summary>
    /// Starts the game afresh at scene 0, or at the named scene.
    /// </summary>
    public Host(string scene = null)
    {
        Engine.Reset();
        Scenes.Register();
        // The callbacks are set before the first load so that its scene line is already waiting in
        // output, which Program prints by calling Do with an empty line.
        Engine.SceneLoaded = name => output.AppendLine("scene " + name);
        Engine.Quit = () => output.AppendLine("quit");
        // An unknown scene name makes FindIndex return -1, and that value is passed to LoadScene
        // unchanged.
        Engine.LoadScene(scene == null ? 0 : Engine.Scenes.FindIndex(s => s.name == scene));
    }

    /// <summary>
    /// Carries out one command and returns what it and the frames it ran printed.
    /// </summary>
    public string Do(string line)
    {
        // Splits on whitespace but keeps a quoted run as one word, without its quotes: set Label
        // Text.text "Game Over" gives the words set, Label, Text.text and Game Over.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // A blank line yields no words, so Do only returns the output already waiting.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 0; i--)
                    Engine.Frame(Step);
                break;
            case "key":
                Engine.Press(words[1]);
                break;
            case "call":
                var target = Target(words[1], words[2], out var name);
                // Takes the first public method with that name and as many parameters as there are
                // words left, and converts each word to its parameter's type. Reflection wraps
                // exceptions thrown inside the method, so Program prints the inner message.
                var method = target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == words.Length - 3);
                var args = method.GetParameters().Select((p, i) => Convert(words[i + 3], p.ParameterType)).ToArray();
                var result = method.Invoke(target, args);
                if (method.ReturnType != typeof(void))
                    output.AppendLine(Format(result));
                break;
            case "get":
                target = Target(words[1], words[2], out name);
                output.AppendLine(Format(Member(target, name).get()));
                break;
            case "set":
                target = Target(words[1], words[2], out name);
                var member = Member(target, name);
                member.set(Convert(words[3], member.type));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "trigger":
                var receiver = Find(words[1]);
                // Because of ?. the test is true when the receiver has no collider, so only a
                // disabled collider stops the message. The sender's collider can be null if it has
                // none.
                if (receiver.GetComponent<Collider>()?.enabled != false)
                    receiver.SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                break;
            case "gui":
                // The index counts buttons from 0, in the order the next OnGUI pass draws them.
                Engine.ClickGui(int.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (var pref in Engine.Prefs)
                    output.AppendLine(pref.Key + " = " + Format(pref.Value));
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        var text = output.ToString();
        output.Clear();
        return text;
    }

    /// <summary>
    /// Skips inactive objects and objects under an inactive parent, so a hidden button or menu
    /// can't be named until it is shown.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);

    static object Target(string objectName, string member, out string name)
    {
        // Splits the member word at its first dot, as in Text.text. The type name GameObject picks
        // the object itself rather than one of its components.
        var parts = member.Split('.', 2);
        name = parts[1];
        var go = Find(objectName);
        return parts[0] == "GameObject" ? go : go.GetComponent(types[parts[0]]) ?? throw new ArgumentException(objectName + " has no " + parts[0]);
    }

    /// <summary>
    /// Tries a field before a property of the same name, and either may be non-public. Returning
    /// both as one tuple lets get and set treat them alike.
    /// </summary>
    static (Type type, Func<object> get, Action<object> set) Member(object target, string name)
    {
        if (target.GetType().GetField(name, Members) is FieldInfo field)
            return (field.FieldType, () => field.GetValue(target), value => field.SetValue(target, value));
        var property = target.GetType().GetProperty(name, Members) ?? throw new ArgumentException("no member " + name);
        return (property.PropertyType, () => property.GetValue(target), value => property.SetValue(target, value));
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject and component parameters take an object's name. Any other type goes through
    /// ChangeType with the invariant culture, so 0.5 parses with a dot on any machine.
    /// </summary>
    static object Convert(string word, Type type) =>
        type == typeof(GameObject) ? Find(word)
        : typeof(Component).IsAssignableFrom(type) ? Find(word).GetComponent(type)
        : System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Numbers print with the invariant culture (0.5, never 0,5) and null prints as the word null,
    /// so output reads the same on every machine.
    /// </summary>
    static string Format(object value) => value is IFormattable number ? number.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "null";

    /// <summary>
    /// The scene, the time scale, the GUI buttons, and each enabled canvas with the texts in it that
    /// are on.
    /// </summary>
    void Show()
    {
        output.AppendLine($"scene {Engine.SceneName} time scale {Format(Time.timeScale)}" + (Engine.GuiButtons > 0 ? $" gui buttons {Engine.GuiButtons}" : ""));
        // Lists only canvases that are active and whose Canvas is enabled, so a disabled canvas
        // such as ErrorUI at the start of Login is left out.
        foreach (var canvas in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Canvas>() is Canvas c && c.enabled))
            output.AppendLine(canvas.name + ": " + string.Join(" | ", Texts(canvas.transform)));
    }

    /// <summary>
    /// Walks depth-first, putting each text before its children's texts. A child with activeSelf
    /// false is filtered out before the recursion, so its whole branch is hidden.
    /// </summary>
    static IEnumerable<string> Texts(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
        .Where(t => t.gameObject.activeSelf)
        .SelectMany(t => (t.GetComponent<Text>() is Text text && text.enabled ? new[] { text.text } : new string[0]).Concat(Texts(t)));
}
