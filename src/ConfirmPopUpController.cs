using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no pop-up. The callback is answered once, with true for yes and false for no, and the
/// pop-up then closes.
/// </summary>
public class ConfirmPopUpController : BasePopUp
{
    public Text message;
    public Button yesButton;
    public Button noButton;

    private Action<bool> m_onResult;
    private bool m_answered;

    /// <summary>
    /// Creates the pop-up under "TopCanvas", or under the level's CanvasUI when there is none.
    /// </summary>
    public static ConfirmPopUpController CreateAlert()
    {
        ConfirmPopUpController alert = Instantiate<ConfirmPopUpController>(Resources.Load<ConfirmPopUpController>("ConfirmPopUp"));
        GameObject canvas = GameObject.Find("TopCanvas");
        if (canvas == null)
        {
            canvas = GameObject.Find("Level/CanvasUI");
        }
        if (canvas != null)
        {
            alert.transform.SetParent(canvas.transform, false);
        }
        alert.transform.localScale = Vector3.one;
        alert.transform.localPosition = Vector3.zero;
        return alert;
    }

    void Awake()
    {
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(() => Answer(true));
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(() => Answer(false));
    }

    public void Show(string text, Action<bool> onResult)
    {
        message.text = text;
        m_onResult = onResult;
    }

    private void Answer(bool result)
    {
        if (m_answered)
        {
            return;
        }
        m_answered = true;
        AudioManager.Instance.PlaySoundEffect("UI/button");
        Close();
        if (m_onResult != null)
        {
            m_onResult(result);
        }
    }
}
