using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Story dialog: a talk box on the left or the right with the speaker's avatar, name and line,
/// and a next button. Only one exists at a time.
/// </summary>
public class TalkUIController : MonoBehaviour
{
    public static TalkUIController instance;

    public GameObject leftPanel;
    public Image leftAvatar;
    public Image leftName;
    public Text leftText;
    public GameObject rightPanel;
    public Image rightAvatar;
    public Image rightName;
    public Text rightText;
    public Button nextButton;

    /// <summary>
    /// Raised when the next button is pressed; cleared after it is raised.
    /// </summary>
    public event Action onNext;

    /// <summary>
    /// Returns the open dialog, or creates it under the level's CanvasUI (or "TopCanvas").
    /// </summary>
    public static TalkUIController Create()
    {
        if (instance != null)
        {
            return instance;
        }
        TalkUIController talk = Instantiate<TalkUIController>(Resources.Load<TalkUIController>("TalkUI"));
        GameObject canvas = GameObject.Find("Level/CanvasUI");
        if (canvas == null)
        {
            canvas = GameObject.Find("TopCanvas");
        }
        if (canvas != null)
        {
            talk.transform.SetParent(canvas.transform, false);
        }
        talk.transform.localScale = Vector3.one;
        talk.transform.localPosition = Vector3.zero;
        instance = talk;
        return talk;
    }

    void Awake()
    {
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
        nextButton.gameObject.SetActive(false);
        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(OnClickNext);
    }

    public void ShowLeft(string info, string soundUrl, Sprite avatar, Sprite name)
    {
        Show(leftPanel, leftAvatar, leftName, leftText, info, avatar, name);
        rightPanel.SetActive(false);
        PlaySound(soundUrl);
    }

    public void ShowRight(string info, string soundUrl, Sprite avatar, Sprite name)
    {
        Show(rightPanel, rightAvatar, rightName, rightText, info, avatar, name);
        leftPanel.SetActive(false);
        PlaySound(soundUrl);
    }

    /// <summary>
    /// A narration line: only its sound plays.
    /// </summary>
    public void ShowNone(string soundUrl)
    {
        PlaySound(soundUrl);
    }

    public void Hide()
    {
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
    }

    public void ShowNextBtn()
    {
        nextButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends the talk at once: the dialog goes away without raising onNext.
    /// </summary>
    public void SkipTalk()
    {
        onNext = null;
        Hide();
        nextButton.gameObject.SetActive(false);
        if (instance == this)
        {
            instance = null;
        }
        Destroy(gameObject);
    }

    private void Show(GameObject panel, Image avatarImage, Image nameImage, Text text, string info, Sprite avatar, Sprite name)
    {
        panel.SetActive(true);
        avatarImage.sprite = avatar;
        nameImage.sprite = name;
        text.text = info;
    }

    private void PlaySound(string soundUrl)
    {
        if (!string.IsNullOrEmpty(soundUrl))
        {
            AudioManager.Instance.PlaySoundEffect(soundUrl);
        }
    }

    private void OnClickNext()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        nextButton.gameObject.SetActive(false);
        Action next = onNext;
        onNext = null;
        if (next != null)
        {
            next();
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
