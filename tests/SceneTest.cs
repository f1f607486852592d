using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game keep static state: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the player's scene on a fresh, empty save and starts it.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter standardError = Console.Error;

    protected SceneTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Console.SetError(log);
        UnityEngine.Random.InitState(7);
        Start();
    }

    protected static GameManager Game => GameManager.instance;

    protected static void Start()
    {
        Scene.Build();
        PlayerLoop.Frame();
    }

    protected static void Wait(double seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02); i++) PlayerLoop.Frame();
    }

    protected static GameObject Find(string name) => PlayerLoop.Objects.FirstOrDefault(o => o.name == name);

    protected static string TextOf(string path) => GameObject.Find(path).GetComponent<Text>().text;

    public void Dispose()
    {
        Console.SetError(standardError);
        File.Delete(PlayerPrefs.path);
    }
}
