/*
 * Runs the app from its first scene with PLAYERPREFS set to a new empty temp file. It checks that
 * the first run is flagged and that Home opens between 3.9 and 4.2 s after the network check has
 * printed. A second start on the same file must no longer count as a first run, and the finally
 * block clears the variable and deletes the file even when an assertion fails.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityToolbag.Singleton;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstRunInitialisesDataOnceAndHomeFollowsTheNetworkCheck()
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, string.Empty);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        try
        {
            var output = Play.Start();
            Assert.True(Singleton<GameData>.Instance.FirstRunApp);
            Play.Do("wait 3.9");
            Assert.Equal(Scenes.Launch, SceneManager.GetActiveScene().name);
            Play.Do("wait 0.3");
            Assert.Equal(Scenes.Home, SceneManager.GetActiveScene().name);
            Assert.Contains("Network is ready", output.ToString());
            Host.Quit();

            Play.Start();
            Assert.False(Singleton<GameData>.Instance.isFirstRun());
            Assert.False(Singleton<GameData>.Instance.FirstRunApp);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS", null);
            File.Delete(prefs);
        }
    }
}
