using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Surgery3Tests
{
    [Fact]
    public void Explore3()
    {
        var output = Play.Start();
        GameData.Instance.CurrentPlayingLevel = 3;
        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
        SceneManager.LoadScene(GameData.SurgeryScenes[2]);
        Host.Frame();
        try
        {
            foreach (string cmd in new[] { "wait 2.5",
            "drag RespiratorTool onto RespiratorCollider2D hold 2", "wait 1.5",
            "drag EchometerTool onto EchometerCollider2D hold 2", "wait 1.5", "drag ThermometerTool onto ThermometerCollider2D hold 2", "wait 3",
            "drag BloodPressureTool onto BloodPressureCollider2D", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 3",
            "drag BloodAnalyzerTool onto BloodAnalyzerCollider2D", "wait 6.2", "wait 2", "show AnestheticTool",
            "wait 1", "drag AnestheticTool onto ChestZone", "tap AnestheticSyringe", "wait 3",
            "drag MarkPen onto MarkPenPaint", "wait 1", "drag ScalpelTool onto MarkLine", "drag Scalpel onto ScalpelPaint",
            "wait 1", "drag RipSpreaderTool onto ChestZone", "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 3",
            "drag CutterTool onto BreakGap", "wait 1", "drag TweezerTool1 onto ChestBone", "wait 1", "show Cyst", "show CystScalpelTool",
            "drag CystScalpelTool onto Cyst", "wait 1.5", "show CystWound", "show InjectorTool", "drag InjectorTool onto Cyst", "show InjectorSet", "wait 0.6", "tap InjectorSet", "wait 2", "show Cyst", "show CystWound", "show SutureTool",
            "drag SutureTool onto Stitch1", "show CystWound", "wait 1", "drag SutureTool onto Stitch1", "show CystWound", "wait 1", "drag SutureTool onto Stitch2", "show CystWound", "wait 1", "drag SutureTool onto Stitch3", "show CystWound", "wait 1", "show TweezerTool2",
            "drag TweezerTool2 onto ChestGap", "wait 1", "drag FixatorTool onto ChestGap", "wait 2",
            "tap RipSpreader", "wait 1.5", "tap RipSpreader", "wait 2", "drag StitcheTool onto Wound hold 1.5", "wait 1",
            "drag AntiphlogistineTool onto Wound hold 1.5", "wait 1", "drag BandageTool onto Wound", "drag BandageRoll onto Wound", "wait 5" })
            {
                output.WriteLine("> " + cmd);
                Play.Do(cmd);
            }
            output.WriteLine("finished " + GameData.Instance.GetIsCurrentPatientCurrentHardModeLevelFinished(3));
        }
        finally { System.IO.File.WriteAllText("/tmp/s3.txt", output.ToString()); }
    }
}
