using UnityEngine.SceneManagement;
using UnityToolbag.Singleton;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstRunInitialisesDataAndHomeFollowsTheNetworkCheck()
    {
        var output = Play.Start();
        Assert.False(Singleton<GameData>.Instance.isFirstRun());
        Assert.True(Singleton<GameData>.Instance.FirstRunApp);
        Play.Do("wait 3.9");
        Assert.Equal("BKM1001_LaunchPage", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.3");
        Assert.Equal("BKM1001_HomePage", SceneManager.GetActiveScene().name);
        Assert.Contains("Network is ready", output.ToString());
    }
}
