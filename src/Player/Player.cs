// The start: the host's part that Unity's player, the headset's sensors and the editor would do. It boots the
// app, takes the wearer's commands one at a time, runs the frames after each and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using QRCodeSample;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VallezaFramework;

public class Player
{
    /// <summary>
    /// Every "scan" command reports the QR code as detected at this fixed point.
    /// </summary>
    public static readonly Vector3 QRCodePosition = new Vector3(0.5f, 0, 2);

    /// <summary>
    /// True once Engine.quit is set, for example by the "quit" command. Program and Run stop
    /// advancing frames after that.
    /// </summary>
    public bool Ended => Engine.quit;

    // Boots to the first scene's start and returns the screen.
    public string Boot()
    {
        // Clears the engine and framework statics before any scene is registered, so a second Boot
        // does not inherit the previous run's state.
        Engine.Reset();
        QRCodesManager.Reset();
        SceneLoadFrameComponent.Reset();
        AudioFrameComponent.Reset();
        RuntimeDataFrameComponent.Instance = new RuntimeDataFrameComponent();
        // Rewrites the platform URLs before any scene is registered or loaded.
        PointAtPlatform(Environment.GetEnvironmentVariable("CLOUD_PLATFORM_URL"));
        // Registers the scene builders, including the GameStart builder that the next line loads.
        Scenes.Register();
        SceneLoadFrameComponent.Instance.SceneLoad("GameStart");
        // Steps frames while a load is in progress or GameStart is still the active scene. The
        // 500-step cap keeps a load that never finishes from hanging the boot.
        for (int i = 0; i < 500 && (SceneLoadFrameComponent.Instance.IsLoading || SceneManager.GetActiveScene().name == "GameStart"); i++) Engine.Step();
        // A further half second of frames then runs before the first screen is taken.
        Engine.RunFor(0.5);
        return Screen();
    }

    // The setting CLOUD_PLATFORM_URL replaces the scheme, host and port of the platform's URLs.
    private static void PointAtPlatform(string url)
    {
        // When the variable is unset or empty, the URLs stay unchanged.
        if (string.IsNullOrEmpty(url)) return;
        var platform = new Uri(url);
        // Only scheme, host and port are replaced; each URL keeps its path and query.
        string Point(string original) => new UriBuilder(original) { Scheme = platform.Scheme, Host = platform.Host, Port = platform.Port }.Uri.ToString();
        CloudPlatform.loginUrl = Point(CloudPlatform.loginUrl);
        CloudPlatform.experimentUrl = Point(CloudPlatform.experimentUrl);
        CloudPlatform.expStepUrl = Point(CloudPlatform.expStepUrl);
    }

    // One command, then 0.5 s of frames; returns the screen.
    public string Run(string command)
    {
        Engine.Enter();
        // Splits into at most two pieces at the first space. For example, "hold Login/Ok 2" gives
        // verb "hold" and rest "Login/Ok 2".
        var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var verb = words.Length > 0 ? words[0] : "";
        var rest = words.Length > 1 ? words[1].Trim() : "";
        string said = null;
        try
        {
            // Any exception from a command is logged and swallowed, so the frames still run and
            // the screen is still printed.
            said = Do(verb, rest);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        // After "quit", no more frames run, but the final screen is still returned.
        if (!Ended) Engine.RunFor(0.5);
        // A command's message, if any, is printed on its own line above the screen.
        return (said == null ? "" : said + "\n") + Screen();
    }

    private string Do(string verb, string rest)
    {
        switch (verb)
        {
            case "press":
                return Press(rest, 0);
            case "hold":
                // The last space separates the seconds, so the path itself may contain spaces. For
                // example, "A/B C 1.5" gives path "A/B C" and a hold of 1.5.
                var split = rest.LastIndexOf(' ');
                return split < 0 ? "hold: <View>/<path> <seconds>" : Press(rest.Substring(0, split), Seconds(rest.Substring(split + 1)));
            case "type":
                // Splits only once, so the typed text may contain spaces. With no text given, the
                // field is set to the empty string.
                var field = rest.Split(' ', 2);
                var input = Find(field[0], out var error)?.GetComponent<TMP_InputField>();
                // When Find has reported why the path failed, that reason is returned; otherwise
                // the message names the missing input field.
                if (input == null) return error ?? "no input field at " + field[0];
                input.text = field.Length > 1 ? field[1] : "";
                return null;
            case "touch":
                var touched = Entity(rest, out error);
                if (touched == null) return error;
                var interactable = touched.GetComponent<Interactable>();
                if (interactable == null) return rest + " cannot be touched";
                interactable.Touch();
                return null;
            case "scan":
                QRCodesManager.Detect(rest, QRCodePosition);
                return null;
            case "enter":
            case "leave":
                var ground = Entity(rest, out error);
                if (ground == null) return error;
                // Sends the trigger message with a null collider to every component on the entity.
                // This stands in for the wearer walking onto or off that ground.
                foreach (var component in ground.GetComponents<Component>()) Engine.SendMessage(component, verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", (Collider)null);
                return null;
            case "palm":
                var hand = EntityFrameComponent.Instance.GetEntity("HandMenu");
                var palm = hand ? hand.GetComponent<HandConstraintPalmUp>() : null;
                // Reports a missing hand menu before it complains about the argument.
                if (palm == null || (rest != "up" && rest != "down")) return palm == null ? "no hand menu in this scene" : "palm up | palm down";
                (rest == "up" ? palm.OnFirstHandDetected : palm.OnLastHandLost).Invoke();
                return null;
            case "wait":
                // A value that is not a number throws here, and Run logs the exception.
                Engine.RunFor(Seconds(rest));
                return null;
            case "inspect":
                return Inspect(rest);
            case "call":
                return Call(rest);
            case "quit":
                Engine.quit = true;
                return null;
            default:
                return "unknown command: " + verb;
        }
    }

    private static double Seconds(string text)
    {
        // The invariant culture makes "0.5" parse the same way under every system locale.
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    // An air-tap on a holographic button: focus on, press, release (after the hold), click, focus off.
    private string Press(string path, double hold)
    {
        var target = Find(path, out var error);
        if (target == null) return error;
        var interactable = target.GetComponent<Interactable>();
        if (interactable == null) return path + " is not a button";
        // Focus comes before the press and is dropped after the release, matching the order the
        // comment above gives.
        interactable.Focus(true);
        interactable.Press(true);
        Engine.RunFor(hold);
        interactable.Press(false);
        interactable.Focus(false);
        return null;
    }

    // <View>/<path>: a shown view's active object; a path part Name[i] is the i-th child so named.
    private GameObject Find(string path, out string error)
    {
        error = null;
        var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        // Matches a view by its type name against the first path part. Only the view's own
        // activeSelf is checked here.
        var view = ViewFrameComponent.Instance.Views.FirstOrDefault(v => v.GetType().Name == parts.FirstOrDefault());
        if (view == null || !view.gameObject.activeSelf)
        {
            error = "no view shown: " + parts.FirstOrDefault();
            return null;
        }
        var current = view.transform;
        foreach (var part in parts.Skip(1))
        {
            var name = part;
            int index = 0;
            // "Item[2]" gives name "Item" and index 2. A part without brackets means index 0.
            if (part.EndsWith("]") && part.Contains('['))
            {
                name = part.Substring(0, part.LastIndexOf('['));
                index = int.Parse(part.Substring(name.Length + 1).TrimEnd(']'));
            }
            // The index counts only the children with that name. ElementAtOrDefault returns null
            // when there are fewer matches.
            current = Enumerable.Range(0, current.childCount).Select(current.GetChild).Where(c => c.gameObject.name == name).ElementAtOrDefault(index);
            if (current == null)
            {
                error = "no such path: " + path;
                return null;
            }
        }
        // The last object must be active in the hierarchy, so an inactive ancestor anywhere along
        // the path also makes it count as not shown.
        if (!current.gameObject.activeInHierarchy)
        {
            error = path + " is not shown";
            return null;
        }
        return current.gameObject;
    }

    private GameObject Entity(string name, out string error)
    {
        var entity = EntityFrameComponent.Instance.GetEntity(name);
        // Yields the entity only if it exists and is active in the hierarchy; otherwise error
        // explains which check failed.
        error = !entity ? "no entity " + name : entity.gameObject.activeInHierarchy ? null : name + " is not shown";
        return error == null ? entity.gameObject : null;
    }

    // The entity of that name, else the scene's first object so named, else a view's path.
    private string Inspect(string name)
    {
        var entity = EntityFrameComponent.Instance.GetEntity(name);
        // An entity of that name wins. Otherwise the first scene object with that name is used. A
        // name containing '/' falls back to a view path.
        var target = entity ? entity.gameObject : Engine.Objects.FirstOrDefault(o => o.name == name);
        if (target == null && name.Contains('/'))
        {
            target = Find(name, out var error);
            if (target == null) return error;
        }
        if (target == null) return "nothing named " + name;
        var t = target.transform;
        var text = new StringBuilder();
        text.AppendLine($"{target.name}: active {target.activeSelf}, parent {(t.parent == null ? "-" : t.parent.name)}, children [{string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name))}]");
        text.AppendLine($"  position {t.position}, euler angles {t.eulerAngles}, scale {t.localScale}");
        foreach (var component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Lists public instance fields and the properties that take no index parameter.
            // Members declared on Component or UnityEngine.Object are left out.
            var values = component.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m.Name + " " + Format(m is FieldInfo f ? f.GetValue(component) : ((PropertyInfo)m).GetValue(component))).ToList();
            text.AppendLine("  " + component.GetType().Name + (values.Count > 0 ? ": " + string.Join(", ", values) : ""));
        }
        return text.ToString().TrimEnd();
    }

    private static string Format(object value)
    {
        // A destroyed Unity object compares false, so it prints as "null" like a real null.
        if (value == null || value is UnityEngine.Object o && !o) return "null";
        // Strings are handled before IEnumerable, which would otherwise print them as lists of
        // characters.
        if (value is string s) return s;
        if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    // The editor's part: a public method of the current scene's component of that type.
    private string Call(string rest)
    {
        var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return "call <Component> <method> [args]";
        // Takes the first component whose type name matches. The namespace is ignored.
        var component = Engine.AllComponents(true).FirstOrDefault(c => c.GetType().Name == words[0]);
        if (component == null) return "no " + words[0] + " in this scene";
        // Overloads are told apart only by name and argument count; the first match found is used.
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2);
        if (method == null) return words[0] + " has no public " + words[1] + " taking " + (words.Length - 2) + " argument(s)";
        // Converts each word to its parameter type with invariant culture, so only IConvertible
        // types such as int, float, bool or string work. For example, "call X SetScore 3.5" passes
        // 3.5f.
        var args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Engine.Guard(() => method.Invoke(component, args));
        return null;
    }

    // The scene's name, each shown view with its active texts, then the lines printed since the last screen.
    public string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendLine("== " + SceneManager.GetActiveScene().name + (Ended ? " (ended)" : ""));
        // Only views whose own object is active are printed.
        foreach (var view in ViewFrameComponent.Instance.Views.Where(v => v.gameObject.activeSelf))
        {
            screen.AppendLine("[" + view.GetType().Name + "]");
            Texts(view.transform, "", screen);
        }
        foreach (var line in Engine.TakeOutput()) screen.AppendLine(line);
        return screen.ToString();
    }

    private static void Texts(Transform parent, string path, StringBuilder screen)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            // An inactive child is skipped together with its whole subtree.
            if (!child.gameObject.activeSelf) continue;
            var childPath = path + child.name;
            foreach (var component in child.gameObject.GetComponents<Component>())
            {
                // Every text-bearing component on a child gets its own line. A Slider prints its
                // value in invariant culture.
                var text = component switch
                {
                    TextMeshProUGUI tmp => tmp.text ?? "",
                    Text uiText => uiText.text ?? "",
                    TMP_InputField input => input.text ?? "",
                    Slider slider => slider.value.ToString(CultureInfo.InvariantCulture),
                    _ => null
                };
                if (text != null) screen.AppendLine("  " + childPath + ": " + text);
            }
            // Paths grow with slashes, for example "Panel/Title".
            Texts(child, childPath + "/", screen);
        }
    }
}
