/*
 * Drives ForestArea from text. Start registers the builder and loads the scene. Line turns one
 * typed line into held axes and button presses and runs that many 1/60 s frames. Status reports
 * the UI values and each active top-level object, with its animator state and enemy HP where
 * present. Main prints the starting status and then one status per input line until input ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays ForestArea from typed lines: "&lt;frames&gt; [Horizontal=&lt;x&gt;] [Vertical=&lt;y&gt;] [Fire1] [Fire2]" runs
/// that many frames of 1/60 s with the axes held and the buttons pressed on the first frame.
/// </summary>
public static class Play
{
    static int frame;

    public static void Start()
    {
        // Registering the builder under this name lets Engine.Load, and any later
        // SceneManager.LoadScene, rebuild the scene.
        Engine.scenes["ForestArea"] = ForestArea.Build;
        Engine.Load("ForestArea");
        frame = 0;
    }

    public static string Line(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float horizontal = 0, vertical = 0;
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0)
            return "cannot read: " + line + "\n";
        foreach (string word in words.Skip(1))
        {
            // 11 and 9 are the lengths of "Horizontal=" and "Vertical=". A later axis word
            // overrides an earlier one. Any other word rejects the line before any input is
            // changed.
            bool ok = word == "Fire1" || word == "Fire2"
                || word.StartsWith("Horizontal=") && float.TryParse(word.Substring(11), NumberStyles.Float, CultureInfo.InvariantCulture, out horizontal)
                || word.StartsWith("Vertical=") && float.TryParse(word.Substring(9), NumberStyles.Float, CultureInfo.InvariantCulture, out vertical);
            if (!ok)
                return "cannot read: " + line + "\n";
        }
        // Axes are set on every line, so an axis the line does not name is 0 rather than kept.
        // Buttons go into Input.down, which Engine.Frame clears after one frame, so "30 Fire1"
        // presses only once.
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        foreach (string button in words.Where(w => w.StartsWith("Fire")))
            Input.down.Add(button);
        for (int i = 0; i < frames; i++, frame++)
            Engine.Frame(1 / 60f);
        return Status();
    }

    static string Status()
    {
        var ui = ForestArea.UI.GetComponent<UIScript>();
        var text = new StringBuilder($"frame {frame}  HP {ui.HP}/{ui.maxHP}  MP {ui.MP}  feathers {ui.feathers}\n");
        foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && o.activeSelf))
        {
            Vector3 p = go.transform.position;
            text.Append(FormattableString.Invariant($"  {go.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})"));
            text.Append(go.GetComponent<Animator>() is Animator anim ? " " + anim.state : "");
            text.Append(go.GetComponent<EnemyScript>() is EnemyScript enemy ? " HP " + enemy.HP : "");
            text.Append('\n');
        }
        return text.ToString();
    }

    static void Main()
    {
        Start();
        Console.Write(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Line(line));
    }
}
