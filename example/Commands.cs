// The host's input and screen, in place of a device: reads one command a line, turns it into the
// input of the frames it runs, and prints the screen as text.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Printed for any unknown first word, and after the quoted line whenever a command cannot be
    /// parsed; each entry names one case of the switch in Run, and its coordinates go to Host.Mouse
    /// or Host.Touch as given.
    /// </summary>
    public const string Help = "commands: click X Y | drag X1 Y1 X2 Y2 | touch X Y | swipe X1 Y1 X2 Y2 | key NAME | press NAME | slide NAME VALUE | wait SECONDS | show";

    /// Frames between the press and the release of a drag or a swipe.
    const int Steps = 10;

    /// <summary>
    /// Handles one line. Everything from the first '#' on is dropped, and the rest is split on
    /// spaces with empty pieces removed, so "  drag 10 20 30 40 # x" gives drag, 10, 20, 30, 40. A
    /// blank or comment-only line returns at once. The input commands queue their input through
    /// Host and then run frames; show only prints, and an unknown word prints Help.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        int comment = line.IndexOf('#');
        string[] w = (comment >= 0 ? line.Substring(0, comment) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                // A click is a drag with no steps: one frame pressed at the point, then one frame
                // released there. Touch does the same with a finger, Began then Ended.
                case "click": Drag(Point(w, 1), Point(w, 1), 0); break;
                case "drag": Drag(Point(w, 1), Point(w, 3), Steps); break;
                case "touch": Swipe(Point(w, 1), Point(w, 1), 0); break;
                case "swipe": Swipe(Point(w, 1), Point(w, 3), Steps); break;
                case "key":
                    // Enum.Parse is case sensitive and also accepts a number, so Space and 32 both
                    // work; any other name throws ArgumentException, which is caught below. One
                    // frame follows the key.
                    Host.Key(Enum.Parse<KeyCode>(w[1]));
                    Host.Frame();
                    break;
                case "press": Press(w[1], output); break;
                case "slide": Slide(w[1], Number(w[2]), output); break;
                case "wait": Host.Run(Number(w[1])); break;
                case "show": Show(output); break;
                default: output.WriteLine(Help); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output.WriteLine("cannot read '" + line.Trim() + "'. " + Help);
        }
    }

    /// <summary>
    /// The invariant culture makes '.' the decimal point on every machine, so 0.5 reads the same
    /// whatever the host's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Reads two consecutive words as x and y. Drag and swipe call it at 1 and at 3, so their end
    /// point comes from words 3 and 4.
    /// </summary>
    static Vector2 Point(string[] w, int at) { return new Vector2(Number(w[at]), Number(w[at + 1])); }

    /// The mouse: pressed at from, moved in steps while held, released at to.
    static void Drag(Vector2 from, Vector2 to, int steps)
    {
        Host.Mouse(from, true);
        Host.Frame();
        // Each position gets its own frame, so the press, every move and the release are seen
        // separately. When i equals steps the move lands exactly on to: drag 0 0 100 0 holds at
        // 10, 20, ... 100 and then releases at 100, twelve frames in all. With steps 0 the loop is
        // skipped, so the division never runs.
        for (int i = 1; i <= steps; i++)
        {
            Host.Mouse(from + (to - from) * (i / (float)steps), true);
            Host.Frame();
        }
        Host.Mouse(to, false);
        Host.Frame();
    }

    /// One finger: began at from, moved in steps, and still moving when it ends at to.
    static void Swipe(Vector2 from, Vector2 to, int steps)
    {
        Host.Touch(from, TouchPhase.Began);
        Host.Frame();
        for (int i = 1; i <= steps; i++)
        {
            // Dividing by steps + 1 keeps every Moved touch short of the end. Swipe 0 0 110 0
            // moves through 10, 20, ... 100, and only the Ended touch reaches 110. With steps 0,
            // as for touch, there is no Moved phase.
            Host.Touch(from + (to - from) * (i / (steps + 1f)), TouchPhase.Moved);
            Host.Frame();
        }
        Host.Touch(to, TouchPhase.Ended);
        Host.Frame();
    }

    static void Press(string name, TextWriter output)
    {
        GameObject button = GameObject.Find(name);
        // The object must exist and also have a handler that Game registered for it. A found
        // object without one is reported the same as a missing one, and no frame runs.
        if (button == null || !Game.handlers.TryGetValue(button, out Action<BaseEventData> handler))
        {
            output.WriteLine("no button named " + name);
            return;
        }
        // The handler gets a new BaseEventData and runs through Host.Invoke under a label that
        // names the command; one frame follows.
        Host.Invoke("press " + name, () => handler(new BaseEventData()));
        Host.Frame();
    }

    static void Slide(string name, float value, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        // An object of that name without a Slider counts as missing.
        Slider slider = go == null ? null : go.GetComponent<Slider>();
        if (slider == null)
        {
            output.WriteLine("no slider named " + name);
            return;
        }
        // The value is set inside Host.Invoke under a label made like the one in Press, and one
        // frame follows.
        Host.Invoke("slide " + name, () => slider.value = value);
        Host.Frame();
    }

    /// <summary>
    /// Rounds the camera's projection to whole pixels. With no main camera the text is empty, and
    /// Show prints the line without a position. With the game scene's camera and a 1080-pixel-high
    /// screen, world (1, 2, 0) comes out 100 px right of and 200 px above the screen's centre.
    /// </summary>
    static string Screen(Vector3 world)
    {
        if (Camera.main == null) return "";
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return string.Format(CultureInfo.InvariantCulture, " at ({0:0}, {1:0})", p.x, p.y);
    }

    static Color Emission(GameObject go)
    {
        // Reads the emission colour of the object's own material. Show calls it only for tagged
        // objects, which Game builds with a MeshRenderer; an object without one would throw here.
        return go.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
    }

    /// The scene's name, its texts, buttons and sliders, its stage buttons, nodes and stars with
    /// their screen positions and colours, its lines, and the audio volumes.
    public static void Show(TextWriter output)
    {
        output.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} at {1:0.00} s", SceneManager.GetActiveScene().name, Time.time));
        if (Camera.main != null) output.WriteLine("camera " + Camera.main.transform.position);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            output.WriteLine("text " + text.name + " \"" + text.text + "\" " + text.color);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            output.WriteLine("image " + image.name + " " + image.color);
        }
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "slider {0} {1:0.00}", slider.name, slider.value));
        }
        foreach (string tag in new[] { "stageButton", "planet", "capturePoint", "switchNode", "onoffNode", "wall", "star" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                // Star models are named star or starModel, so the parent's name, as Star or the
                // playerStar prefab gives it, tells them apart. StarModel gives every model a
                // parent.
                string name = tag == "star" ? go.transform.parent.name : go.name;
                output.WriteLine(tag + " " + name + Screen(go.transform.position) + " " + Emission(go));
            }
        }
        // Lighting lines are the LineRenderers tagged lineRenderer, as the lightingLine prefab is.
        // Every other LineRenderer, guides and drawn strokes alike, is counted by subtracting them
        // from the total.
        int lighting = GameObject.FindGameObjectsWithTag("lineRenderer").Length;
        output.WriteLine("lines: " + lighting + " lighting, " + (UnityEngine.Object.FindObjectsOfType<LineRenderer>().Length - lighting) + " guide and drawn");
        foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "audio {0} {1:0.00}", audio.name, audio.volume));
        }
    }
}
