// The host's part of the Unity player: it loads build index 0, then carries out one command a line
// (wait, call, down, move, up, tap, key, show, prefs), as ../../README.md lists them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Feeds Host one command at a time. The fields pointer and pressed persist across commands, so
/// "move" and "up" act on the point of the last "down" or "tap".
/// </summary>
public class Runner
{
    /// <summary>
    /// Each frame advances 1/30 s, and "wait" turns seconds into frames at this rate: "wait 1.5"
    /// gives Math.Round(45) = 45 frames.
    /// </summary>
    const int framesPerSecond = 30;
    Vector3 pointer;
    bool pressed;

    public static void Main() => new Runner().Run(Console.In);

    public void Run(TextReader input)
    {
        Start();
        string line;
        // Start runs first. Reading stops at the end of input, or before the next line once the
        // game has asked to quit.
        while (!Host.quitRequested && (line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    // Loads build index 0.
    public void Start()
    {
        Host.buildList = Scenes.buildList;
        Host.buildScene = Scenes.Build;
        Host.LoadScene(0);
    }

    // Carries out one line; one it can't prints an error line.
    public void Execute(string line)
    {
        try
        {
            // Text after '#' is dropped, so "wait 1 # settle" runs "wait 1", and a comment-only
            // line becomes empty and does nothing.
            Command(line.Split('#')[0].Trim());
        }
        catch (Exception e)
        {
            // Call reaches the game through MethodInfo.Invoke, which wraps whatever the game
            // method throws in TargetInvocationException; unwrapping it prints the game's own
            // message. A command that is short of words fails at words[1] and is reported the same
            // way, and the loop goes on.
            Exception cause = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine("error: " + line + ": " + cause.Message);
        }
        if (Host.quitRequested)
        {
            Console.WriteLine("quit");
        }
    }

    void Command(string line)
    {
        // Runs of spaces count as one separator. An empty line yields no words, so FirstOrDefault
        // gives null and the first case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Rounds to whole frames: "wait 0.02" gives 0.6, so 1 frame; "wait 0.01" gives
                // 0.3, so no frame at all.
                Frames((int)Math.Round(Number(words[1]) * framesPerSecond));
                break;
            case "call":
                // Every argument is parsed as an int, so "call DressUpManager.BtnListItem 6"
                // passes (object)6. A method that takes other parameter types fails in Invoke.
                Call(words[1], words.Skip(2).Select(w => (object)int.Parse(w, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "down":
                Pointer(words, true);
                break;
            case "move":
                // Keeps the current press, so a move after "down" drags and a move after "up" only
                // hovers.
                Pointer(words, pressed);
                break;
            case "up":
                Pointer(null, false);
                break;
            case "tap":
                Pointer(words, true);
                // Two frames: the press at the new point, then the release at the same point,
                // because null words leave pointer as it is.
                Pointer(null, false);
                break;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                // One frame, so the game sees the key during exactly that frame.
                Frames(1);
                break;
            case "show":
                // Takes the rest of the raw line, so a name with spaces such as "Main Camera"
                // stays whole.
                Show(line.Substring(4).Trim());
                break;
            case "prefs":
                // Ordinal order keeps the listing the same whatever the culture.
                foreach (var pref in Host.prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
                {
                    Console.WriteLine(pref.Key + "=" + pref.Value);
                }
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    void Frames(int count)
    {
        // A quit during a long wait ends the wait at once.
        for (int i = 0; i < count && !Host.quitRequested; i++)
        {
            Host.Frame(1f / framesPerSecond);
        }
    }

    // A pointer at world point X,Y (or where it was), pressed or not, for one frame.
    void Pointer(string[] words, bool down)
    {
        if (words != null)
        {
            pointer = new Vector3(Number(words[1]), Number(words[2]), 0);
        }
        pressed = down;
        Host.SetPointer(pointer, down);
        Frames(1);
    }

    // A tap on a UI button: the public method on the first active object that has the script.
    static void Call(string target, object[] args)
    {
        string[] parts = target.Split('.');
        // Only objects active in the hierarchy count. The type's short name must match the text
        // before the dot, and the first match in sceneObjects order wins. A target with no dot
        // fails at parts[1].
        MonoBehaviour script = Host.sceneObjects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(s => s.GetType().Name == parts[0]);
        if (script == null)
        {
            throw new ArgumentException("no active " + parts[0]);
        }
        // Only public instance methods are found; two overloads with one name make GetMethod throw
        // AmbiguousMatchException.
        MethodInfo method = script.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public)
            ?? throw new ArgumentException("no method " + parts[1]);
        method.Invoke(script, args);
    }

    static void Show(string name)
    {
        // Matches the exact name, whether the object is active or not, and prints the first such
        // object.
        GameObject obj = Host.sceneObjects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
        Print(obj, "");
    }

    /// <summary>
    /// Prints one line per object, then its children in order, each level indented two more spaces.
    /// </summary>
    static void Print(GameObject obj, string indent)
    {
        Vector3 p = obj.transform.position, s = obj.transform.localScale;
        string line = indent + obj.name + " active=" + obj.activeSelf + " pos=" + F(p.x) + "," + F(p.y)
            + " scale=" + F(s.x) + "," + F(s.y) + "," + F(s.z);
        if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            line += " sprite=" + Name(sprite.sprite) + " alpha=" + F(sprite.color.a);
        }
        if (obj.GetComponent<Image>() is Image image)
        {
            line += " image=" + Name(image.sprite) + " fill=" + F(image.fillAmount);
        }
        if (obj.GetComponent<Text>() is Text text)
        {
            // Newlines are escaped so that one object stays on one line; a null text prints as
            // "text=".
            line += " text=" + text.text?.Replace("\n", "\\n");
        }
        if (obj.GetComponent<Animator>() is Animator animator)
        {
            line += " anim=" + (animator.lastTrigger ?? "none") + " animator=" + OnOff(animator.enabled);
        }
        if (obj.GetComponent<AudioSource>() is AudioSource audio)
        {
            line += " clip=" + Name(audio.clip) + " audio=" + OnOff(audio.enabled);
        }
        Console.WriteLine(line);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Print(obj.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // A dot and at most two decimals; no "-0".
    static string F(float value) => (Math.Round(value, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);

    static string Name(UnityEngine.Object asset) => asset == null ? "none" : asset.name;

    static string OnOff(bool on) => on ? "on" : "off";
}
