/*
 * Creates one global manager that persists across scenes. At startup it applies the frame rate and
 * multi-touch settings. It also reacts to the app returning to the foreground and to ad-removal
 * events from PluginManager. A second instance destroys itself in Awake, so the first one created
 * stays the only one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityToolbag;


public class MyGlobalManager : MonoBehaviour
{
    /// <summary>
    /// When none exists, a new GameObject gets this component; AddComponent runs Awake at once,
    /// which registers it as m_instance.
    /// </summary>
    public static MyGlobalManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                var obj = new GameObject("[GlobalManager]");
                return obj.AddComponent<MyGlobalManager>();
            }
            return m_instance;
        }
    }

    private static MyGlobalManager m_instance;
    public bool multiTouchEnabled = false;
    public UnityEvent onAppResume;
    public int frameRate = 60;

    private void Awake()
    {
        // A duplicate loaded with a later scene removes itself before it can change any global
        // setting.
        if (m_instance)
        {
            Destroy(gameObject);
            return;
        }
        name = "[GlobalManager]";
        m_instance = this;

        DontDestroyOnLoad(gameObject);

        // Frame rate and multi-touch come from the inspector fields, with defaults of 60 and off.
        Application.targetFrameRate = frameRate;
        Input.multiTouchEnabled = multiTouchEnabled;
    }

    void Start()
    {
        PluginManager.Instance.OnAdsWillRemoveHandler += OnAdsRemoveHandler;
    }

    void OnApplicationWillEnterForeground()
    {
        onAppResume.Invoke();
        // canShow needs all of these: ads not removed by purchase, not isIap, no screen ad already
        // shown, and an active scene index at or above showBannerSceneIdx. Because > idx - 1
        // equals >= idx for ints, with idx 2 scene 2 qualifies and scene 1 does not.
        var canShow = !PluginManager.Instance.IsAdRemovedByIAP &&
            (SceneManager.GetActiveScene().buildIndex > PluginManager.Instance.showBannerSceneIdx - 1 && !PluginManager.Instance.isIap) &&
            !PluginManager.Instance.CheckScreenAdIsShowed();
        
        AdBlocker.ShowInterstitialAds(!canShow, () => { }, showLoading: false, showWhenLoaded: true);
    }


    /// <summary>
    /// Only Native and TableNative removals lead to RemoveNativeBlack.
    /// </summary>
    private void OnAdsRemoveHandler(AdType type)
    {
        if (type == AdType.Native || type == AdType.TableNative) RemoveNativeBlack();
    }

    /// <summary>
    /// On Android, gets the current Unity activity and calls its Java method sendEnterGame. The
    /// using blocks release both Java references, and on other platforms nothing happens.
    /// </summary>
    public void SendEnterGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("sendEnterGame");
                }
            }
        }
    }

    public void RemoveNativeBlack()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           
        }
    }

    private static System.Action mk;
}
