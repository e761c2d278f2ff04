/*
 * Plays the room map, whose camera moves sideways between rooms, and its patient cards. It checks
 * the camera's x to two decimals, which arrows exist, the story dialog and the quit prompts. The
 * intro starts on the room at x 22.82 and ends at 0. Each arrow tap then moves one room, through
 * 7.48, 15.24 and 22.82, and the arrow pointing past an end is removed there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    static float CameraX()
    {
        return Camera.main.transform.position.x;
    }

    [Fact]
    public void IntroPansToTheFirstRoomAndArrowsMoveOneRoomAtATime()
    {
        var output = Play.Start(Scenes.Map);
        Assert.Equal(22.82f, CameraX(), 2);
        Assert.Null(Play.Find("btn_right"));
        Play.Do("tap btn_left", "wait 4");
        Assert.Equal(0f, CameraX(), 2);
        // The left tap that ends the intro plays no button sound.
        Assert.DoesNotContain("[sound] UI/button", output.ToString());
        Assert.Null(Play.Find("btn_left"));
        Play.Do("tap btn_right", "wait 1");
        Assert.Equal(7.48f, CameraX(), 2);
        Assert.NotNull(Play.Find("btn_left"));
        Play.Do("tap btn_right", "wait 1", "tap btn_right", "wait 1");
        Assert.Equal(22.82f, CameraX(), 2);
        Assert.Null(Play.Find("btn_right"));
        Play.Do("tap btn_left", "wait 1");
        Assert.Equal(15.24f, CameraX(), 2);
    }

    [Fact]
    public void LadyStoryPlaysLineByLineThenOpensHerPatientMap()
    {
        var output = Play.Start(Scenes.Map);
        GameData.Instance.CurrentPatientIndex = 2;
        Play.Do("wait 4", "tap card1", "wait 2.5");
        Assert.Contains("[sound] BKM1001/Audios/VO/Doctor/" + SoundConfig.PatientNames[0], output.ToString());
        Assert.Contains("Summer Party (Short)", output.ToString());
        Assert.NotNull(Play.Find("lady_story(Clone)"));
        Assert.Contains("[sound] BKM1001/Audios/VO/lady/" + SoundConfig.ladySounds[0], output.ToString());
        Play.Do("tap DialogText", "wait 3.2");
        Assert.Equal(SoundConfig.ladySoundTexts[0], Play.Find("DialogText").GetComponent<Text>().text);
        string[] waits = { "", "2.8", "5", "2.8", "5.8", "3.3", "4" };
        for (int i = 1; i < 7; i++)
        {
            Play.Do("tap DialogText", "wait " + waits[i]);
            Assert.Contains("[sound] BKM1001/Audios/VO/lady/" + SoundConfig.ladySounds[i], output.ToString());
            Assert.Equal(SoundConfig.ladySoundTexts[i], Play.Find("DialogText").GetComponent<Text>().text);
        }
        Play.Do("wait 2");
        Assert.Equal(0, GameData.Instance.CurrentPatientIndex);
        Assert.Equal(Scenes.PatientMap, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LockedPatientWaitsAtTheLockPageAndQuitReturnsToTheRooms()
    {
        Play.Start(Scenes.Map);
        Play.Do("wait 4", "tap btn_right", "wait 1", "tap card2", "wait 8");
        Assert.True(Play.Find("VideoAlert").activeSelf);
        Assert.Equal("No video is available now. Please try again later.", Play.Find("VideoAlert/Message").GetComponent<Text>().text);
        Assert.Null(Play.Find("DialogPanel"));
        Play.Do("tap btn_quit", "wait 1");
        Assert.Equal("Are you sure you want to return to the map page?", Play.Find("Message").GetComponent<Text>().text);
        Play.Do("tap btn_yes", "wait 2");
        Assert.Null(Play.Find("SceneLocked(Clone)"));
        Assert.Null(Play.Find("uncleStory"));
        Assert.NotNull(Play.Find("Arrows"));
        Assert.Equal(7.48f, CameraX(), 2);
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitAsksBeforeReturningHome()
    {
        Play.Start(Scenes.Map);
        Play.Do("wait 4", "tap btn_quit", "wait 1");
        Assert.Equal("Are you sure you want to return to the home page?", Play.Find("Message").GetComponent<Text>().text);
        Play.Do("tap btn_no", "wait 2");
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
        Play.Do("tap btn_quit", "wait 1", "tap btn_yes", "wait 2");
        Assert.Equal(Scenes.Home, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitBeforeTheStoryShowsReturnsToTheRooms()
    {
        Play.Start(Scenes.Map);
        Play.Do("wait 4", "tap card1", "wait 0.3", "tap btn_quit", "wait 1", "tap btn_yes", "wait 2");
        Assert.Equal(0, Play.Find("Mask").GetComponent<Image>().color.a);
        Play.Do("tap card1", "wait 2.5");
        Assert.True(Play.Find("DialogPanel").activeSelf);
    }
}
