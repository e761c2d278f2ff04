/*
 * Holds the in-app purchase product ids for three stores, plus fixed text for the player's prompts
 * and error messages. The Iapid_* properties pick one store's id by switching on
 * getPlatformCode(). In the editor, getPlatformCode returns Unity_GOOGLEPLAY. On a device it reads
 * an int named "platformCode" from the Android IAP manager object and logs it, but the value it
 * returns is still Unity_GOOGLEPLAY. As the code stands, every Iapid_* property therefore yields
 * the Google Play id.
 */
using UnityEngine;

public class AppConfigs
{
    //IOS
    public const string Iapid_Full_IOS = "com.ellanix.heart.doctor.unlockall";			//全部解锁
    public const string Iapid_Tools_IOS = "com.ellanix.heart.doctor.characters";		//解锁所有工具
    public const string Iapid_Levels_IOS = "com.ellanix.heart.doctor.levels";			//解锁关卡
    public const string Iapid_Ads_IOS = "com.ellanix.heart.doctor.noads";					//去广告

    //UNITY_GOOGLEPLAY
    public const string Iapid_Full_GOOGLEPLAY = "com.ellanix.heart.doctor.game.unlockall";			//全部解锁
    public const string Iapid_Tools_GOOGLEPLAY = "com.ellanix.heart.doctor.game.characters";		//解锁所有工具
    public const string Iapid_Levels_GOOGLEPLAY = "com.ellanix.heart.doctor.game.levels";			//解锁关卡
    public const string Iapid_Ads_GOOGLEPLAY = "com.ellanix.heart.doctor.game.noads";					//去广告

    //UNITY_AMAZON    
    public const string Iapid_Full_AMAZON = "com.jaldavel.cheerleader_revengethree.unlockall"; //全部解锁
    public const string Iapid_Tools_AMAZON = "com.jaldavel.cheerleader_revengethree.decorations"; //解锁所有工具
    public const string Iapid_Levels_AMAZON = "com.jaldavel.cheerleader_revengethree.levels";          //解锁关卡
    public const string Iapid_Ads_AMAZON = "com.jaldavel.cheerleader_revengethree.noads";                      //去广告

    /// <summary>
    /// Link and message strings shown to the player; they are not switched by platform.
    /// </summary>
    public const string Privacy_Url = "http://www.jaldavel.example/privacy-policy/";
    public const string Net_NotAvailable = "Please check your internet & try again later.";

    /// <summary>
    /// Confirmation texts for leaving the current screen for the map, home or previous room.
    /// </summary>
    public const string GoMap_tips = "Are you sure you want to return to the map page?";
    public const string GoHome_tips = "Are you sure you want to return to the home page?";
    public const string GoRoomTips = "Are you sure you want to return?";

    public const string SkipLevel_tips = "You have not used all of the tools! Are you sure you want to skip it? ";
    public const string ResetGame_tips = "Are you sure you want to reset the game?";

    public const string RepeatBuy_tips = "You have already purchased this package!";
    public const string CompletePreLevel_tips = "Please finish previous level!";



    /// <summary>
    /// Full-unlock id for the running store; a platform value outside the three enum members falls
    /// through to string.Empty.
    /// </summary>
    public static string Iapid_Full
    {
        get
        {
            switch (getPlatformCode())
            {
                case PlatFormType.Unity_IOS:
                    return AppConfigs.Iapid_Full_IOS;
                case PlatFormType.Unity_GOOGLEPLAY:
                    return AppConfigs.Iapid_Full_GOOGLEPLAY;
                case PlatFormType.Unity_AMAZON:
                    return AppConfigs.Iapid_Full_AMAZON;          
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Same per-store switch as Iapid_Full, for the tools pack.
    /// </summary>
    public static string Iapid_Tools
    {
        get
        {
            switch (getPlatformCode())
            {
                case PlatFormType.Unity_IOS:
                    return AppConfigs.Iapid_Tools_IOS;
                case PlatFormType.Unity_GOOGLEPLAY:
                    return AppConfigs.Iapid_Tools_GOOGLEPLAY;
                case PlatFormType.Unity_AMAZON:
                    return AppConfigs.Iapid_Tools_AMAZON;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Same per-store switch, for the levels pack.
    /// </summary>
    public static string Iapid_Levels
    {
        get
        {
            switch (getPlatformCode())
            {
                case PlatFormType.Unity_IOS:
                    return AppConfigs.Iapid_Levels_IOS;
                case PlatFormType.Unity_GOOGLEPLAY:
                    return AppConfigs.Iapid_Levels_GOOGLEPLAY;
                case PlatFormType.Unity_AMAZON:
                    return AppConfigs.Iapid_Levels_AMAZON;    
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Same per-store switch, for the ad-removal pack.
    /// </summary>
    public static string Iapid_Ads
    {
        get
        {
            switch (getPlatformCode())
            {
                case PlatFormType.Unity_IOS:
                    return AppConfigs.Iapid_Ads_IOS;
                case PlatFormType.Unity_GOOGLEPLAY:
                    return AppConfigs.Iapid_Ads_GOOGLEPLAY;
                case PlatFormType.Unity_AMAZON:
                    return AppConfigs.Iapid_Ads_AMAZON;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Explicit values 0, 1 and 2 give each store a fixed integer code.
    /// </summary>
    public enum PlatFormType
    {
        Unity_IOS = 0,
        Unity_GOOGLEPLAY = 1,
        Unity_AMAZON = 2
    }

    /// <summary>
    /// Resolves the store in use; the editor check comes first, so no Android call is made when
    /// running inside the Unity editor.
    /// </summary>
    public static PlatFormType getPlatformCode()
    {
        //platformCode:java类里面static field 

        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return PlatFormType.Unity_GOOGLEPLAY;

        // Reads the static int field "platformCode" from the Java object returned by
        // AndroidHelper.getIapManagerAndroidObject.
        int code = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");
        Debug.Log("platformCode---------->" + code);


        // The code read above is not used in choosing the result, which is always
        // Unity_GOOGLEPLAY.
        PlatFormType result = PlatFormType.Unity_GOOGLEPLAY;

        return result;
    }
}
