/*
 * Plays a scale pop on a button: after delay it grows to toScale1 times its scene scale in 0.5s,
 * returns in 0.2s, then raises OnButtonShowEnd. Start runs the pop for this button from zero
 * scale. ShowUIButton broadcasts a message so that each enabled button replays it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class UIButton : MonoBehaviour
{
    public float delay = 0;
    public float toScale1 = 1.2f;

    private Vector3 m_localScale;

    #region btn show effect
    public const string EVENT_UI_BUTTON_SHOW = "event_ui_button_show";

    public event Action OnButtonShowEnd;

    public static void ShowUIButton()
    {
        Messenger.DispatchEvent(UIButton.EVENT_UI_BUTTON_SHOW);
    }

    void OnEnable()
    {
        // Registered only while enabled, so a disabled button ignores the broadcast; OnDisable
        // removes it again.
        Messenger.AddListener(UIButton.EVENT_UI_BUTTON_SHOW, OnButotnShow);
    }
    void OnDisable()
    {
        Messenger.RemoveListener(UIButton.EVENT_UI_BUTTON_SHOW, OnButotnShow);
    }
    private void OnButotnShow()
    {
        // Killing tweens on the transform stops any running pop, so a new broadcast restarts the
        // animation instead of two sequences fighting. Example: toScale1 1.2 with scene scale 1
        // goes 1 to 1.2 to 1.
        transform.DOKill();
        Sequence sequence = DOTween.Sequence().SetTarget(transform);
        sequence.Append(transform.DOScale(m_localScale * toScale1, 0.5f));
        sequence.Append(transform.DOScale(m_localScale, 0.2f));
        sequence.SetDelay(delay).Play().OnComplete(() =>
        {
            if (OnButtonShowEnd != null)
            {
                OnButtonShowEnd();
            }
        });
        AudioManager.Instance.PlaySoundEffect("UI/heart", 1, delay);
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        // The scene scale is stored before zeroing so the pop animates back to it; Start shows
        // only this button.
        m_localScale = transform.localScale;
        transform.localScale = Vector3.zero;
        OnButotnShow();
    }
}
