// The host's part: starts the game at build scene 0 and runs frames from typed commands, one a line:
// key K, hold K N, click B [N], wait S, quit. After each it prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Compared with Host.loads so that the "scene" line is printed only when a load has happened
    /// since the last report.
    /// </summary>
    static int seenLoads;
    /// <summary>
    /// Holds what each visible Text or turned Button showed at the last report; an entry is printed
    /// only when it is new or its string differs.
    /// </summary>
    static Dictionary<Component, string> shown = new Dictionary<Component, string>();
    /// <summary>
    /// The last printed player position; moves of 0.001 or less are not reported.
    /// </summary>
    static Vector3 seenPlayer;

    public static void Main()
    {
        Console.Write(Begin());
        string line;
        // Input ends at the end of the stream or at a line that reads "quit" after trimming.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                // An empty line (no words[0]), a missing argument, an unparsable number, an
                // unknown key name and an unknown command all land in the catch below, which
                // prints the usage and keeps reading.
                Console.Write(Run(line));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? key K | hold K N | click B [N] | wait S | quit");
            }
        }
    }

    public static string Begin()
    {
        // The scene list must be in place before Host.Start, which loads build index 0, here
        // IntroScene.
        Scenes.Register();
        shown.Clear();
        Host.Start();
        // One frame runs every Start and the first Update, so the first report shows the scene as
        // it stands after them.
        Host.Frame();
        return Changes();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Noted so that a load started during this command gets its extra frame below.
        int loads = Host.loads;
        switch (words[0])
        {
            case "key":
                Hold(words[1], 1);
                break;
            case "hold":
                Hold(words[1], int.Parse(words[2]));
                break;
            case "click":
                // N counts from 1 among the active objects of that name that carry a Button, in
                // Host.objects order, which is the same order Changes numbers them in; "click gear
                // 3" with two gears gives null and the "no button" reply.
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                Button button = Host.objects.Where(g => g.name == words[1] && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Button>()).Where(b => b != null).ElementAtOrDefault(n - 1);
                if (button == null)
                {
                    return "no button " + words[1] + "\n";
                }
                // The listener runs outside a frame, so one frame follows to let Update react to
                // it.
                button.onClick.Invoke();
                Host.Frame();
                break;
            case "wait":
                // Frames are 1/60 s, so "wait 1.5" runs 90 frames, and "wait 0.01" still runs one
                // because 0 < 0.6. The invariant culture makes "1.5" parse whatever the machine's
                // locale.
                for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) * 60; i++)
                {
                    Host.Frame();
                }
                break;
            default:
                throw new ArgumentException(line);
        }
        // A new scene shows once its Start has run.
        if (Host.loads != loads)
        {
            Host.Frame();
        }
        return Changes();
    }

    static void Hold(string key, int frames)
    {
        // An unknown key name throws ArgumentException, which Main catches.
        KeyCode code = Enum.Parse<KeyCode>(key);
        // The key counts as newly down only in the first frame; GetKey stays true for all N
        // frames, and then the key is released.
        Host.Press(code);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
        Host.Release(code);
    }

    static string Changes()
    {
        StringBuilder screen = new StringBuilder();
        if (Host.loads != seenLoads)
        {
            seenLoads = Host.loads;
            screen.AppendLine("scene " + SceneManager.GetActiveScene().name);
        }
        Dictionary<Component, string> now = new Dictionary<Component, string>();
        Dictionary<string, int> count = new Dictionary<string, int>();
        // Objects under an inactive parent are skipped as well.
        foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            // An empty text is left out, so a label that is cleared and later refilled with the
            // same string is printed again.
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                now[text] = g.name + ": " + text.text;
            }
            if (button != null)
            {
                // Buttons of one name are told apart by number; a turned one (a gear) shows its angle.
                count[g.name] = count.GetValueOrDefault(g.name) + 1;
                // Only turned buttons enter the report: a gear at 45 degrees prints as "gear 1:
                // turned 45". Buttons at 0 are still counted, so the numbers stay in step with
                // click.
                if (g.transform.localEulerAngles.z != 0)
                {
                    now[button] = g.name + " " + count[g.name] + ": turned " + g.transform.localEulerAngles.z;
                }
            }
        }
        // Entries that have vanished print nothing.
        foreach (var item in now.Where(item => !shown.TryGetValue(item.Key, out string old) || old != item.Value))
        {
            screen.AppendLine(item.Value);
        }
        // Replacing the dictionary rather than merging into it is what makes a vanished entry
        // print again when it returns.
        shown = now;
        // Each sound is reported once, because the list is emptied after printing.
        Host.played.ForEach(clip => screen.AppendLine("sound " + clip));
        Host.played.Clear();
        GameObject pirate = GameObject.FindGameObjectWithTag("Player");
        if (pirate != null && Vector3.Distance(pirate.transform.position, seenPlayer) > 0.001f)
        {
            seenPlayer = pirate.transform.position;
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "player {0:0.00} {1:0.00}", seenPlayer.x, seenPlayer.y));
        }
        return screen.ToString();
    }
}
