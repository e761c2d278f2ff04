/*
 * Plays the first surgery scene from start to finish: the shared normal check, then antiseptic and
 * catheter, then the saved progress and the patient map it lands on. Play.Start returns a log of
 * sound, scene and tool events that the asserts search. Every step moves time forward through
 * Play.Do waits, so the wait lengths decide which state each assert sees.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Surgery1Tests
{
    [Fact]
    public void CatheterisationFromTheStartToTheSavedProgressAndThePatientMap()
    {
        var output = Play.Start("PELVITOR1001_Surgery1");
        SurgeryTests.PlayNormalCheck();
        Play.Do("wait 1", "drag AntisepticTool onto AntisepticCollider2D", "wait 1");
        Assert.NotNull(Play.Find("Smoke1"));
        Play.Do("wait 2.5");
        // Splitting on the sound name gives one more piece than there are matches, so Length - 1
        // equal to 3 means the spray sound played three times.
        Assert.Equal(3, output.ToString().Split("[sound] UI/medical_spray_use").Length - 1);
        Assert.Contains("toolDone-------------------->AntisepticTool", output.ToString());

        Play.Do("wait 1", "drag CatheterTool onto CatheterCollider2D");
        // The heart rate text is read before the pumps so the later assert can show that it stays
        // the same while the catheter works.
        string bpm = Play.Find("BpmText").GetComponent<Text>().text;
        Play.Do("wait 3", "tap CatheterPump", "wait 1.5", "tap CatheterPump", "wait 1.5", "tap CatheterPump", "wait 1.5");
        // After three pumps 1.5 seconds apart, both cysts have a y scale of zero.
        Assert.Equal(0f, Play.Find("Cyst0").transform.localScale.y);
        Assert.Equal(0f, Play.Find("Cyst1").transform.localScale.y);
        Assert.Equal(bpm, Play.Find("BpmText").GetComponent<Text>().text);
        Play.Do("tap CatheterSet", "wait 1.6");
        Assert.Null(Play.Find("CatheterWindow"));
        Assert.Contains("[sound] PELVITOR1001/Audios/VO/Doctor/Congratulations! The operation was successful", output.ToString());

        Play.Do("wait 3.6");
        GameData data = GameData.Instance;
        Assert.True(data.GetIsCurrentPatientLevelFinished(1, false));
        // With level 1 finished, GetLevelAvailable called with 0 and false returns 2.
        Assert.Equal(2, data.GetLevelAvailable(0, false));
        Assert.NotNull(Play.Find("TopCanvas/2levefinish(Clone)"));
        Play.Do("wait 2");
        Assert.Equal("BKM1001_PatientMapPage", SceneManager.GetActiveScene().name);
        Assert.Equal("n_level2", Play.Find("level2").GetComponent<Image>().sprite.name);
    }
}
