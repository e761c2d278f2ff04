// Stand-ins for the ad, store, analytics and Android plug-in services (not rebuilt): no ad is ever shown, nothing is bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdType { Banner, Native, TableNative, INTER_HOME, Interstitial, RewardedVideo }

/// <summary>
/// The ads and store bridge. No ad is shown, so its events are never raised; the network check
/// answers "ready" on the next frame; no rewarded video is ever ready; a purchase answers unpaid
/// unless a test marked the product paid with MarkPaid.
/// </summary>
public class PluginManager
{
    static PluginManager s_instance;

    readonly HashSet<string> m_paid = new HashSet<string>();
    readonly List<Action<string>> m_networkWaiting = new List<Action<string>>();
    readonly List<Action<string>> m_networkDue = new List<Action<string>>();

    static PluginManager()
    {
        Host.FrameTick += dt =>
        {
            if (s_instance != null) s_instance.AnswerNetworkChecks();
        };
        Host.Resetting += () => { s_instance = null; };
    }

    public static PluginManager Instance
    {
        get
        {
            if (s_instance == null) s_instance = new PluginManager();
            return s_instance;
        }
    }

    public event Action<AdType> OnAdsShowHandler;
    public event Action<AdType> OnAdsRemoveHandler;
    public event Action<AdType> OnAdsWillRemoveHandler;

    public bool IsAdRemovedByIAP { get; set; }
    public int showBannerSceneIdx;
    public bool isIap;

    /// <summary>No full-screen ad is ever on screen.</summary>
    public bool CheckScreenAdIsShowed()
    {
        return false;
    }

    /// <summary>Answers "ready" on the next frame.</summary>
    public void AddNetworkCheckCallBack(Action<string> cb)
    {
        if (cb != null) m_networkWaiting.Add(cb);
    }

    void AnswerNetworkChecks()
    {
        // Callbacks added during a frame become due at its end and are answered at the end of the next.
        if (m_networkDue.Count > 0)
        {
            Action<string>[] due = m_networkDue.ToArray();
            m_networkDue.Clear();
            foreach (Action<string> cb in due) cb("ready");
        }
        m_networkDue.AddRange(m_networkWaiting);
        m_networkWaiting.Clear();
    }

    public bool IsPurchased(string productId)
    {
        return productId != null && m_paid.Contains(productId);
    }

    /// <summary>Answers at once whether the product was marked paid.</summary>
    public void Purchase(string productId, Action<bool> onResult)
    {
        bool paid = IsPurchased(productId);
        if (onResult != null) onResult(paid);
    }

    /// <summary>Only a test calls this: the product counts as bought from now on.</summary>
    public void MarkPaid(string productId)
    {
        if (productId != null) m_paid.Add(productId);
    }

    public bool IsRewardedVideoReady()
    {
        return false;
    }

    /// <summary>There is no video: answers false at once.</summary>
    public void ShowRewardedVideo(Action<bool> onDone)
    {
        if (onDone != null) onDone(false);
    }
}

public static class AdBlocker
{
    /// <summary>No ad is shown: onDone runs at once.</summary>
    public static void ShowInterstitialAds(bool blocked, Action onDone, bool showLoading = true, bool showWhenLoaded = false)
    {
        if (onDone != null) onDone();
    }
}

/// <summary>Analytics screen events: each is printed as "[analytics] NAME".</summary>
public class ModuleManager
{
    static ModuleManager s_instance;

    public static ModuleManager Instance
    {
        get
        {
            if (s_instance == null) s_instance = new ModuleManager();
            return s_instance;
        }
    }

    public void EnterModule(string screenName, bool isShowCBCP)
    {
        Debug.Log("[analytics] " + screenName);
    }
}

public static class AndroidHelper
{
    /// <summary>The Java store manager object (only asked for off the editor).</summary>
    public static AndroidJavaObject getIapManagerAndroidObject()
    {
        return new AndroidJavaObject("com.iap.IapManager");
    }
}
