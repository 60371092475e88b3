using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh run: empty prefs, time running, an advert ready, output captured.
// Scenes come from the start's scene method; lines are typed as the start takes them.
public abstract class TestBase : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected TestBase()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        SJ.Instance.advertReady = true;
        Engine.quit = false;
        Engine.buildScene = Host.Scene;
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Output => output.ToString();

    protected static GuiManager Gui => GuiManager.instance;

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static void Load(int scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Type(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Type(line);
        }
    }
}
