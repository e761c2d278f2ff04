/*
 * Holds the chest opening and closing step sequences that later surgery tests reuse, and plays the
 * paid aorta replacement between them. PlayOpenChest is called right after
 * SurgeryTests.PlayNormalCheck, and PlayCloseChest after the level's own steps. Each drag names an
 * object that the test expects at that point, and the waits cover the steps in between.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Surgery2Tests
{
    /// <summary>
    /// From the anesthetic sliding in (after the normal check) to tweezer 1 lifting the cut bone out.
    /// </summary>
    public static void PlayOpenChest()
    {
        // The anesthetic syringe is tapped once and the rip spreader twice, with waits between
        // them. The order goes from mark pen to scalpel, spreader, cutter and tweezer, so the
        // chest is left open with the bone lifted for the level's own tools.
        Play.Do("wait 1", "drag AnestheticTool onto ChestZone", "tap AnestheticSyringe", "wait 3",
            "drag MarkPen onto MarkPenPaint", "wait 1", "drag ScalpelTool onto MarkLine", "drag Scalpel onto ScalpelPaint",
            "wait 1", "drag RipSpreaderTool onto ChestZone", "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 4",
            "drag CutterTool onto BreakGap", "wait 1", "drag TweezerTool1 onto ChestBone", "wait 1");
    }

    /// <summary>
    /// From tweezer 2 sliding in (after the level's own steps) to the bandage rolled over the wound.
    /// </summary>
    public static void PlayCloseChest()
    {
        // The rip spreader is tapped twice again. The stitch and antiphlogistine drags hold on the
        // wound for 1.5 seconds instead of dropping at once, and the bandage roll is dragged last.
        Play.Do("drag TweezerTool2 onto ChestGap", "wait 1", "drag FixatorTool onto ChestGap", "wait 2",
            "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 2", "drag StitcheTool onto Wound hold 1.5", "wait 1",
            "drag AntiphlogistineTool onto Wound hold 1.5", "wait 1", "drag BandageTool onto Wound", "drag BandageRoll onto Wound");
    }

    [Fact]
    public void PaidAortaReplacementPlaysFromItsStartToTheSavedProgress()
    {
        // Starts level 2 with the levels pack counted as paid and returns the event log.
        var output = Play.StartPaidLevel(2);
        SurgeryTests.PlayNormalCheck();
        PlayOpenChest();
        Assert.NotNull(Play.Find("ChestPart"));
        Text bpm = Play.Find("BpmText").GetComponent<Text>();
        // The heart rate text is saved so the aorta steps can be checked to leave it unchanged.
        string paused = bpm.text;
        Play.Do("drag ClampTool1 onto Clamp1Zone", "wait 1", "drag ClampTool2 onto Clamp2Zone", "wait 1", "drag ScissorTool onto Aorta",
            "wait 5", "drag TweezerTool onto Aorta", "wait 2", "drag TweezerWithAortaTool onto Aorta", "wait 2");
        Assert.Equal(paused, bpm.text);
        Assert.NotNull(Play.Find("NewAorta"));
        Assert.Contains("[sound] UI/scissor", output.ToString());
        PlayCloseChest();
        Assert.Null(Play.Find("ChestPart"));
        Assert.NotNull(Play.Find("ClothOpen"));
        // After the chest is closed the heart rate text changes again, so the pause ends with the
        // operation.
        Assert.NotEqual(paused, bpm.text);
        Play.Do("wait 5");
        Assert.Contains("Congratulations! The operation was successful", output.ToString());
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Assert.True(GameData.Instance.GetIsCurrentPatientLevelFinished(2, false));
        // Finishing level 2 makes 3 the current patient's available level.
        Assert.Equal(3, GameData.Instance.GetCurrentPatientAvailableLevel());
    }
}
