/*
 * Plays the paid cyst removal between the shared chest opening and closing, and checks sprite
 * names and the sound log after each step. Sprite returns the name of the sprite that a named
 * object's SpriteRenderer shows, and the test uses it to follow the wound's stage from cut to
 * suture.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Surgery3Tests
{
    static string Sprite(string name)
    {
        return Play.Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    [Fact]
    public void PaidCystRemovalPlaysFromItsStartToTheSavedProgress()
    {
        var output = Play.StartPaidLevel(3);
        SurgeryTests.PlayNormalCheck();
        Surgery2Tests.PlayOpenChest();
        Play.Do("drag CystScalpelTool onto Cyst", "wait 1.5");
        Assert.Equal("cut1", Sprite("CystWound"));
        // Counts the log pieces around the tongs sound before the injector, so the next assert can
        // require exactly one more.
        int tongs = output.ToString().Split("[sound] UI/tongs_use").Length;
        Play.Do("wait 1", "drag InjectorTool onto Cyst", "wait 0.6", "tap InjectorSet", "tap InjectorSet", "wait 2");
        Assert.Null(Play.Find("InjectorSet"));
        Assert.Equal(tongs + 1, output.ToString().Split("[sound] UI/tongs_use").Length);
        Assert.Equal("cyst2", Sprite("Cyst"));
        Assert.Equal("cut2", Sprite("CystWound"));
        Play.Do("wait 1");
        // Stitch1 is dragged onto twice. After each drag the wound must show "suture" plus the
        // stitch's digit; for example Substring(6) of "Stitch2" gives "2", so the expected sprite
        // is suture2. Afterwards the needle sound is counted exactly three times over the four
        // drags.
        foreach (string stitch in new[] { "Stitch1", "Stitch1", "Stitch2", "Stitch3" })
        {
            Play.Do("drag SutureTool onto " + stitch, "wait 1");
            Assert.Equal("suture" + stitch.Substring(6), Sprite("CystWound"));
        }
        Assert.Equal(3, output.ToString().Split("[sound] UI/needle").Length - 1);
        Surgery2Tests.PlayCloseChest();
        Assert.Null(Play.Find("ChestPart"));
        Play.Do("wait 5");
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Assert.True(GameData.Instance.GetIsCurrentPatientLevelFinished(3, false));
    }
}
