// The start: does the host's part for the scripts of src/ on the engine stand-in. It registers the
// scenes, loads scene 0 and runs frames, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Scenes must be registered before any frame, since a frame that loads a scene builds it
        // from Engine.scenes by index.
        Scenes.Register();
        Application.LoadLevel(0);
        // Frame loads a requested scene at its start, so this first frame builds scene 0 and runs
        // its first Start, Update and GUI pass before any command is read.
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    // wait S | click X Y | touch X Y [S] | key NAME [S] | send OBJECT METHOD | platform NAME | screen | quit
    public static void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces make no empty words; a blank line does
        // nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                // A missing time reads as 0, which Frames turns into a single frame; "wait 0.5"
                // runs 30 frames.
                Frames(Number(w, 1));
                break;
            case "click":
                Click(new Vector2(Number(w, 1), Number(w, 2)));
                // Mouse0 is held for one frame only, so GetKeyDown sees it in that frame and
                // GetKeyUp in the next; the frame clears GUI.click whether or not a button took
                // it.
                Input.held.Add(KeyCode.Mouse0);
                Frames(0);
                Input.held.Remove(KeyCode.Mouse0);
                break;
            case "touch":
                Vector2 at = new Vector2(Number(w, 1), Number(w, 2));
                // Touches count from the bottom but GUI from the top, so y is flipped for the
                // click: on a screen 480 high, touch y 100 clicks GUI y 380.
                Click(new Vector2(at.x, Screen.height - at.y));
                Input.held.Add(KeyCode.Mouse0);
                // The touch is Began for one frame, Stationary for S seconds (at least one frame)
                // and Ended for one frame, and then the list is emptied.
                Input.touches.Add(new Touch { position = at, phase = TouchPhase.Began });
                Frames(0);
                // Index 0 is this touch because the list is empty between commands.
                Input.touches[0] = new Touch { position = at, phase = TouchPhase.Stationary };
                Frames(Number(w, 3));
                Input.touches[0] = new Touch { position = at, phase = TouchPhase.Ended };
                Frames(0);
                Input.touches.Clear();
                Input.held.Remove(KeyCode.Mouse0);
                break;
            case "key":
                // An unknown key name makes Enum.Parse throw, and nothing here catches it.
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                Input.held.Add(key);
                Frames(Number(w, 2));
                Input.held.Remove(key);
                // One more frame after the release lets GetKeyUp see the key go up; "key Escape"
                // with no time holds it for one frame.
                Frames(0);
                break;
            case "send":
                // Find sees only objects active in the hierarchy; send, platform and screen run no
                // frame.
                GameObject target = GameObject.Find(w[1]);
                if (target == null) Console.WriteLine("no active object named " + w[1]);
                else target.SendMessage(w[2]);
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(w[1]);
                break;
            case "screen":
                Print();
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string[] w, int i)
    {
        // The invariant culture makes "0.5" parse the same under any locale; a missing word gives
        // 0, and a malformed one throws.
        return i < w.Length ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0f;
    }

    static void Click(Vector2 point)
    {
        GUI.click = point;
        Event.current.mousePosition = point;
    }

    // Runs S seconds of frames; 0 runs one frame.
    static void Frames(float seconds)
    {
        // Seconds become frames at 60 a second, rounded, at least one: 2 gives 120, and 0.004
        // rounds to 0 but still runs 1; a quit stops the run at once.
        for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0 && !Engine.quit; i--) Engine.Frame();
    }

    static void Print()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture)
            + ", sound volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture) + (AudioListener.pause ? ", paused" : ""));
        foreach (string d in GUI.drawn) Console.WriteLine("  gui " + d);
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            Animation a = g.GetComponent<Animation>();
            // Only clips playing now are listed, each in brackets; an object without Animation
            // lists none.
            string clips = a == null ? "" : string.Join(" ", a.Cast<AnimationState>().Where(s => a.IsPlaying(s.name)).Select(s => "[" + s.name + "]"));
            Renderer r = g.GetComponent<Renderer>();
            Console.WriteLine("  " + g.name + " " + g.transform.position + (r != null && !r.enabled ? " hidden" : "") + " " + clips);
        }
    }
}
