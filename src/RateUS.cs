using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rate-us pop-up. Rating opens the store page and stores PlayerPrefs "ClickRate" = 1, later just
/// closes; both answer onClosed once.
/// </summary>
public class RateUS : BasePopUp
{
    public enum RateUSType
    {
        ByAuto,
    }

    /// <summary>
    /// The game's store page: its package is the one its product ids are built on.
    /// </summary>
    public static string Rate_Url
    {
        get { return "market://details?id=" + AppConfigs.Iapid_Full.Substring(0, AppConfigs.Iapid_Full.LastIndexOf('.')); }
    }

    public Button rateButton;
    public Button laterButton;

    private Action m_onClosed;
    private bool m_answered;

    public static void ShowRateUS(Transform parent, RateUSType type, Action onClosed)
    {
        RateUS rate = Instantiate<RateUS>(Resources.Load<RateUS>("RateUS"));
        if (parent != null)
        {
            rate.transform.SetParent(parent, false);
        }
        rate.transform.localScale = Vector3.one;
        rate.transform.localPosition = Vector3.zero;
        rate.m_onClosed = onClosed;
    }

    void Awake()
    {
        rateButton.onClick.RemoveAllListeners();
        rateButton.onClick.AddListener(OnClickRate);
        laterButton.onClick.RemoveAllListeners();
        laterButton.onClick.AddListener(OnClickLater);
    }

    private void OnClickRate()
    {
        if (m_answered)
        {
            return;
        }
        PlayerPrefs.SetInt("ClickRate", 1);
        PlayerPrefs.Save();
        Application.OpenURL(Rate_Url);
        Answer();
    }

    private void OnClickLater()
    {
        if (m_answered)
        {
            return;
        }
        Answer();
    }

    private void Answer()
    {
        m_answered = true;
        AudioManager.Instance.PlaySoundEffect("UI/button");
        Close();
        if (m_onClosed != null)
        {
            m_onClosed();
        }
    }
}
