using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh install: its own save folder and printed output, the stand-ins' test state
/// cleared and Random seeded. Start loads the example's scene; Do runs the example's typed lines.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        NewInstall();
        Console.SetOut(output);
    }

    protected static void NewInstall()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        GoogleIAB.paidProducts.Clear();
        Batch.UnlockModule.restorable.Clear();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Sets prefs as a former session saved them, then loads the scene.</summary>
    protected void Start(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Scene.Load();
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line.Split(' '));
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
    protected static bool Shown(string path) => GameObject.Find(path) != null;

    /// <summary>The sprites' names of a digit row's active children, as a number.</summary>
    protected static string Digits(string path) =>
        string.Concat(Find(path).GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.sprite.name));
}
