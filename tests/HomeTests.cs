/*
 * Drives the home scene through Play.Do steps such as "wait 1.5" and "tap btn_play". Each test
 * checks the lines the run printed ("[sound]", "[url]", "[scene]") and the state of objects,
 * player prefs and the audio and lock managers. Every test starts its own run with Play.Start and
 * reads the printed lines back from the returned writer through ToString.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    [Fact]
    public void MusicThenShadeLogoAndPlayButtonAppear()
    {
        var output = Play.Start(Scenes.Home);
        Assert.Contains("[sound] BKM1001/Audios/BGM/1. Home/spying music 08a-old1", output.ToString());
        Assert.Null(Play.Find("btn_play"));
        GameObject shade = Play.Find("Shade");
        Play.Do("wait 1.5");
        Assert.False(shade.activeSelf);
        Assert.Contains("[sound] BKM1001/Audios/VO/Heart Surgery - ER Doctor", output.ToString());
        Assert.Equal(Vector3.one, Play.Find("btn_play").transform.localScale);
        Assert.Equal(Vector3.one, Play.Find("btn_shop").transform.localScale);
        Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(output.ToString(), @"\[sound\] UI/heart").Count);
    }

    [Fact]
    public void PlayLoadsTheMapOnce()
    {
        var output = Play.Start(Scenes.Home);
        Play.Do("wait 1.5", "tap btn_play", "tap btn_play", "wait 1.4");
        Assert.Equal(Scenes.Home, SceneManager.GetActiveScene().name);
        Play.Do("wait 0.3");
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
        string log = output.ToString();
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "femaleplaybutton"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, @"\[scene\] BKM1001_MapPage"));
    }

    [Fact]
    public void MusicTogglesMuteAndIsKeptAcrossRuns()
    {
        Play.Start(Scenes.Home);
        Play.Do("wait 1.5", "tap btn_music");
        Assert.Equal(0, AudioManager.Instance.volume);
        Assert.Equal("public_btn_music_off", Play.Find("btn_music").GetComponent<Image>().sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("musicIsMute"));
        SceneManager.LoadScene(Scenes.Home);
        Play.Do("wait 1.5");
        Assert.Equal(0, AudioManager.Instance.volume);
        Play.Do("tap btn_music");
        Assert.Equal(1, AudioManager.Instance.volume);
        Assert.Equal("public_btn_music_on", Play.Find("btn_music").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ShopOffersFourProductsAndAnUnpaidPurchaseUnlocksNothing()
    {
        Play.Start(Scenes.Home);
        Play.Do("wait 1.5", "tap btn_shop", "wait 1");
        for (int i = 0; i < 4; i++)
        {
            Assert.NotNull(Play.Find("btn_buy_" + i));
        }
        Play.Do("tap btn_buy_2", "wait 0.5");
        Assert.Equal(ShopController.Failed_tips, Play.Find("Message").GetComponent<Text>().text);
        Assert.True(UnlockManager.Instance.IsLevelLocked(2));
        Play.Do("tap btn_close", "wait 1.5");
        Assert.Null(Play.Find("btn_buy_0"));
        Assert.NotNull(Play.Find("btn_play"));
    }

    [Fact]
    public void RateNowOpensTheStoreAndLaterJustCloses()
    {
        var output = Play.Start(Scenes.Home);
        Play.Do("wait 1.5", "tap btn_rateus", "wait 1", "tap btn_later", "wait 1.5");
        Assert.Null(Play.Find("btn_later"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClickRate", 0));
        Play.Do("tap btn_rateus", "wait 1", "tap btn_rate", "wait 1.5");
        Assert.Equal(1, PlayerPrefs.GetInt("ClickRate", 0));
        Assert.Contains("[url] market://details?id=", output.ToString());
        Assert.Null(Play.Find("btn_rate"));
    }

    [Fact]
    public void PrivacyOpensThePageAndLogoSpeaks()
    {
        var output = Play.Start(Scenes.Home);
        Play.Do("wait 1.5");
        int voices = System.Text.RegularExpressions.Regex.Matches(output.ToString(), "ER Doctor").Count;
        Play.Do("tap btn_privacy", "tap btn_logo");
        Assert.Contains("[url] http://www.jaldavel.com/privacy-policy/", output.ToString());
        Assert.Equal(voices + 1, System.Text.RegularExpressions.Regex.Matches(output.ToString(), "ER Doctor").Count);
    }
}
