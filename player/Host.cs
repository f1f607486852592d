/*
 * Plays the scene from typed lines and prints the screen as changes. Run starts with one frame and
 * a full print. Each input line then runs extra frames, sends a pause message or calls a script
 * method through Click, and always ends with one frame and a Print. Print turns each active object
 * into one line with Describe and compares it with the snapshot kept in the screen dictionary. It
 * then lists shown, changed and hidden objects, leaving out children that appear or vanish
 * together with their parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: runs frames, takes typed clicks and prints what changed on the screen.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts the scene, prints the whole visible screen, then for each line of input does what it
    /// says, runs a frame and prints what changed.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        // Last printed description per object; it starts empty, so the first Print lists every
        // shown object with +.
        var screen = new Dictionary<GameObject, string>();
        PlayerLoop.Frame();
        Print(screen, output);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], out double seconds))
            {
                // Runs round(seconds / 0.02) - 1 frames, because the frame after the branch adds
                // one more: "wait 1" gives 49 here plus 1, which is 50 frames or one second at
                // timeScale 1.
                for (int i = 1; i < Math.Round(seconds / 0.02); i++) PlayerLoop.Frame();
            }
            else if (words[0] == "pause" || words[0] == "resume")
            {
                PlayerLoop.SendPause(words[0] == "pause");
            }
            else if (words.Length >= 2)
            {
                Click(words[0], words[1], words.Length > 2 ? words[2] : null, output);
            }
            else
            {
                output.WriteLine("? OBJECT METHOD [ARG], wait SECONDS, pause or resume");
            }
            // Every input line, even one that was not understood, advances one frame and prints.
            PlayerLoop.Frame();
            Print(screen, output);
        }
    }

    /// <summary>A click on a button whose On Click calls method on the named object.</summary>
    static void Click(string objectName, string methodName, string arg, TextWriter output)
    {
        // First object in creation order with that name, active or not; null falls through to the
        // "no method" message.
        var target = PlayerLoop.Objects.FirstOrDefault(o => o.name == objectName);
        // A third word becomes an int when it parses and otherwise stays a string: "3" gives 3,
        // "red" gives "red".
        object[] args = arg == null ? new object[0] : new object[] { int.TryParse(arg, out int number) ? number : arg };
        // Over all the object's behaviours, picks a method of that name that can take the given
        // arguments with defaults for the rest, preferring the fewest parameters: with one
        // argument, Buy(int) beats Buy(int, bool = false). Argument types are not matched here; a
        // mismatch throws in Invoke and is logged.
        var (behaviour, call) = (from script in target?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0]
                    from method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    where method.Name == methodName && method.GetParameters().Length >= args.Length
                        && method.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue)
                    orderby method.GetParameters().Length
                    select (script, method)).FirstOrDefault();
        if (call == null)
        {
            output.WriteLine("? no " + methodName + " on " + objectName);
            return;
        }
        try
        {
            // Missing trailing arguments take their default values; DoNotWrapExceptions lets the
            // script's own exception reach the log unwrapped.
            call.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args.Concat(call.GetParameters().Skip(args.Length).Select(p => p.DefaultValue)).ToArray(), null);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>Prints what changed since the last print: shown (+), changed (~) and hidden (-).</summary>
    static void Print(Dictionary<GameObject, string> screen, TextWriter output)
    {
        var now = PlayerLoop.Objects.Where(o => o.activeInHierarchy).ToDictionary(o => o, Describe);
        foreach (var (go, line) in now)
        {
            // An active child implies an active parent, so this is true when the parent appears in
            // this same print.
            bool parentNew = go.transform.parent != null && !screen.ContainsKey(go.transform.parent.gameObject);
            // A new object is listed if it shows something itself, or if it is an empty container
            // whose parent was already shown. Opening the shop prints "+ Canvas/Shop" but not the
            // bare Kind01 panels, whose labels still print.
            if (!screen.TryGetValue(go, out var before) && (line != null || !parentNew))
            {
                output.WriteLine("+ " + (line ?? PathOf(go)));
            }
            else if (screen.ContainsKey(go) && before != line)
            {
                output.WriteLine("~ " + (line ?? PathOf(go)));
            }
        }
        foreach (var go in screen.Keys.Where(o => !now.ContainsKey(o)))
        {
            // Only the topmost hidden object is listed: closing a panel prints its own path, not
            // each child's.
            if (go.transform.parent == null || now.ContainsKey(go.transform.parent.gameObject)) output.WriteLine("- " + PathOf(go));
        }
        screen.Clear();
        foreach (var pair in now) screen[pair.Key] = pair.Value;
    }

    static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>What the screen shows of an object, or null for a container that shows nothing itself.</summary>
    static string Describe(GameObject go)
    {
        var parts = new List<string>();
        if (go.GetComponent<Text>() is Text text) parts.Add("\"" + text.text.Replace("\n", " | ") + "\"");
        if (go.GetComponent<Image>() is Image image)
        {
            if (image.sprite != null) parts.Add("sprite " + image.sprite.name);
            if (image.fillAmount < 1) parts.Add("fill " + image.fillAmount.ToString("0.00"));
            if (!image.color.Equals(Color.white)) parts.Add("color " + image.color);
        }
        if (go.GetComponent<Button>() is Button button) parts.Add(button.interactable ? "enabled" : "disabled");
        if (go.GetComponent<Slider>() is Slider slider) parts.Add(slider.value + "/" + slider.maxValue);
        if (go.GetComponent<Camera>() is Camera camera) parts.Add("background " + camera.backgroundColor);
#pragma warning disable CS0618 // the scripts' own switch for the tap particles
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.enableEmission) parts.Add("emitting");
#pragma warning restore CS0618
        if (!go.transform.eulerAngles.Equals(new Vector3())) parts.Add("rotation " + go.transform.eulerAngles);
        // Null only for an object with nothing to show and at least one child; an empty leaf still
        // gives its bare path.
        if (parts.Count == 0 && go.transform.childCount > 0) return null;
        return PathOf(go) + (parts.Count > 0 ? ": " + string.Join(", ", parts) : "");
    }
}
