using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new install and a new run of the game, with Random seeded.
/// </summary>
static class Play
{
    public static void Fresh(string scene = null)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1f;
        Driver.Errors.Clear();
        Driver.QuitRequested = false;
        if (scene != null)
            Driver.Load(scene);
    }

    public static void Tap(string name)
    {
        Assert.True(Driver.Tap(name), name + " does not respond");
        Assert.Empty(Driver.Errors);
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// What the game prints while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
