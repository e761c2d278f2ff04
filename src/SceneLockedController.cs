using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lock page over locked content. It offers a rewarded video or the pack for the content through
/// its video alert, and the quit button hands over to onQuit. Once the content is open (a watched
/// video or a paid pack) the unlock is saved for its key and onUnlocked runs, once.
/// </summary>
public class SceneLockedController : MonoBehaviour
{
    public const string DefaultParent = "Level/CanvasUI";
    private const string Video_tips = "Watch a video to unlock it, or buy the pack.";
    private const string NoVideo_tips = "No video is available now. Please try again later.";
    private const string Failed_tips = "The purchase was not completed.";

    public static SceneLockedController Instance;

    public Button quitButton;
    public Button unlockButton;
    public GameObject videoAlert;
    public Text message;
    public Button videoButton;
    public Button buyButton;
    public Button closeButton;

    private string m_lockKey;
    private Action m_onQuit;
    private Action m_onUnlocked;
    private MiniShopController.ShopType m_shopType;
    private bool m_removed;
    private bool m_unlocked;

    /// <summary>
    /// Opens the lock page for lockKey under the object named parentName and sets Instance at
    /// once. A page that is still open is dropped first without its callbacks.
    /// </summary>
    public static void Show(string lockKey, Action onQuit, Action onUnlocked, string parentName = DefaultParent)
    {
        if (Instance)
        {
            Instance.Dispose();
        }
        SceneLockedController page = Instantiate<SceneLockedController>(Resources.Load<SceneLockedController>("SceneLocked"));
        GameObject parent = GameObject.Find(parentName);
        if (parent == null)
        {
            parent = GameObject.Find("TopCanvas");
        }
        if (parent != null)
        {
            page.transform.SetParent(parent.transform, false);
        }
        page.transform.localScale = Vector3.one;
        page.transform.localPosition = Vector3.zero;
        page.m_lockKey = lockKey;
        page.m_onQuit = onQuit;
        page.m_onUnlocked = onUnlocked;
        Instance = page;
    }

    void Awake()
    {
        videoAlert.SetActive(false);
        quitButton.onClick.RemoveAllListeners();
        quitButton.onClick.AddListener(OnClickQuit);
        unlockButton.onClick.RemoveAllListeners();
        unlockButton.onClick.AddListener(() => ShowVideoAlert(m_shopType));
        videoButton.onClick.RemoveAllListeners();
        videoButton.onClick.AddListener(OnClickVideo);
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(OnClickBuy);
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() => videoAlert.SetActive(false));
    }

    /// <summary>
    /// Shows the alert that offers a video or the pack of the given shop type. The page keeps
    /// waiting until one of them opens the content.
    /// </summary>
    public void ShowVideoAlert(MiniShopController.ShopType shopType)
    {
        if (m_removed || this == null)
        {
            return;
        }
        m_shopType = shopType;
        message.text = PluginManager.Instance.IsRewardedVideoReady() ? Video_tips : NoVideo_tips;
        videoAlert.SetActive(true);
    }

    /// <summary>
    /// Removes the page. If its content is open by now (a pack bought in the shop), the unlock is
    /// saved and onUnlocked runs, so the level or story goes on; otherwise nothing is called.
    /// </summary>
    public void Remove()
    {
        if (m_removed)
        {
            return;
        }
        if (UnlockManager.Instance.IsKeyUnlocked(m_lockKey))
        {
            Unlocked(UnlockManager.UnLockTime.UnLockForever);
        }
        Dispose();
    }

    private void OnClickQuit()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        if (m_onQuit != null)
        {
            m_onQuit();
        }
    }

    private void OnClickVideo()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        if (!PluginManager.Instance.IsRewardedVideoReady())
        {
            message.text = NoVideo_tips;
            return;
        }
        PluginManager.Instance.ShowRewardedVideo(watched =>
        {
            if (watched && !m_removed)
            {
                Unlocked(UnlockManager.UnLockTime.UnLockInTime);
                Dispose();
            }
        });
    }

    /// <summary>
    /// A paid pack sends its unlock message; the scene's controller answers it with Remove. If
    /// nothing did, the page opens the content itself.
    /// </summary>
    private void OnClickBuy()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        ShopController.BuyProduct(MiniShopController.GetProductId(m_shopType), (paid, tips) =>
        {
            if (m_removed)
            {
                return;
            }
            message.text = tips;
            if (UnlockManager.Instance.IsKeyUnlocked(m_lockKey))
            {
                Unlocked(UnlockManager.UnLockTime.UnLockForever);
                Dispose();
            }
        });
    }

    private void Unlocked(UnlockManager.UnLockTime time)
    {
        if (m_unlocked)
        {
            return;
        }
        m_unlocked = true;
        UnlockManager.Instance.SaveUnlock(time, m_lockKey);
        if (m_onUnlocked != null)
        {
            m_onUnlocked();
        }
    }

    private void Dispose()
    {
        m_removed = true;
        Destroy(gameObject);
    }
}
