using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-complete pop-up of a UIController: next goes back to the map, replay plays the level
/// again.
/// </summary>
public class PresentView : BasePopUp
{
    public UIController uiController;
    public Button nextButton;
    public Button replayButton;

    private bool m_answered;

    void Awake()
    {
        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(OnClickNext);
        replayButton.onClick.RemoveAllListeners();
        replayButton.onClick.AddListener(OnClickReplay);
    }

    private void OnClickNext()
    {
        Answer(() => uiController.backToMap(true));
    }

    private void OnClickReplay()
    {
        Answer(() => uiController.replay());
    }

    /// <summary>
    /// The first answer closes the pop-up and then goes on as chosen; later taps do nothing.
    /// </summary>
    private void Answer(System.Action goOn)
    {
        if (m_answered)
        {
            return;
        }
        m_answered = true;
        AudioManager.Instance.PlaySoundEffect("UI/button");
        Close();
        if (uiController != null)
        {
            goOn();
        }
    }
}
