// The Unity player's part: builds the scene, runs frames, takes the player's commands and shows
// what the screen shows. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Host
{
    public readonly GameManager Game;

    public Host()
    {
        Game = Scene.Build();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command: "tap PATH MESSAGE [TEXT]", "key KEYCODE", "wait SECONDS" or "away SECONDS";
    /// returns what the screen shows after it.
    /// </summary>
    public string Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        string said = null;
        switch (words.Length < 2 ? "" : words[0])
        {
            case "tap":
                said = Tap(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? words[3] : null);
                Engine.Frame();
                break;
            case "key":
                Engine.Frame((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "away":
                Engine.Pause(true);
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
                Engine.Pause(false);
                Engine.Frame();
                break;
            default:
                said = "commands: tap PATH MESSAGE [TEXT] | key KEYCODE | wait SECONDS | away SECONDS";
                break;
        }
        return (said == null ? "" : "(" + said + ")\n") + Screen();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.Step); i++) Engine.Frame();
    }

    /// <summary>
    /// A tap on the object at PATH: a button sends BtnDown and MESSAGE up to the script that takes
    /// them; an input field first takes TEXT as what was typed. NoClick, while shown, takes every tap.
    /// </summary>
    string Tap(string path, string message, string text)
    {
        GameObject target = GameObject.Find(path);
        if (target == null || message == null) return "nothing to tap at " + path;
        if (Game.NoClick.activeSelf) return "the screen is still changing";
        UnityEngine.UI.InputField field = target.GetComponent<UnityEngine.UI.InputField>();
        if (field != null && text != null) field.text = text;
        target.SendMessageUpwards("BtnDown", null, SendMessageOptions.DontRequireReceiver);
        target.SendMessageUpwards(message, text);
        return null;
    }

    /// <summary>
    /// The open screens, back to front, then every visible text and sprite with its path.
    /// </summary>
    public string Screen()
    {
        Transform camera = Game.UICamera.transform;
        List<Transform> shown = Game.Scenes.Where(s => s.activeSelf).Select(s => s.transform).OrderByDescending(s => s.position.z).ToList();
        List<string> lines = new List<string> { "[" + string.Join(" > ", shown.Select(s => s.name)) + "]" };
        for (int i = 0; i < camera.childCount; i++)
            if (!Game.Scenes.Contains(camera.GetChild(i).gameObject)) shown.Add(camera.GetChild(i));
        foreach (Transform t in shown) Texts(t, t.name, lines);
        return string.Join("\n", lines);
    }

    static void Texts(Transform t, string path, List<string> lines)
    {
        if (!t.gameObject.activeSelf) return;
        TextMesh mesh = t.GetComponent<TextMesh>();
        UnityEngine.UI.InputField field = t.GetComponent<UnityEngine.UI.InputField>();
        if (mesh != null && mesh.color.a > 0 && !string.IsNullOrEmpty(mesh.text)) lines.Add("  " + path + ": " + mesh.text);
        tk2dSprite sprite = t.GetComponent<tk2dSprite>();
        if (field != null) lines.Add("  " + path + ": [" + field.text + "]");
        if (sprite != null) lines.Add("  " + path + ": sprite " + sprite.spriteId);
        for (int i = 0; i < t.childCount; i++) Texts(t.GetChild(i), path + "/" + t.GetChild(i).name, lines);
    }
}
