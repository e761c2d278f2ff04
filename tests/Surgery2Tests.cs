using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Surgery2Tests
{
    [Fact]
    public void Explore2()
    {
        var output = Play.Start();
        GameData.Instance.CurrentPlayingLevel = 2;
        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
        SceneManager.LoadScene(GameData.SurgeryScenes[1]);
        Host.Frame();
        try
        {
        foreach (string cmd in new[] { "wait 2.5",
            "drag RespiratorTool onto RespiratorCollider2D hold 2", "wait 1.5", 
            "drag EchometerTool onto EchometerCollider2D hold 2", "wait 1.5", "drag ThermometerTool onto ThermometerCollider2D hold 2", "wait 3",
            "drag BloodPressureTool onto BloodPressureCollider2D", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 6.5",
            "drag BloodAnalyzerTool onto BloodAnalyzerCollider2D", "wait 6.2", "wait 2", "show AnestheticTool",
            "wait 1", "drag AnestheticTool onto ChestZone", "show AnestheticSyringe", "tap AnestheticSyringe", "wait 3", "show MarkPen",
            "drag MarkPen onto MarkPenPaint", "show MarkLine", "wait 1", "show ScalpelTool", "drag ScalpelTool onto MarkLine", "show Scalpel", "drag Scalpel onto ScalpelPaint", "show Wound",
            "wait 1", "show RipSpreaderTool", "drag RipSpreaderTool onto ChestZone", "show RipSpreader", "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 3", "show BreakGap", "show CutterTool",
            "drag CutterTool onto BreakGap", "show ChestBone", "wait 1", "drag TweezerTool1 onto ChestBone", "wait 1", "show Aorta",
            "drag ClampTool1 onto Clamp1Zone", "show Clamp1", "wait 1", "drag ClampTool2 onto Clamp2Zone", "wait 1", "drag ScissorTool onto Aorta", "show ScissorCut", "wait 4", "show ScissorTool", "show TweezerTool",
            "drag TweezerTool onto Aorta", "wait 1.5", "show TweezerWithAortaTool", "drag TweezerWithAortaTool onto Aorta", "wait 1.5", "show NewAorta", "show TweezerTool2",
            "drag TweezerTool2 onto ChestGap", "show ChestBone", "wait 1", "drag FixatorTool onto ChestGap", "show BreakGap", "wait 2", "show RipSpreader",
            "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 2", "show Wound", "show StitcheTool", "drag StitcheTool onto Wound hold 1.5", "wait 1",
            "drag AntiphlogistineTool onto Wound hold 1.5", "wait 1", "drag BandageTool onto Wound", "show BandageRoll", "drag BandageRoll onto Wound", "wait 5" })
        {
            output.WriteLine("> " + cmd);
            Play.Do(cmd);
        }
        }
        finally { System.IO.File.WriteAllText("/tmp/s2.txt", output.ToString()); }
    }

    /// <summary>
    /// From the anesthetic sliding in (after the normal check) to tweezer 1 lifting the cut bone out.
    /// </summary>
    public static void PlayOpenChest()
    {
        Play.Do("wait 1", "drag AnestheticTool onto ChestZone", "tap AnestheticSyringe", "wait 3",
            "drag MarkPen onto MarkPenPaint", "wait 1", "drag ScalpelTool onto MarkLine", "drag Scalpel onto ScalpelPaint",
            "wait 1", "drag RipSpreaderTool onto ChestZone", "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 3",
            "drag CutterTool onto BreakGap", "wait 1", "drag TweezerTool1 onto ChestBone", "wait 1");
    }

    /// <summary>
    /// From tweezer 2 sliding in (after the level's own steps) to the bandage rolled over the wound.
    /// </summary>
    public static void PlayCloseChest()
    {
        Play.Do("drag TweezerTool2 onto ChestGap", "wait 1", "drag FixatorTool onto ChestGap", "wait 2",
            "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 2", "drag StitcheTool onto Wound hold 1.5", "wait 1",
            "drag AntiphlogistineTool onto Wound hold 1.5", "wait 1", "drag BandageTool onto Wound", "drag BandageRoll onto Wound");
    }
}
