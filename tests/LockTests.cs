/*
 * Checks a locked level of the lady's patient map. Her surgery scene opens under a lock page
 * unless a saved key or a paid pack opens the level, and a pack bought from the lock page or the
 * shop opens levels on the maps. Every case starts from AfterLevel1, treats an empty BpmText as
 * the surgery not running, and fails on any "error:" line in the output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LockTests
{
    static GameData Data { get { return GameData.Instance; } }

    static string Show(string name)
    {
        return Program.Describe(Play.Find(name));
    }

    static string Bpm()
    {
        return Play.Find("BpmText").GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>
    /// A fresh app with level 1 of the lady finished, at her patient map.
    /// </summary>
    static System.IO.StringWriter AfterLevel1()
    {
        var output = Play.Start();
        Data.SetCurrentPatientAvailableLevel();
        Data.SetIsCurrentPatientLevelFinished(1);
        SceneManager.LoadScene(Scenes.PatientMap);
        Play.Do("wait 2");
        return output;
    }

    [Fact]
    public void LockedLevelShowsLockPageWithoutVideoAndQuitGoesBackToPatientMap()
    {
        var output = AfterLevel1();
        Play.Do("tap level2", "wait 3");
        // Level 2 opens GameData.SurgeryScenes[1], so that list holds level 1 at index 0.
        Assert.Equal(GameData.SurgeryScenes[1], SceneManager.GetActiveScene().name);
        Assert.True(Play.Find("SceneLocked(Clone)").activeInHierarchy);
        Play.Do("tap btn_video");
        Assert.Contains("No video is available now", Show("Message"));
        Assert.Equal("", Bpm());
        Play.Do("tap btn_quit");
        Assert.Contains("return to the map page", Show("Message"));
        Play.Do("tap btn_yes", "wait 2");
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("error:", output.ToString());
    }

    [Fact]
    public void LevelWithSavedKeyOrPaidPackStartsAsUsual()
    {
        // Each pass restarts through AfterLevel1's Play.Start. The first pass opens level 2 with a
        // forever key saved under its lock key, the second with the levels pack.
        foreach (bool paid in new[] { false, true })
        {
            var output = AfterLevel1();
            if (paid)
            {
                PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
            }
            else
            {
                UnlockManager.Instance.SaveUnlock(UnlockManager.UnLockTime.UnLockForever, Data.GetLevelLockStateKey(2));
            }
            Play.Do("tap level2", "wait 3");
            Assert.Null(Play.Find("SceneLocked(Clone)"));
            Assert.NotEqual("", Bpm());
            Assert.DoesNotContain("error:", output.ToString());
        }
    }

    [Fact]
    public void PackBoughtInShopOpensLockedLevelAndAllLevelsOnMaps()
    {
        var output = AfterLevel1();
        Play.Do("tap level2", "wait 3");
        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
        Play.Do("tap btn_buy", "wait 3");
        Assert.Null(Play.Find("SceneLocked(Clone)"));
        Assert.NotEqual("", Bpm());
        Play.Do("tap btn_quit", "tap btn_yes", "wait 2");
        // Back on the map, GetLevelAvailable(0, false) is 2, so the levels pack opened level 2
        // without finishing level 2. The full pack bought next from the shop makes all five levels
        // available for each of the four patients.
        Assert.Equal(2, Data.GetLevelAvailable(0, false));
        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Full);
        ShopController.ShowShop(Play.Find("TopCanvas").transform);
        Play.Do("tap btn_buy_0", "wait 2");
        for (int patient = 0; patient < 4; patient++)
        {
            Assert.Equal(5, Data.GetLevelAvailable(patient, false));
        }
        Assert.EndsWith("sprite=n_level5", Show("level5"));
        Assert.DoesNotContain("error:", output.ToString());
    }
}
