using UnityEngine;
using Xunit;

public class Surgery2Tests
{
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
