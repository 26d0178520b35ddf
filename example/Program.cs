// The start: loads scene Map0 (or the scene named), then plays standard input one line at a time.
// A line names the keys held for its frames, may set the mouse with mouse=X,Y (pixels) and may end
// in xN to hold them for N frames. After each line it prints what would be on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Program
{
    static Vector3 mouse;

    public static int Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "Map0");
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(Play(line));
        return 0;
    }

    /// <summary>Plays one input line and returns the screen after it.</summary>
    public static string Play(string line)
    {
        var keys = new List<KeyCode>();
        int frames = 1;
        foreach (var word in line.Split(' ').Where(w => w.Length > 0))
        {
            if (word.StartsWith("mouse=", StringComparison.Ordinal))
            {
                var xy = word.Substring(6).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                mouse = new Vector3(xy[0], xy[1], 0);
            }
            else if (word[0] == 'x' && int.TryParse(word.AsSpan(1), out int n)) frames = n;
            else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
            else Console.Error.WriteLine($"unknown key: {word}");
        }
        for (int i = 0; i < frames; i++) Engine.Frame(keys, mouse);
        return Screen();
    }

    public static string Screen()
    {
        var live = Engine.Live.ToList();
        var eye = UnityEngine.Camera.main?.transform.position ?? Vector3.zero;
        var screen = new List<string> { $"{F(Time.realtimeSinceStartup)}s {Engine.SceneName} camera({F(eye.x)},{F(eye.y)}){(Time.timeScale == 0 ? " paused" : "")}" };
        screen.Add(string.Join(" ", live.Where(o => o.GetComponent<SpriteRenderer>() != null).Select(o => $"{o.name}({F(o.transform.position.x)},{F(o.transform.position.y)})")));
        screen.Add("images: " + string.Join(" ", live.Where(o => o.GetComponent<Image>() != null).Select(o => o.name)));
        screen.Add("texts: " + string.Join(" ", live.Select(o => o.GetComponent<TextMeshProUGUI>()).Where(t => t != null).Select(t => $"{t.name}=\"{t.text}\"")));
        screen.Add("cells: " + string.Join(" ", live.Select(o => o.GetComponent<Tilemap>()).Where(t => t != null).SelectMany(t => t.paintedCells.Keys).Select(c => $"({c.x},{c.y})")));
        return string.Join(" | ", screen.Where(s => s.Length > 0 && !s.EndsWith(": ", StringComparison.Ordinal)));
    }

    static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}
