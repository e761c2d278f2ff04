/*
 * Maps scene names to fixed screen-name strings and forwards each one to
 * ModuleManager.EnterModule, logging the name and flag first.
 */
using UnityEngine;
using UnityToolbag.Singleton;

public class EventHelper
{
    public const string ScreenName_Home = "doctor1.0_home";
    public const string ScreenName_Story = "doctor1.0_noncore_storyboard";
    public const string ScreenName_Map = "doctor1.0_map";
    public const string ScreenName_NormalCheck = "doctor1.0_core_normalcheck";
    public static string[] LevelScreenNames = new string[]{
        "doctor1.0_core_cardiaccatheterization",
        "doctor1.0_core_aortareplace",
        "doctor1.0_core_pericardialcyst",
        "doctor1.0_core_veinsblockage",
        "doctor1.0_core_heartvalvesurgery"
    };



    public static void sendScreenEvent(string _eventName, bool isShowCBCP = false)
    {
        Debug.Log("ScreenEvent-------->" + _eventName + "      " + isShowCBCP);
        ModuleManager.Instance.EnterModule(_eventName, isShowCBCP);
            
    }


    /// <summary>
    /// Four fixed scene names map to the four constants, and the launch page sends nothing. Any
    /// other scene is looked up in MySceneManager.LevelScenes and sent as the LevelScreenNames
    /// entry at the same index; for example, the scene at index 2 sends the third level name. A
    /// scene with no match, or one matched at index 5 or higher, sends nothing.
    /// </summary>
    public static void sendEventByScene(string _sceneName)
    {

        bool hasUnlock = Singleton<UnlockManager>.Instance.IsAdsUnlocked || Singleton<UnlockManager>.Instance.IsFullUnlocked;
        if (_sceneName.Equals("BKM1001_LaunchPage"))
        {
        }
        else if (_sceneName.Equals("BKM1001_HomePage"))
        {
            sendScreenEvent(ScreenName_Home);
        }
        else if (_sceneName.Equals("story"))
        {
            sendScreenEvent(ScreenName_Story);
        }
        else if (_sceneName.Equals("BKM1001_MapPage"))
        {
            sendScreenEvent(ScreenName_Map);
        }
        else if (_sceneName.Equals("normalcheck"))
        {
            sendScreenEvent(ScreenName_NormalCheck);
        }
        else
        {
            for (int ti = 0; ti < MySceneManager.LevelScenes.Length; ti++)
            {
                string lsn = MySceneManager.LevelScenes[ti];
                if (_sceneName.Equals(lsn))
                {
                    if (ti < LevelScreenNames.Length)
                    {
                        sendScreenEvent(LevelScreenNames[ti]);
                        break;
                    }
                }
            }
        }


    }
}
