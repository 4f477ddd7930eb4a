using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a fresh scene and its own prefs file, with the log kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected readonly StringWriter log = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        Console.SetError(log);
        Start();
    }

    /// <summary>
    /// A new start of the program, keeping only the prefs file.
    /// </summary>
    protected void Start()
    {
        Engine.Reset(prefs);
        GameManager.SceneList.Clear();
        GameManager.currentscore = 0;
        GameManager.opponentscore = 0;
        GameManager.maxnum = 0;
        GameEventManager.TriggerClearAll();
        host = new Host();
    }

    protected string Do(string line)
    {
        return host.Do(line);
    }

    protected GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    protected int Logged(string text)
    {
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }

    protected void Title()
    {
        host.Wait(1);
        Do("tap UICamera/Login StartGame");
        host.Wait(1);
    }

    /// <summary>
    /// Opens the classic round from the title; with done, closes the tutorial first.
    /// </summary>
    protected void Classic(bool done = true)
    {
        Title();
        Do("tap UICamera/Title Btn_Classic");
        host.Wait(1);
        if (done) Do("tap UICamera/Classic/Teach Btn_Close");
    }

    protected string Tip
    {
        get { GameObject tip = Find("UICamera/Tips/Text"); return tip == null ? null : tip.GetComponent<TextMesh>().text; }
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
