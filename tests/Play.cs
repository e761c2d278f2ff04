// Starts the game as the player does and plays typed commands through it; the engine is one per process, so the
// tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// A fresh start of the app (no saved prefs); with a scene name, that scene is then loaded as the game would.
    /// Returns what the game prints from then on.
    /// </summary>
    public static StringWriter Start(string scene = null)
    {
        Host.Reset();
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        if (scene != null)
        {
            SceneManager.LoadScene(scene);
            Host.Frame();
        }
        return output;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Program.Execute(command));
        }
    }

    public static GameObject Find(string name)
    {
        return Host.Find(name);
    }
}
