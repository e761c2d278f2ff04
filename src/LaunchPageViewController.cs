/*
 * Starts the game. It marks ads as removed when the player owns a full or ads unlock, initializes
 * game data on first run and reports the active scene name. When the network check callback fires,
 * it waits four seconds, plays the assigned background music if there is any, and replaces the
 * scene with the home page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityToolbag;
using UnityToolbag.Singleton;

public class LaunchPageViewController : CacheBehaviour {

    public AudioClip bgMusic;

	void Awake() {

        
    }
    void Start() {
        //check Ad is remove
        if (Singleton<UnlockManager>.Instance.IsFullUnlocked || Singleton<UnlockManager>.Instance.IsAdsUnlocked)
        {
            PluginManager.Instance.IsAdRemovedByIAP = true;
        }

        if (Singleton<GameData>.Instance.isFirstRun()) {
            Singleton<GameData>.Instance.initGameData();
        }

        EventHelper.sendEventByScene(SceneManager.GetActiveScene().name);

        PluginManager.Instance.AddNetworkCheckCallBack((msg) => {
            Debug.Log("Network is ready!!!! ");
            StartCoroutine(LoadScene());
        });
    }

    IEnumerator LoadScene()
    {
        // This fixed delay runs in scaled time, so it only starts counting after the network
        // callback has fired.
        yield return new WaitForSeconds(4);
        if (bgMusic != null) AudioManager.Instance.PlayBgMusic(bgMusic, true);
        MySceneManager.Instance.replaceSceneNoAds("BKM1001_HomePage", false, 0, true);
    }
}
