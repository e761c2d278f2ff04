/*
 * Plays the paid vein blockage level between the shared chest opening and closing. A held cleaner
 * clears the cyst, and then the dropper is applied to the veins in the order 2, 1, 3. Some asserts
 * fall in the middle of a step, so the waits before them decide whether a progress bar or a fading
 * sprite is caught partway.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Surgery4Tests
{
    [Fact]
    public void PaidVeinBlockagePlaysFromItsStartToTheSavedProgress()
    {
        var output = Play.StartPaidLevel(4);
        SurgeryTests.PlayNormalCheck();
        Surgery2Tests.PlayOpenChest();
        // The FingerTips clone sits exactly on the veins door before the door is tapped, and it is
        // gone once the cleaner is held.
        Assert.Equal(Play.Find("VeinsDoor").transform.position, Play.Find("FingerTips(Clone)").transform.position);
        Play.Do("tap VeinsDoor", "wait 1", "drag CleanerTool onto VeinsWindow/Cyst hold 1");
        Assert.Null(Play.Find("FingerTips(Clone)"));
        SpriteRenderer cyst = Play.Find("VeinsWindow/Cyst").GetComponent<SpriteRenderer>();
        // One second into the hold, the fill is only required to lie between 0.3 and 0.9, and the
        // cyst must be partly transparent and shrunk.
        Assert.InRange(Play.Find("Fill").GetComponent<Image>().fillAmount, 0.3f, 0.9f);
        Assert.True(cyst.color.a < 1 && cyst.transform.localScale.x < 1);
        Play.Do("wait 2");
        Assert.Null(Play.Find("VeinsWindow/Cyst"));
        Assert.Null(Play.Find("ProgressBar"));

        // The second drag onto Vein2, after its drop was applied, leaves VeinDrop2 in place, Vein2
        // at zero scale and the Dropper object gone.
        Play.Do("drag DropperTool onto VeinsWindow/Vein2", "wait 0.6", "tap Dropper", "wait 2", "drag DropperTool onto VeinsWindow/Vein2");
        Assert.NotNull(Play.Find("VeinDrop2"));
        Assert.Equal(Vector3.zero, Play.Find("VeinsWindow/Vein2").transform.localScale);
        Assert.Null(Play.Find("Dropper"));
        Play.Do("wait 1", "drag DropperTool onto VeinsWindow/Vein1", "wait 0.6", "tap Dropper", "wait 2",
            "drag DropperTool onto VeinsWindow/Vein3", "wait 0.6", "tap Dropper", "wait 3");
        // After all three veins, the door sprite's alpha is 0 and the veins window is removed.
        Assert.Equal(0, Play.Find("VeinsDoor").GetComponent<SpriteRenderer>().color.a);
        Assert.Null(Play.Find("VeinsWindow"));
        Surgery2Tests.PlayCloseChest();
        Assert.Null(Play.Find("ChestPart"));
        Play.Do("wait 5");
        Assert.Contains("[sound] UI/scrubcream_pick", output.ToString());
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Assert.True(GameData.Instance.GetIsCurrentPatientLevelFinished(4, false));
    }
}
