/*
 * Drives the map scene: a strip of four rooms that moveTarget slides between, each with a pulsing
 * patient card, where tapping a card plays that patient's story in place and then loads the
 * patient map scene. Start waits for preloading, then InitLevel runs either a guide slide or a
 * sweep across all rooms, with map input locked until the slide ends. A story runs as nested
 * coroutines: PrepareScene swaps the map for the character and waits out a lock popup if the
 * patient is locked, then WaitingForClick plays one line per tap on the dialog text. The taps and
 * the lines are coordinated through the shared mCurrentStep and isPlaying fields. quitPage either
 * stops the story and returns to the map through BackToMap, or leaves for the home scene.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Bones2D;
using UnityToolbag;

public class MapUIController : UIController
{
    public Button leftButton;
    public Button rightButton;
    public Transform moveTarget;

    public SpriteTouch card1;
    public SpriteTouch card2;
    public SpriteTouch card3;
    public SpriteTouch card4;
    /// <summary>
    /// Built in Start in card1..card4 order, so the 1-based index passed to OnClickCard maps to
    /// cards[index - 1].
    /// </summary>
    private SpriteTouch[] cards;

    /// <summary>
    /// Local x that moveTarget slides to for each room index 0 to 3; its length sets the right-hand
    /// limit in ToRight.
    /// </summary>
    private static readonly float[] posX = { 0f, 7.48f, 15.24f, 22.82f };
    /// <summary>
    /// Static, so the value outlives this instance, but ShowGuide and ShowAllRoom both overwrite it
    /// when the scene starts.
    /// </summary>
    private static int mCurrentRoom = 0;

    public Transform ladyStoryRoot;
    public Transform uncleStoryRoot;
    public Transform girlStoryRoot;

    public Transform boyStoryRoot;


    public Image Mask;
    public Image DialogPanel;
    public Text DialogText;
    public SpriteRenderer Ghost;

    private int m_toCompleteId;
    private Armature mCurrentAnim;

    public static bool NeedGuide = false;
    /// <summary>
    /// Card chosen in OnClickCard; PrepareScene and OnUnlock turn its levelId into a 0-based
    /// patient index with levelId - 1.
    /// </summary>
    private PatientInfo mToUnlock;
    /// <summary>
    /// True while a line is being typed, which makes dialog taps not count toward the next line.
    /// </summary>
    private bool isPlaying;
    private Transform mCurrentRoot;
    /// <summary>
    /// Gates the arrows and the cards; cleared during the opening slides and from a card tap until
    /// BackToMap ends.
    /// </summary>
    private bool m_clickEnable = true;

    /// <summary>
    /// Dialog progress counter starting at 1; WaitingForClick(steps) plays once it exceeds steps,
    /// and BackToMap resets it for the next story.
    /// </summary>
    private int mCurrentStep = 1;

    protected override void Start()
    {
        DialogPanel.gameObject.SetActive(false);
        cards = new SpriteTouch[] { card1, card2, card3, card4 };

        leftButton.onClick.AddListener(ToLeft);
        rightButton.onClick.AddListener(ToRight);

        card1.onClick.AddListener(()=> OnClickCard(1));
        card2.onClick.AddListener(()=> OnClickCard(2));
        card3.onClick.AddListener(()=> OnClickCard(3));
        card4.onClick.AddListener(() => OnClickCard(4));

        // Each card pulses forever between its scale and 1.1, one second each way.
        cards[0].transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        cards[1].transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        cards[2].transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        cards[3].transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        // InitLevel only runs once preloading reports completion through this callback.
        PreLoadResourcesManager.Instance.StartPreLoad(() =>
        {
            InitLevel();
        });
    }

    private void Update()
    {
        // Hides whichever arrow would move past the ends of the strip: room 0 has no left arrow,
        // room 3 no right arrow.
        if (mCurrentRoom == 0)
        {
            leftButton.gameObject.SetActive(false);
            rightButton.gameObject.SetActive(true);
        }
        else if(mCurrentRoom == 3)
        {
            rightButton.gameObject.SetActive(false);
            leftButton.gameObject.SetActive(true);
        }
        else
        {
            leftButton.gameObject.SetActive(true);
            rightButton.gameObject.SetActive(true);
        }
    }

    protected override void InitLevel()
    {
        if(m_toCompleteId>0)
        {
            m_clickEnable = false;
        }

        AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/2. Map/111", true, true);


        Debug.Log("hahhaha    !!!");
        // A tap counts only when no line is typing; it then sets isPlaying at once, so further
        // taps before the next line starts and finishes are ignored.
        EventTriggerListener.Get(DialogText.gameObject).OnClick += (GameObject go, UnityEngine.EventSystems.PointerEventData data) =>
        {
            if (!isPlaying)
            {
                AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
                mCurrentStep++;
            }
            isPlaying = true;
        };
        base.InitLevel();


        if (NeedGuide)
        {
            StartCoroutine(ShowGuide());
        }
        else
        {
            StartCoroutine(ShowAllRoom());
        }


    }

    private IEnumerator ShowGuide()
    {
        m_clickEnable = false;
        // Starts at the room of the patient last played and slides one room right, clamped at room
        // 3; for example, index 1 snaps to 7.48 and then slides to 15.24.
        mCurrentRoom = GameData.Instance.CurrentPatientIndex;
        moveTarget.transform.SetLocalPosX(posX[mCurrentRoom]);
        yield return new WaitForSeconds(0.8f);
        mCurrentRoom++;
        if(mCurrentRoom > 3)
        {
            mCurrentRoom = 3;
        }
        yield return null;

        yield return moveTarget.DOLocalMoveX(posX[mCurrentRoom], 1f).WaitForCompletion();

        m_clickEnable = true;
        yield return null;
        NeedGuide = false;
    }

    private IEnumerator ShowAllRoom()
    {
        m_clickEnable = false;
        // Snaps to the last room and sweeps back to room 0 over three seconds, showing every room
        // before input opens.
        mCurrentRoom = 3;
        moveTarget.transform.SetLocalPosX(posX[mCurrentRoom]);
        yield return new WaitForSeconds(0.8f);
        mCurrentRoom = 0;
        yield return null;

        yield return moveTarget.DOLocalMoveX(posX[mCurrentRoom], 3f).WaitForCompletion();

        m_clickEnable = true;
    }

    private void ToLeft()
    {
        if(mCurrentRoom <= 0 || !m_clickEnable)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
        mCurrentRoom--;
        // Kills any slide still running on moveTarget, so rapid taps restart from the current spot
        // instead of stacking tweens.
        DOTween.Kill(moveTarget);
        moveTarget.DOLocalMoveX(posX[mCurrentRoom],0.5f).OnComplete(OnMoveComplete);
    }

    private void ToRight()
    {
        if (mCurrentRoom >= posX.Length-1 || !m_clickEnable)
        {
            return;
        }

        AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);

        mCurrentRoom++;
        DOTween.Kill(moveTarget);
        moveTarget.DOLocalMoveX(posX[mCurrentRoom],0.5f).OnComplete(OnMoveComplete);
    }

    private void OnMoveComplete()
    {
    }

    /// <summary>
    /// index is 1-based, matching the card fields.
    /// </summary>
    private void OnClickCard(int index)
    {
        if(!m_clickEnable)
        {
            return;
        }
        Debug.Log("clicked "+index);
        // Input stays locked from here until BackToMap finishes, so a second card cannot start
        // another story.
        m_clickEnable = false;
        PatientInfo info = cards[index - 1].GetComponent<PatientInfo>();
        info.levelId = index;

        if(info == null || info.levelId == 0)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
        mToUnlock = info;
        GoToLevel(info);

    }



    private void GoToLevel(PatientInfo levelInfo)
    {
        // Plays the doctor voice for this patient, chosen from the 0-based
        // SoundConfig.PatientNames, before the story starts.
        var path = "BKM1001/Audios/VO/Doctor/" + SoundConfig.PatientNames[levelInfo.levelId-1];
        AudioManager.Instance.PlaySoundEffect(path, 1f, 0f, true);
        
        selectLevel(levelInfo);

        GameObject circle = Instantiate(Resources.Load<GameObject>("5clickLevel"));
        // Parented with local values kept, then moved onto the card's world position so the marker
        // sits on the card.
        circle.transform.SetParent(levelInfo.transform, false);
        circle.transform.position = levelInfo.transform.position;
    }

    private void OnUnlock()
    {
        // Saves the unlock for this patient and clears isAdsBlocked, which releases the wait loop
        // in PrepareScene.
        UnlockManager.Instance.SaveUnlock(UnlockManager.UnLockTime.UnLockInTime,GameData.Instance.GetPaitentLockStateKey(mToUnlock.levelId-1));
        isAdsBlocked = false;
    }


    /// <summary>
    /// Starts true; PrepareScene waits while it is true whenever the chosen patient is locked.
    /// </summary>
    private bool isAdsBlocked = true;

    void selectLevel(PatientInfo levelInfo)
    {
        ToPatient(levelInfo.levelId);
        
    }

    private void ToPatient(int levelId)
    {
        PlayStory(levelId);
    }

    private void PlayStory(int storyIndex)
    {
        // Runs when a story finishes: stores the 0-based patient index, e.g. story 3 stores 2,
        // then loads the patient map scene.
        System.Action onStoryFinished = () =>
            {
                GameData.Instance.CurrentPatientIndex = storyIndex - 1;

                var sceneName = "BKM1001_PatientMapPage";

                MySceneManager.Instance.replaceSceneNoAds(sceneName, true, 1.5f, false);
            };

    
        // Each story index 1 to 4 gets its own music and coroutine; any other value starts
        // nothing.
        switch (storyIndex)
        {
            case 1:
                
                AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/3. Opening Animation/购物狂/Summer Party (Short)", true, true);
                StartCoroutine(PlayLadyStory(onStoryFinished));
                break;
            case 2:
                AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/3. Opening Animation/老爷爷/Jazz for Girl", true, true);
                StartCoroutine(PlayUncleStory(onStoryFinished));
                break;
            case 3:
                AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/3. Opening Animation/学生妹/Soft", true, true);
                StartCoroutine(PlayGirlStory(onStoryFinished));
                break;
            case 4:
                AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/3. Opening Animation/小男孩/Drama (Short)", true, true);
                StartCoroutine(PlayBoyStory(onStoryFinished));
                break;
        }
    }

    private IEnumerator PrepareScene(Transform root, string prefabPath)
    {
        mCurrentRoot = root;
        // The one-second pause lets the card voice and click marker play before the mask covers
        // the map.
        yield return new WaitForSeconds(1);
        yield return Mask.DOFade(1, 0.5f).WaitForCompletion();
        // Hides the arrows' parent and moves the camera to x 0 while the mask is opaque, so the
        // player never sees the swap.
        leftButton.transform.parent.gameObject.SetActive(false);
        root.gameObject.SetActive(true);
        Camera.main.transform.DOLocalMoveX(0, 0.1f);
        var prefab = BKM1001.Resources.Load<GameObject>(prefabPath);
        var go = GameObject.Instantiate(prefab);
        mCurrentAnim = go.GetComponent<Armature>();
        go.transform.SetParent(root);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        mCurrentAnim.animator.Play("stand");
        yield return Mask.DOFade(0, 0.5f).WaitForCompletion();

        // For a locked patient, shows the lock popup with quitPage as its exit and holds the story
        // until isAdsBlocked is cleared.
        if (UnlockManager.Instance.IsPatientLocked(mToUnlock.levelId-1))
        {
            SceneLockedController.Show(GameData.Instance.GetPaitentLockStateKey(mToUnlock.levelId-1), quitPage, () =>
            {
                isAdsBlocked = false;
            }, "TopCanvas");
            yield return new WaitForSeconds(0.5f);
            SceneLockedController.Instance.ShowVideoAlert(MiniShopController.ShopType.Tools);
            while (isAdsBlocked)
            {
                yield return null;
            }
        }

        EventHelper.sendEventByScene("story");

        // The dialog panel appears only after the scene and any lock check are done, so taps
        // cannot advance lines early.
        DialogPanel.gameObject.SetActive(true);
    }
    private IEnumerator BackToMap()
    { 
        mCurrentStep = 1;
        // Closes a lock popup left open if the player quit while the story was waiting on it.
        if (SceneLockedController.Instance)
        {
            SceneLockedController.Instance.Remove();
        }
        yield return Mask.DOFade(1, 0.5f).WaitForCompletion();
        yield return new WaitForSeconds(0.25f);
        AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/2. Map/111", true, true);
        leftButton.transform.parent.gameObject.SetActive(true);
        mCurrentRoot.gameObject.SetActive(false);
        DialogPanel.gameObject.SetActive(false);
        // Snaps the strip back to the room the player left, which the card's room still matches.
        moveTarget.transform.SetLocalPosX(posX[mCurrentRoom]);
        mCurrentRoot = null;
        // The armature is spawned one second into the story, so a quit before then has none.
        if (mCurrentAnim)
        {
            Destroy(mCurrentAnim.gameObject);
        }
        yield return Mask.DOFade(0, 0.5f).WaitForCompletion();
        m_clickEnable = true;
        // Restarts the pulse on the card that was tapped, since the player returns to the same
        // room; the pulse still running from before is killed first.
        cards[mCurrentRoom].transform.DOKill();
        cards[mCurrentRoom].transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);


    }


    protected override void quitPage()
    {
        var alert = ConfirmPopUpController.CreateAlert();
        string text = (mCurrentRoot != null) ? "Are you sure you want to return to the map page?" : "Are you sure you want to return to the home page?";
        alert.Show(text, result =>
        {
            if (result)
            {

                if (mCurrentRoot != null)
                {

                    // Stops the running story, including nested PrepareScene or WaitingForClick
                    // loops, so it cannot touch the dialog after BackToMap clears it.
                    StopAllCoroutines();
                    StartCoroutine(BackToMap());
                }
                else
                {
                    MySceneManager.Instance.replaceSceneNoAds("BKM1001_HomePage", true, 1f, true);
                }
            }
        });


    }

    /// <summary>
    /// Waits until mCurrentStep exceeds steps, then plays the voice and animation and types the
    /// text over duration seconds. With steps 0 the first line plays at once, since mCurrentStep
    /// starts at 1, and steps 1 needs one counted tap. toIdle false leaves the talk animation on
    /// its last pose instead of returning to stand.
    /// </summary>
    private IEnumerator WaitingForClick(int steps, string soundPath, string animName, float duration, string text, bool toIdle = true)
    {
        while(mCurrentStep <= steps)
        {
            yield return null;
        }
        // isPlaying is set here so taps during typing are ignored until the text finishes.
        DialogText.raycastTarget = true;
        isPlaying = true;
        AudioManager.Instance.PlaySoundEffect(soundPath, 1f, 0f, true);
        mCurrentAnim.animator.Play(animName);
        // Cleared first because DOText types from the current text toward the new text.
        DialogText.text = string.Empty;
        yield return null;
        yield return DialogText.DOText(text, duration).WaitForCompletion();
        if (toIdle)
            mCurrentAnim.animator.Play("stand");

        isPlaying = false;
    }


    private IEnumerator PlayLadyStory(System.Action onFinished)
    {
        yield return PrepareScene(ladyStoryRoot, "lady_story");

        var soundsRoot = "BKM1001/Audios/VO/lady/";
        yield return WaitingForClick(0, soundsRoot + SoundConfig.ladySounds[0], "talk1", 3.5f, SoundConfig.ladySoundTexts[0]);
        yield return WaitingForClick(1, soundsRoot + SoundConfig.ladySounds[1], "talk2", 2.5f, SoundConfig.ladySoundTexts[1]);
        yield return WaitingForClick(2, soundsRoot + SoundConfig.ladySounds[2], "talk3", 4.7f, SoundConfig.ladySoundTexts[2]);
        yield return WaitingForClick(3, soundsRoot + SoundConfig.ladySounds[3], "talk4", 2.5f, SoundConfig.ladySoundTexts[3]);
        yield return WaitingForClick(4, soundsRoot + SoundConfig.ladySounds[4], "talk5", 5.5f, SoundConfig.ladySoundTexts[4]);
        yield return WaitingForClick(5, soundsRoot + SoundConfig.ladySounds[5], "talk6", 3f, SoundConfig.ladySoundTexts[5]);
        yield return WaitingForClick(6, soundsRoot + SoundConfig.ladySounds[6], "talk7", 3.64f, SoundConfig.ladySoundTexts[6], false);

        // Freezes the character on the last line's pose for the half-second before the scene
        // change.
        mCurrentAnim.animator.enabled = false;

        yield return new WaitForSeconds(0.5f);
        if (onFinished != null)
        {
            onFinished();
        }
    }

    private IEnumerator PlayUncleStory(System.Action onFinished)
    {
        yield return PrepareScene(uncleStoryRoot, "uncle_story");

        var soundsRoot = "BKM1001/Audios/VO/uncle/";
        yield return WaitingForClick(0, soundsRoot + SoundConfig.uncleSounds[0], "talk1", 3.3f, SoundConfig.uncleSoundTexts[0]);
        yield return WaitingForClick(1, soundsRoot + SoundConfig.uncleSounds[1], "talk2", 4f, SoundConfig.uncleSoundTexts[1]);
        yield return WaitingForClick(2, soundsRoot + SoundConfig.uncleSounds[2], "talk3", 2.37f, SoundConfig.uncleSoundTexts[2]);
        yield return WaitingForClick(3, soundsRoot + SoundConfig.uncleSounds[3], "talk4", 4.05f, SoundConfig.uncleSoundTexts[3], false);
        yield return WaitingForClick(4, soundsRoot + SoundConfig.uncleSounds[4], "talk5", 5.7f, SoundConfig.uncleSoundTexts[4], false);

        mCurrentAnim.animator.enabled = false;

        yield return new WaitForSeconds(0.5f);
        if (onFinished != null)
        {
            onFinished();
        }
    }

    private IEnumerator PlayGirlStory(System.Action onFinished)
    {
        yield return PrepareScene(girlStoryRoot, "girl_story");
        yield return null;

        var soundsRoot = "BKM1001/Audios/VO/girl/";
        yield return WaitingForClick(0, soundsRoot + SoundConfig.girlSounds[0], "talk1", 2.03f, SoundConfig.girlSoundTexts[0]);
        yield return WaitingForClick(1, soundsRoot + SoundConfig.girlSounds[1], "talk2", 5, SoundConfig.girlSoundTexts[1]);
        yield return WaitingForClick(2, soundsRoot + SoundConfig.girlSounds[2], "talk3", 4.37f, SoundConfig.girlSoundTexts[2]);
        yield return WaitingForClick(3, soundsRoot + SoundConfig.girlSounds[3], "talk4", 5.5f, SoundConfig.girlSoundTexts[3], false);

        mCurrentAnim.animator.enabled = false;

        yield return new WaitForSeconds(0.5f);
        if (onFinished != null)
        {
            onFinished();
        }
    }

    private IEnumerator PlayBoyStory(System.Action onFinished)
    {
        yield return PrepareScene(boyStoryRoot, "boy_story");
        // The ghost appears only in this story, before the lines that include the scare animation.
        Ghost.gameObject.SetActive(true);

        var soundsRoot = "BKM1001/Audios/VO/boy/";
        yield return WaitingForClick(0, soundsRoot + SoundConfig.boySounds[0], "talk1", 2.03f, SoundConfig.boySoundTexts[0]);
        yield return WaitingForClick(1, soundsRoot + SoundConfig.boySounds[1], "talk2", 3.6f, SoundConfig.boySoundTexts[1]);
        yield return WaitingForClick(2, soundsRoot + SoundConfig.boySounds[2], "scare", 4.17f, SoundConfig.boySoundTexts[2]);
        yield return WaitingForClick(3, soundsRoot + SoundConfig.boySounds[3], "talk4", 2.6f, SoundConfig.boySoundTexts[3], false);

        // Only one frame passes before leaving, instead of the half-second the other stories wait.
        mCurrentAnim.animator.enabled = false;
        yield return null;
        if (onFinished != null)
        {
            onFinished();
        }
    }

    private void UnLockLevels()
    {
        // Messenger handler for the levels unlock event.
        GameData.Instance.SetAllLevelAvailable();
    }

    private void UnLockTools()
    {
       
        Debug.Log("unlock characters");
        // Drops any lock popup still on screen once tools are unlocked.
        if (SceneLockedController.Instance) SceneLockedController.Instance.Remove();
    }

    private void UnLockFull()
    {
        // Applies both unlocks for the full unlock event.
        UnLockTools();
        UnLockLevels();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Handlers are added on enable and removed on disable, so Messenger never calls a disabled
        // or destroyed controller.
        Messenger.AddListener("event_unlock_levels", UnLockLevels);
        Messenger.AddListener("event_unlock_tools", UnLockTools);
        Messenger.AddListener("event_unlock_full", UnLockFull);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("event_unlock_levels", UnLockLevels);
        Messenger.RemoveListener("event_unlock_tools", UnLockTools);
        Messenger.RemoveListener("event_unlock_full", UnLockFull);
    }
}
