/*
 * Tests the normal check every surgery starts with, on the first surgery scene: the hint panel,
 * heart rate and timer, the held tools, the blood pressure and analyzer readings, epinephrine and
 * the failure prompt. PlayNormalCheck, built from Holds and PlayPressure, is the shared opening
 * that other surgery tests call right after starting a level. Reload loads the scene again without
 * a new Play.Start, so state set before it, such as hard mode or a dismissed hint, is what the
 * next load sees.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SurgeryTests
{
    const string Surgery1 = "PELVITOR1001_Surgery1";

    /// <summary>
    /// Each of the three held tools is held on its spot for 2 seconds, with waits in between so
    /// each one finishes before the next. The list ends by dropping the blood pressure cuff.
    /// </summary>
    static readonly string[] Holds =
    {
        "wait 2.5", "drag RespiratorTool onto RespiratorCollider2D hold 2", "wait 1.5",
        "drag EchometerTool onto EchometerCollider2D hold 2", "wait 1.5", "drag ThermometerTool onto ThermometerCollider2D hold 2", "wait 3",
        "drag BloodPressureTool onto BloodPressureCollider2D"
    };


    /// <summary>
    /// The normal check from the scene's start: the three holds, the blood pressure and the blood analyzer; it ends as
    /// the level's first own tool starts sliding in.
    /// </summary>
    public static void PlayNormalCheck()
    {
        PlayPressure();
        Play.Do("wait 3.4", "drag BloodAnalyzerTool onto BloodAnalyzerCollider2D", "wait 7.5");
    }

    static void PlayPressure()
    {
        Play.Do(Holds);
        // Five pump taps 1.1 seconds apart; the reading test expects 112 over 80 after exactly
        // these five.
        for (int i = 0; i < 5; i++)
        {
            Play.Do("tap BloodPressureClickTool", "wait 1.1");
        }
    }

    static string Text(string name)
    {
        return Play.Find(name).GetComponent<Text>().text;
    }

    static int Bpm()
    {
        return int.Parse(Text("BpmText"));
    }

    static float Fill(string name)
    {
        return Play.Find(name).GetComponent<Image>().fillAmount;
    }

    /// <summary>
    /// Steps one frame after LoadScene so the load takes effect before the given wait runs.
    /// </summary>
    static void Reload(string wait)
    {
        SceneManager.LoadScene(Surgery1);
        Host.Frame();
        Play.Do(wait);
    }

    [Fact]
    public void HintClosesByItselfOnATapOrForTheSession()
    {
        Play.Start(Surgery1);
        Play.Do("wait 1.6");
        // At 1.6 seconds the hint is at scale 1.5. It has closed on its own by 4.6 seconds, and
        // the epinephrine icon is then at scale 1.
        Assert.Equal(1.5f, Play.Find("HintPanel").transform.localScale.x, 2);
        Play.Do("wait 3");
        Assert.Null(Play.Find("HintPanel"));
        Assert.Equal(1f, Play.Find("EpinephrineIcon").transform.localScale.x, 2);
        // Three reloads check how the hint is dismissed. Tapping the panel closes it only for that
        // load, because it shows again on the next one. Tapping HintClickBtn keeps it closed on
        // the following load.
        Reload("wait 1");
        Play.Do("tap HintPanel", "wait 0.6");
        Assert.Null(Play.Find("HintPanel"));
        Reload("wait 1");
        Assert.NotNull(Play.Find("HintPanel"));
        Play.Do("tap HintClickBtn", "wait 1.1");
        Reload("wait 0.6");
        Assert.Null(Play.Find("HintPanel"));
        Assert.Equal(1f, Play.Find("EpinephrineIcon").transform.localScale.x, 2);
    }

    [Fact]
    public void HeartRateDropsAndTimerCountsDownFasterInHardMode()
    {
        Play.Start(Surgery1);
        Play.Do("wait 0.2");
        Assert.Equal("03:00", Text("TimeText"));
        // The rate starts at 88 or 89 and has fallen to between 68 and 79 ten seconds later, while
        // the timer goes from 03:00 to 02:50.
        Assert.InRange(Bpm(), 88, 89);
        Play.Do("wait 10");
        Assert.Equal("02:50", Text("TimeText"));
        Assert.InRange(Bpm(), 68, 79);
        GameData.Instance.IsHardModeUnlocked = true;
        GameData.Instance.IsInHardMode = true;
        Reload("wait 0.2");
        // In hard mode the timer starts at 02:00, and ten seconds later the rate is lower, between
        // 57 and 68.
        Assert.Equal("02:00", Text("TimeText"));
        Play.Do("wait 10");
        Assert.Equal("01:50", Text("TimeText"));
        Assert.InRange(Bpm(), 57, 68);
    }

    [Fact]
    public void StayToolsHeldOnTheirSpotsFinishInTurn()
    {
        var output = Play.Start(Surgery1);
        Play.Do("wait 2.5", "drag RespiratorTool onto RespiratorCollider2D hold 1");
        // One second into a 2-second hold, the fill lies between 0.45 and 0.75.
        Assert.InRange(Fill("ProgressBar/Fill"), 0.45f, 0.75f);
        Play.Do("wait 2.6");
        Assert.Null(Play.Find("ProgressBar"));
        Assert.Null(Play.Find("RespiratorTool"));
        // Once the respirator is done it is removed, and the echometer sits at x 5.6.
        Assert.Equal(5.6f, Play.Find("EchometerTool").transform.position.x, 2);
        Play.Do("drag EchometerTool onto EchometerCollider2D hold 2", "wait 1.5", "drag ThermometerTool onto ThermometerCollider2D hold 2");
        // During the thermometer hold the text reads 100 to 109 followed by " F".
        Assert.Matches("^10[0-9] F$", Text("ThermometerText"));
        Play.Do("wait 3");
        Assert.Contains("toolDone-------------------->ThermometerTool", output.ToString());
        Assert.Equal(5.6f, Play.Find("BloodPressureTool").transform.position.x, 2);
    }

    [Fact]
    public void BloodPressurePumpedFiveTimesReads112Over80()
    {
        Play.Start(Surgery1);
        PlayPressure();
        Play.Do("wait 2");
        // Sprites S1 to S5 show the digits 1, 1, 2, 8 and 0, which is 112 over 80.
        string[] digits = { "1", "1", "2", "8", "0" };
        for (int i = 0; i < digits.Length; i++)
        {
            Assert.Equal("hemanalysis" + digits[i], Play.Find("S" + (i + 1)).GetComponent<SpriteRenderer>().sprite.name);
        }
        Play.Do("wait 1.5");
        Assert.NotNull(Play.Find("BloodAnalyzerTool"));
    }

    [Fact]
    public void BloodAnalyzerCountsTo180WithTheHeartRatePaused()
    {
        var output = Play.Start(Surgery1);
        PlayPressure();
        Play.Do("wait 3.4", "drag BloodAnalyzerTool onto BloodAnalyzerCollider2D");
        int bpm = Bpm();
        Play.Do("wait 6.2");
        // Each entry is an object name followed by the digit it must show; for example "H1"
        // requires object H to show hemanalysis1. H, T and S together read 180.
        foreach (string digit in new[] { "H1", "T8", "S0" })
        {
            Assert.Equal("hemanalysis" + digit[1], Play.Find(digit.Substring(0, 1)).GetComponent<SpriteRenderer>().sprite.name);
        }
        // The rate is unchanged while the analyzer counts, and it drops once the analyzer is done.
        Assert.Equal(bpm, Bpm());
        Play.Do("wait 2");
        Assert.Contains("toolDone-------------------->BloodAnalyzerTool", output.ToString());
        Assert.True(Bpm() < bpm);
    }

    [Fact]
    public void EpinephrineWarnsAddsFortyAndCoolsDown()
    {
        var output = Play.Start(Surgery1);
        // Waits in whole seconds until the rate is 20 or below; half a second later the warning
        // icon is fully opaque and the danger voice has played.
        while (Bpm() > 20)
        {
            Play.Do("wait 1");
        }
        Play.Do("wait 0.5");
        Assert.Equal(1f, Play.Find("WarnIcon").GetComponent<Image>().color.a);
        Assert.Contains("[sound] PELVITOR1001/Audios/VO/Doctor/Hurry up! She's in danger!", output.ToString());
        for (int use = 0; use < 2; use++)
        {
            int bpm = Bpm();
            Play.Do("drag EpinephrineTool onto EpinephrineCollider2D", "wait 1", "tap EpinephrineToolSet", "wait 1.5");
            // Each shot raises the rate by 34 to 40 and clears the warning. It also starts a
            // cooldown cover that is above zero after 1.5 seconds and empty after 3.
            Assert.InRange(Bpm(), bpm + 34, bpm + 40);
            Assert.Equal(0f, Play.Find("WarnIcon").GetComponent<Image>().color.a);
            Play.Do("wait 1.5");
            Assert.True(Fill("IconCover") > 0);
            Play.Do("wait 1.5");
            Assert.Equal(0f, Fill("IconCover"));
        }
    }

    [Fact]
    public void EpinephrineWarningCalledAgainDuringItsFadeWarnsOnce()
    {
        var output = Play.Start(Surgery1);
        EpinephrineTool tool = Play.Find("Epinephrine").GetComponent<EpinephrineTool>();
        // Calling StartWarning again 0.1 seconds into the first warning must not play the warning
        // voice a second time.
        tool.StartWarning();
        Play.Do("wait 0.1");
        tool.StartWarning();
        Play.Do("wait 1");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "Hurry up! She's in danger!"));
    }

    [Fact]
    public void FailureAtZeroBpmOrTimeYesReloadsNoGoesToPatientMap()
    {
        var output = Play.Start(Surgery1);
        // Sixty seconds without treatment bring the rate to 0 and show the retry prompt. Tapping
        // yes loads the scene a second time, as the count of scene entries in the log shows.
        Play.Do("wait 60");
        Assert.Equal("0", Text("BpmText"));
        Assert.Equal("You couldn't save your patient. Try again?", Text("Message"));
        Play.Do("tap btn_yes", "wait 0.1");
        Assert.Equal(2, output.ToString().Split("[scene] " + Surgery1).Length - 1);
        // Nine shots 20 seconds apart keep the rate above zero until the timer reaches 00:00. The
        // prompt then offers no, which leads to the patient map.
        for (int i = 0; i < 9; i++)
        {
            Play.Do("wait 20", "drag EpinephrineTool onto EpinephrineCollider2D", "tap EpinephrineToolSet");
        }
        Play.Do("wait 1");
        Assert.Equal("00:00", Text("TimeText"));
        Assert.True(Bpm() > 0);
        Play.Do("tap btn_no", "wait 1.5");
        Assert.Equal("BKM1001_PatientMapPage", SceneManager.GetActiveScene().name);
    }
}
