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
    static StringWriter s_output;

    /// <summary>
    /// A fresh start of the app (no saved prefs); with a scene name, that scene is then loaded as the game would.
    /// Returns what the game prints from then on.
    /// </summary>
    public static StringWriter Start(string scene = null)
    {
        Host.Reset();
        StringWriter output = s_output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        if (scene != null)
        {
            SceneManager.LoadScene(scene);
            Host.Frame();
        }
        return output;
    }

    /// <summary>
    /// A fresh start, then surgery level (2 to 5) loaded after the test's own call has marked the levels pack paid;
    /// setUp runs before the scene loads.
    /// </summary>
    public static StringWriter StartPaidLevel(int level, Action setUp = null)
    {
        StringWriter output = Start();
        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
        GameData.Instance.CurrentPlayingLevel = level;
        if (setUp != null)
        {
            setUp();
        }
        SceneManager.LoadScene(GameData.SurgeryScenes[level - 1]);
        Host.Frame();
        return output;
    }

    /// <summary>
    /// Runs player commands; each must be understood, hit what it names and raise no script exception.
    /// </summary>
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            int start = s_output.GetStringBuilder().Length;
            Assert.True(Program.Execute(command));
            string printed = s_output.ToString().Substring(start);
            Assert.DoesNotMatch("error: |not hit: |\\[exception\\]", command + " -> " + printed);
        }
    }

    public static GameObject Find(string name)
    {
        return Host.Find(name);
    }
}
