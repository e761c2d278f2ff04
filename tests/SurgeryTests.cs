using System;
using UnityEngine;
using Xunit;

public class SurgeryTests
{
    [Fact]
    public void Explore()
    {
        var output = Play.Start("PELVITOR1001_Surgery1");
        foreach (string cmd in new[] { "wait 2.5", "show RespiratorTool", "show HintPanel", "show BpmText", "show TimeText", "drag RespiratorTool onto RespiratorCollider2D hold 2", "show ProgressBar", "wait 1.5", "show EchometerTool",
            "drag EchometerTool onto EchometerCollider2D hold 2", "wait 1.5", "drag ThermometerTool onto ThermometerCollider2D hold 1", "show ThermometerText", "wait 1", "show ThermometerText", "wait 3",
            "drag BloodPressureTool onto BloodPressureCollider2D", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 1.1", "tap BloodPressureClickTool", "wait 3",
            "show S1", "show S2", "show S3", "show S4", "show S5", "wait 2.5", "show BpmText", "drag BloodAnalyzerTool onto BloodAnalyzerCollider2D", "wait 6.2", "show H", "show T", "show S", "show BpmText", "wait 2", "show BpmText",
            "show AntisepticTool", "drag AntisepticTool onto AntisepticCollider2D", "wait 1", "show Smoke1", "wait 3", "show CatheterTool", "drag CatheterTool onto CatheterCollider2D", "wait 3.5", "tap CatheterPump", "wait 1.5", "tap CatheterPump", "wait 1.5", "tap CatheterPump", "wait 1.5", "show Cyst0", "tap CatheterSet", "wait 2", "show BpmText", "wait 6" })
        {
            output.WriteLine("> " + cmd);
            Play.Do(cmd);
        }
        System.IO.File.WriteAllText("/tmp/s1.txt", output.ToString());
    }
}
