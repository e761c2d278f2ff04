/*
 * Plays the paid heart transplant twice. The first run uses the save as the start call leaves it,
 * and the patient wakes and speaks. The second run sets the save up so this is the last hard
 * level, and the finish leads to the map. OpenChest runs setUp through Play.StartPaidLevel, then
 * the normal check, one epinephrine shot and the chest opening. The shared ClampAndCut and
 * HeartOutTubesIn arrays then play in that order, followed by the new heart and the chest closing.
 * Show and Dialog read an object's description and the dialog text for the asserts.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Surgery5Tests
{
    /// <summary>
    /// Clamps go on vessels 4 down to 1, then the scissors cut them in the same order, with
    /// 2-second waits between cuts.
    /// </summary>
    static readonly string[] ClampAndCut =
    {
        "drag ClampTool onto Vessel4", "wait 0.5", "drag ClampTool onto Vessel3", "wait 0.5", "drag ClampTool onto Vessel2", "wait 0.5",
        "drag ClampTool onto Vessel1", "wait 1.5", "drag ScissorTool onto Vessel4", "wait 2", "drag ScissorTool onto Vessel3", "wait 2",
        "drag ScissorTool onto Vessel2", "wait 2", "drag ScissorTool onto Vessel1", "wait 2.5"
    };

    /// <summary>
    /// Lifts the bad heart onto its tray with a 0.5-second hold, then places the green, yellow, red
    /// and blue tubes on vessels 1 to 4 in that order.
    /// </summary>
    static readonly string[] HeartOutTubesIn =
    {
        "drag HeartTweezerTool onto BadHeartTray hold 0.5", "wait 2", "drag TubeGreenTool onto Vessel1", "wait 1",
        "drag TubeYellowTool onto Vessel2", "wait 1", "drag TubeRedTool onto Vessel3", "wait 1", "drag TubeBlueTool onto Vessel4", "wait 1.5"
    };

    /// <summary>
    /// Surgery 5 with the levels pack paid, after setUp's state: the normal check (with one epinephrine shot) and the
    /// chest opened.
    /// </summary>
    static System.IO.StringWriter OpenChest(System.Action setUp)
    {
        // setUp is passed to the start call so a test can change the saved state; the empty action
        // in the first test leaves it as it is.
        var output = Play.StartPaidLevel(5, setUp);
        SurgeryTests.PlayNormalCheck();
        Play.Do("wait 1", "drag EpinephrineTool onto EpinephrineCollider2D", "tap EpinephrineToolSet");
        Surgery2Tests.PlayOpenChest();
        return output;
    }

    static string Show(string name)
    {
        return Program.Describe(Play.Find(name));
    }

    static string Dialog()
    {
        return Play.Find("DialogText").GetComponent<Text>().text;
    }

    [Fact]
    public void PaidHeartTransplantPlaysToTheClosedChestThenTheLadyWakesAndSpeaksThreeLines()
    {
        var output = OpenChest(() => { });
        Surgery5Controller c = Play.Find("SurgeryController").GetComponent<Surgery5Controller>();
        Play.Do(ClampAndCut);
        // All clamps are still enabled after the four cuts, and each vessel produced one clamp
        // sound and one scissor sound, four of each.
        Assert.All(c.Clamps, clamp => Assert.True(clamp.enabled));
        Assert.Equal(4, Regex.Matches(output.ToString(), @"\[sound\] UI/acneneedle_pick").Count);
        Assert.Equal(4, Regex.Matches(output.ToString(), @"\[sound\] UI/scissor").Count);
        Play.Do(HeartOutTubesIn);
        Assert.Equal(Play.Find("BadHeartBox").transform, Play.Find("HeartBad").transform.parent);
        Assert.EndsWith("sprite=monitor_4", Show("DeviceScreen"));
        Assert.True(Play.Find("TubeBlue").activeSelf);
        // Once the tubes are in, every clamp sits at local x 10.
        Assert.All(c.Clamps, clamp => Assert.Equal(10, clamp.transform.localPosition.x));
        Play.Do("drag NewHeartTool onto NewHeart", "wait 2.5");
        Assert.True(Play.Find("NewHeart").GetComponent<SpriteRenderer>().enabled);
        Surgery2Tests.PlayCloseChest();
        Assert.Null(Play.Find("ChestPart"));
        Assert.Contains("Congratulations! The operation was successful", output.ToString());
        Play.Do("wait 3");
        Assert.Contains("animation=wake", Show("lady(Clone)"));
        Play.Do("wait 5.5");
        for (int line = 7; line < 10; line++)
        {
            Assert.Equal(SoundConfig.ladySoundTexts[line], Dialog());
            Assert.Contains("[sound] BKM1001/Audios/VO/lady/" + SoundConfig.ladySounds[line], output.ToString());
            Play.Do("tap DialogText", "wait 3");
        }
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Assert.True(GameData.Instance.GetIsCurrentPatientLevelFinished(5, false));
        // No log entry containing "error:" may appear anywhere in the run.
        Assert.DoesNotContain("error:", output.ToString());
    }

    [Fact]
    public void LastOperationThatCompletesTheHardLevelsWakesHimAndGuidesToTheNextRoom()
    {
        var output = OpenChest(() =>
        {
            // Patient index 1 in hard mode with levels 1 to 4 already finished, so finishing level
            // 5 completes every hard level.
            GameData.Instance.CurrentPatientIndex = 1;
            GameData.Instance.IsHardModeUnlocked = true;
            GameData.Instance.IsInHardMode = true;
            for (int level = 1; level < 5; level++)
            {
                GameData.Instance.SetIsCurrentPatientLevelFinished(level);
            }
        });
        Play.Do(ClampAndCut);
        Play.Do(HeartOutTubesIn);
        Play.Do("drag NewHeartTool onto NewHeart", "wait 2.5");
        Surgery2Tests.PlayCloseChest();
        Play.Do("wait 3");
        Assert.Contains("animation=wake", Show("uncle(Clone)"));
        Play.Do("wait 4", "tap DialogText", "wait 7");
        Assert.Equal(SoundConfig.uncleSoundTexts[5], Dialog());
        Assert.Equal(GameData.SurgeryScenes[4], SceneManager.GetActiveScene().name);
        Assert.True(GameData.Instance.IsAllHardLevelFinished);
        Play.Do("tap DialogText", "wait 1");
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
        // The map camera is at x 7.48 one second after the tap and at 15.24 two seconds later,
        // checked to two decimal places.
        Assert.Equal(7.48f, Camera.main.transform.position.x, 2);
        Play.Do("wait 2");
        Assert.Equal(15.24f, Camera.main.transform.position.x, 2);
        Assert.DoesNotContain("error:", output.ToString());
    }
}
