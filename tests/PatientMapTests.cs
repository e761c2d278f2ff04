/*
 * Checks the patient map. Level icons use an n_ or h_ sprite for easy or hard mode, with a "_u"
 * ending when locked, and their first child is shown on finished levels. It also covers the mode
 * button once all five easy levels are done, the rating prompt and the quit prompt. Each test goes
 * through Map, and FinishEasy fills GameData with finished easy levels.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PatientMapTests
{
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>
    /// A setUp runs after Play.Start has already opened the map. The scene is then loaded again,
    /// and one Host.Frame applies that pending load before the 2 s wait, so the icons are built
    /// from the data setUp wrote.
    /// </summary>
    static System.IO.StringWriter Map(System.Action setUp = null)
    {
        var output = Play.Start(Scenes.PatientMap);
        if (setUp != null)
        {
            setUp();
            SceneManager.LoadScene(Scenes.PatientMap);
            Host.Frame();
        }
        Play.Do("wait 2");
        return output;
    }

    static string Show(string name)
    {
        return Program.Describe(Play.Find(name));
    }

    /// <summary>
    /// Runs levels 1 through levels in order, setting each as CurrentPlayingLevel before the two
    /// GameData calls, so FinishEasy(5) covers every easy level.
    /// </summary>
    static void FinishEasy(int levels)
    {
        for (int level = 1; level <= levels; level++)
        {
            Data.CurrentPlayingLevel = level;
            Data.SetCurrentPatientAvailableLevel();
            Data.SetIsCurrentPatientLevelFinished(level);
        }
    }

    [Fact]
    public void PatientInPainAndIconsShowAvailableLockedAndFinished()
    {
        Map(() => FinishEasy(1));
        Assert.Contains("animation=pain", Show("lady(Clone)"));
        Assert.EndsWith("sprite=n_level1", Show("level1"));
        Assert.EndsWith("sprite=n_level2", Show("level2"));
        Assert.Contains("sprite=n_level3_u", Show("level3"));
        Assert.True(Play.Find("level1").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Play.Find("level2").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void AvailableIconPlaysItsVoiceAndLoadsItsSurgeryOnceLockedIconDoesNothing()
    {
        var output = Map();
        Play.Do("tap level2");
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Play.Do("tap level1", "wait 1");
        Assert.Contains("[sound] PELVITOR1001/Audios/VO/Doctor/5. Cardiac catheterization", output.ToString());
        Assert.DoesNotContain("Heart aorta replacement", output.ToString());
        Assert.Single(Regex.Matches(output.ToString(), @"\[scene\] PELVITOR1001_Surgery\d"));
        Assert.Contains("[scene] PELVITOR1001_Surgery1", output.ToString());
    }

    [Fact]
    public void AllEasyFinishedUnlocksHardModeAndTheButtonFlipsIcons()
    {
        var output = Map(() => FinishEasy(5));
        Assert.Contains("position=(5, 3) sprite=btn_emode", Show("btn_mode"));
        Assert.Contains("[sound] UI/hardmode_out", output.ToString());
        Assert.EndsWith("sprite=h_level1", Show("level1"));
        Assert.Contains("sprite=h_level2_u", Show("level2"));
        Play.Do("tap btn_mode", "wait 0.2", "tap btn_mode", "wait 2");
        Assert.Contains("sprite=btn_hmode", Show("btn_mode"));
        Assert.EndsWith("sprite=n_level5", Show("level5"));
        Assert.True(Play.Find("level5").transform.GetChild(0).gameObject.activeSelf);
        Play.Do("tap btn_mode", "wait 2");
        Assert.Contains("sprite=h_level5_u", Show("level5"));
    }

    [Fact]
    public void EveryThirdOperationStartedAsksForARatingUntilRated()
    {
        var output = Map();
        int asked = 0;
        for (int round = 0; round < 6; round++)
        {
            Play.Do("tap level1");
            SceneManager.LoadScene(Scenes.PatientMap);
            Play.Do("wait 2");
            if (Play.Find("btn_rate") != null)
            {
                asked++;
                Play.Do("tap btn_quit");
                Assert.Null(Play.Find("btn_yes"));
                Play.Do("tap btn_rate", "wait 1", "tap btn_quit");
                Assert.NotNull(Play.Find("btn_yes"));
                Play.Do("tap btn_no");
            }
        }
        Assert.Equal(1, asked);
        Assert.Contains("[url] " + RateUS.Rate_Url, output.ToString());
    }

    [Fact]
    public void QuitAsksAndYesGoesToTheMapPage()
    {
        Map();
        Play.Do("tap btn_quit");
        Assert.Contains("text=\"Are you sure you want to return?\"", Show("Message"));
        // Yes on the quit prompt leads to the room map within 1.5 s.
        Play.Do("tap btn_yes", "wait 1.5");
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
    }
}
