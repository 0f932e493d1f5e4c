// The host's part: registers scene 0 as build scene 0, loads it, runs frames on typed button
// commands ("left N", "right N", "jump N", "wait N", buttons joined with "+") and prints what the
// screen shows after each command.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

static class Program
{
    /// <summary>
    /// HUD objects left out of the list of changed texts printed after each command; four of them
    /// already appear on the status line, and the two Inside texts are not printed at all.
    /// </summary>
    static readonly string[] Hud = { "HP_Text", "HP_Text_Inside", "AttackTime_Text", "AttackTime_Text_Inside", "GemKoRe", "Bullet_Text" };
    /// <summary>
    /// Holds the last text seen for each Text or TextMesh component, or null while its object was
    /// inactive, so a line is printed only when that text changes.
    /// </summary>
    static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();

    static void Main()
    {
        // Build must be registered as build scene 0 before LoadScene(0) can construct the scene.
        Engine.BuildScenes.Add(Scene0.Build);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Each button name gets a capital first letter, so "left+jump" becomes "Left" and
            // "Jump"; "wait" holds no buttons.
            var buttons = words[0] == "wait" ? new string[0] : words[0].Split('+').Select(b => char.ToUpper(b[0]) + b.Substring(1)).ToArray();
            // Any other word prints the usage line and runs no frames.
            if (buttons.Any(b => b != "Left" && b != "Right" && b != "Jump")) { Console.WriteLine("commands: left N, right N, jump N, wait N, or buttons joined with +"); continue; }
            // A missing or unreadable count runs one frame, so "jump" and "jump 1" do the same;
            // "jump 3" runs three.
            int frames = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
            // The buttons stay down for every frame of the command and are released only after the
            // last one.
            foreach (var b in buttons) CrossPlatformInputManager.SetButtonDown(b);
            for (int i = 0; i < frames; i++) Engine.Frame();
            foreach (var b in buttons) CrossPlatformInputManager.SetButtonUp(b);
            Print();
        }
    }

    static string Text(string name)
    {
        var go = GameObject.Find(name);
        // Tries a UI Text first, then a TextMesh; gives null if the object or both components are
        // missing.
        return go?.GetComponent<Text>()?.text ?? go?.GetComponent<TextMesh>()?.text;
    }

    static void Print()
    {
        var player = GameObject.Find("Player");
        var p = player.transform.position;
        Console.WriteLine($"frame {Time.frameCount} | pos {p.x:F2}, {p.y:F2} | {player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name}"
            + $" | HP {Text("HP_Text")} | charges {Text("AttackTime_Text")} | gems {Text("GemKoRe")} | combo \"{Text("Bullet_Text")}\""
            + $" | stage {Level_Manager.Level}-{Level_Manager.Level_Progress_ARY} dir {Level_Manager.Level_Direction}");
        foreach (var go in Engine.SceneObjects.Where(g => !Hud.Contains(g.name)))
        {
            Component c = (Component)go.GetComponent<Text>() ?? go.GetComponent<TextMesh>();
            if (c == null) continue;
            // An inactive object counts as null, so if it shows again with the same text it is
            // printed again.
            string text = go.activeInHierarchy ? (c as Text)?.text ?? ((TextMesh)c).text : null;
            shown.TryGetValue(c, out var before);
            // Only changed, non-empty texts are printed, with line breaks shown as " / ".
            if (text != before && !string.IsNullOrEmpty(text)) Console.WriteLine($"  {go.name}: {text.Trim().Replace("\n", " / ")}");
            shown[c] = text;
        }
    }
}
