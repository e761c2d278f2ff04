/*
 * Runs one level: after resource preload it checks the level lock, then collects the tools on the
 * tool tray, pops the tray and counts distinct tool completions reported through
 * "event_tool_done". When the finished count equals the total, level completion runs 2.5s later:
 * effects play, tools are notified, progress is recorded and the present popup opens. It also
 * plays scripted dialogue from storyTalk in a coroutine with an optional skip button, sets time
 * scale to zero while banner ads show, and returns to the map scene. Subclasses hook in by
 * overriding InitLevel, StartGame, onToolDone, levelDone and the other virtual members.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityToolbag;
using UnityEngine.UI;

public class UIController : BaseLoad
{
    /// <summary>
    /// One dialogue line: wait delayTime, show the line, then hold it for talkTime seconds; side
    /// None plays only the sound.
    /// </summary>
    protected class StoryAnimationTalk
    {
        public enum Side { None, Left, Right };

        public Side side = Side.None;
        public string info;
        public string soundUrl;
        public Sprite avatar;
        public Sprite name;
        public float delayTime;
        public float talkTime;
        /// <summary>
        /// Sound-only form; info, avatar and name stay null and side is None.
        /// </summary>
        public StoryAnimationTalk(string soundUrl, float delayTime, float talkTime)
        {
            side = Side.None;
            this.soundUrl = soundUrl;
            this.delayTime = delayTime;
            this.talkTime = talkTime;
        }
        public StoryAnimationTalk(Side side, string info, string soundUrl, Sprite avatar, Sprite name, float delayTime, float talkTime)
        {
            this.side = side;
            this.info = info;
            this.soundUrl = soundUrl;
            this.avatar = avatar;
            this.name = name;
            this.delayTime = delayTime;
            this.talkTime = talkTime;
        }

    }

    public ToolsPlate toolsPlate;
    public PublicBtnListController publicBtnListController;
    public Transform moreGames;
    /// <summary>
    /// When true, the lock check runs before the level is initialized.
    /// </summary>
    public bool isLockLevel;

    private const string EVENT_LEVEL_DONE = "event_level_done";
    private int m_toolsFinishedCount;
    private int m_toolsTotalCount;
    private bool m_isLevelDone;
    private bool m_isLevelFailed;
    /// <summary>
    /// Static, so the count survives scene loads; levelDone adds one per completed level.
    /// </summary>
    private static int m_levelFinishCount = 0;
    private Coroutine m_storyTalk;

    /// <summary>
    /// Each entry is one batch passed to AddTools; lookups scan every batch.
    /// </summary>
    private List<BaseTool[]> m_toolsList = new List<BaseTool[]>();

    public List<BaseTool[]> toolsList
    {
        get { return m_toolsList; }
    }

    /// <summary>
    /// Keyed by toolName, so a name counts as finished at most once.
    /// </summary>
    protected Dictionary<string, bool> m_toolsFinishedDic = new Dictionary<string, bool>();
    public Dictionary<string, bool> toolsFinishedDic
    {
        get { return m_toolsFinishedDic; }
    }

    public int toolsFinishedCount { get { return m_toolsFinishedCount; } protected set { m_toolsFinishedCount = value; } }
    public int toolsTotalCount { get { return m_toolsTotalCount; } protected set { m_toolsTotalCount = value; } }

    public bool isLevelDone { get { return m_isLevelDone; } protected set { m_isLevelDone = value; } }
    public bool isLevelFailed { get { return m_isLevelFailed; } }

    /// <summary>
    /// Found by scene path on every access.
    /// </summary>
    public Transform uiCanvas { get { return GameObject.Find("Level/CanvasUI").transform; } }

    public static int LevelFinishCount
    { get { return m_levelFinishCount; } }

    protected List<StoryAnimationTalk> storyTalk = new List<StoryAnimationTalk>();

    /// <summary>
    /// Paired with OnDisable so message listeners and ad handlers do not pile up over enable
    /// cycles.
    /// </summary>
    protected virtual void OnEnable()
    {
        Messenger.AddListener<BaseTool>("event_tool_done", onToolDone);
        Messenger.AddListener(UIController.EVENT_LEVEL_DONE, OnLevelDone);
        Messenger.AddListener("event_ui_disappear_effect", OnUIDisAppear);
        PluginManager.Instance.OnAdsShowHandler += OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemove;
    }
    protected virtual void OnDisable()
    {
        Messenger.RemoveListener<BaseTool>("event_tool_done", onToolDone);
        Messenger.RemoveListener(UIController.EVENT_LEVEL_DONE, OnLevelDone);
        Messenger.RemoveListener("event_ui_disappear_effect", OnUIDisAppear);
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemove;
    }
    private string m_bookSoundId = string.Empty;
    private void OnAdsShow(AdType adType)
    {
        if (adType == AdType.Banner)
        {
            // With time scale at zero, scaled-time waits such as WaitForSeconds and the StayTool
            // timer stop until the banner is removed.
            Time.timeScale = 0.0f;
        }
    }
    private void OnAdsRemove(AdType adType)
    {
        if (adType == AdType.Banner)
        {
            Time.timeScale = 1.0f;
        }
    }

    protected virtual void Start()
    {
        // Level setup waits for the preload callback.
        PreLoadResourcesManager.Instance.StartPreLoad(() =>
        {
            CheckLevelLock();
        });
    }
    private void CheckLevelLock()
    {
        if (isLockLevel && UnlockManager.Instance.IsLevelLocked(GameData.Instance.CurrentPlayingLevel))
        {
            // InitLevel is handed to the lock screen as a callback rather than called here.
            SceneLockedController.Show(GameData.Instance.GetLevelLockStateKey(GameData.Instance.CurrentPlayingLevel), quitPage, InitLevel);
            SceneLockedController.Instance.ShowVideoAlert(MiniShopController.ShopType.Levels);
        }
        else
        {
            InitLevel();
        }
    }

    protected virtual void InitLevel()
    {
        if (toolsPlate != null)
        {
            toolsPlate.OnPopTools += OnShowTools;
            initTools();
        }
        if (publicBtnListController != null)
        {
            publicBtnListController.OnQuit += quitPage;
        }
        StartGame();
    }

    protected virtual void quitPage()
    {
        ConfirmPopUpController confirmPopUpController = ConfirmPopUpController.CreateAlert();
        confirmPopUpController.Show("Are you sure you want to return to the map page?", (result) =>
        {
            if (result)
            {
                backToMap(false);
            }
        });
    }

    protected virtual void OnShowTools() { }
    protected void initTools()
    {
        BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
        AddTools(tools);
        // Only active children are found by the default GetComponentsInChildren; AddTools does not
        // change the total, so this line is what counts the tray's tools.
        m_toolsTotalCount += tools.Length;
    }

    protected void AddTools(BaseTool[] tools)
    {
        foreach (BaseTool tool in tools)
        {
            tool.toolEnableCheckHandler += checkToolsEnable;
            lockTool(tool, MiniShopController.ShopType.Levels);
        }
        m_toolsList.Add(tools);
        // The checklist is rebuilt from the whole list 0.1s later; each AddTools call schedules
        // another rebuild.
        Invoke("InitCheckList", 0.1f);
    }

    void InitCheckList()
    {
        publicBtnListController.InitCheckList(m_toolsList);
    }

    /// <summary>
    /// Handed to every added tool as its enable check; the base version allows all tools.
    /// </summary>
    public virtual bool checkToolsEnable(BaseTool tool)
    {
        return true;
    }
    public virtual void StartGame()
    {
        if (toolsPlate != null)
        {
            toolsPlate.PopTools();
        }
    }

    protected void PlayStoryTalk(bool isShowNextBtn, System.Action onFinish)
    {
        m_storyTalk = StartCoroutine(doPlayStoryTalk(isShowNextBtn, onFinish));
    }
    /// <summary>
    /// For each line: wait, show it by side, hold it, then hide it unless it is the last line, so
    /// the last line stays up while the next button shows.
    /// </summary>
    IEnumerator doPlayStoryTalk(bool isShowNextBtn, System.Action onFinish)
    {
        var talkController = TalkUIController.Create();
        for (int i = 0; i < storyTalk.Count; i++)
        {
            var talk = storyTalk[i];
            yield return new WaitForSeconds(talk.delayTime);
            if (talk.side == StoryAnimationTalk.Side.Left)
                talkController.ShowLeft(talk.info, talk.soundUrl, talk.avatar, talk.name);
            else if (talk.side == StoryAnimationTalk.Side.Right)
                talkController.ShowRight(talk.info, talk.soundUrl, talk.avatar, talk.name);
            else
                talkController.ShowNone(talk.soundUrl);

            yield return new WaitForSeconds(talk.talkTime);

            if (talk.side != StoryAnimationTalk.Side.None && (i < storyTalk.Count - 1))
                talkController.Hide();
        }
        yield return new WaitForSeconds(0.5f);
        // With the next button, onFinish runs when it is pressed and the talk UI is kept;
        // otherwise onFinish runs now and the UI is destroyed. storyTalk is cleared either way,
        // ready for the next sequence.
        if (isShowNextBtn)
        {
            if (onFinish != null)
                talkController.onNext += onFinish;
            talkController.ShowNextBtn();
        }
        else
        {
            if (onFinish != null)
                onFinish();
            if (TalkUIController.instance != null)
                TalkUIController.instance = null;
            Destroy(talkController.gameObject);
        }
        storyTalk.Clear();
    }

    void SkipStoryTalk(System.Action onFinish)
    {
        // Stops only the story, so a pending delayed level done still runs.
        if (m_storyTalk != null)
            StopCoroutine(m_storyTalk);
        // The skip is sent to the talk UI from TalkUIController.Create even when no story
        // coroutine was started.
        var talkController = TalkUIController.Create();
        talkController.SkipTalk();
        storyTalk.Clear();
        if (onFinish != null)
            onFinish();
    }

    protected void ShowSkip(System.Action onSkip)
    {
        publicBtnListController.ShowSkip();
        if (moreGames != null)
            moreGames.gameObject.SetActive(false);

        //Prevent many times calling
        publicBtnListController.ClearSkipAction();
        // The skip handler also restores the more-games button that ShowSkip hid.
        publicBtnListController.OnSkip += () =>
            {
                SkipStoryTalk(onSkip);
                if (moreGames != null)
                    moreGames.gameObject.SetActive(true);
            };
    }

    protected void HideSkip()
    {
        publicBtnListController.HideSkip();
        if (moreGames != null)
            moreGames.gameObject.SetActive(true);
    }

    /// <summary>
    /// Any listening controller runs levelDone at once, with no delay.
    /// </summary>
    public static void setLevelDone()
    {
        Messenger.DispatchEvent(UIController.EVENT_LEVEL_DONE);
    }

    /// <summary>
    /// Resets flags, finished names and each tool's status and removes the finish particles; the
    /// total and the static finish count are left as they are.
    /// </summary>
    public virtual void replay()
    {
        m_isLevelFailed = false;
        m_isLevelDone = false;
        m_toolsFinishedDic.Clear();
        m_toolsFinishedCount = 0;
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                tool.ResetStatus();
            }
        }
        GameObject levelDonePar = GameObject.Find("Level/CanvasUI/particles_finishlevel");
        if (levelDonePar != null)
        {
            GameObject.Destroy(levelDonePar);
        }
    }

    protected virtual void onToolDone(BaseTool tool)
    {
        // Only tools registered through AddTools count; break leaves only the inner loop, so the
        // scan carries on over later batches.
        bool isLegalTool = false;
        foreach (BaseTool[] tools in m_toolsList)
        {
            for (int i = 0; i < tools.Length; i++)
            {
                if (tools[i] == tool)
                {
                    isLegalTool = true;
                    break;
                }
            }
        }
        if (!isLegalTool)
        {
            return;
        }
        string toolName = tool.toolName;
        if (isToolFinished(toolName))
        {
            return;
        }
        Debug.Log("toolDone-------------------->" + toolName);
        m_toolsFinishedDic[toolName] = true;
        m_toolsFinishedCount++;
        Debug.Log(m_toolsFinishedCount + " / " + toolsTotalCount);
        publicBtnListController.UpdateCheckList(toolName, true);
        // Example: with 3 tools, the third distinct name makes the count 3, equal to the total,
        // and levelDone is scheduled 2.5s later.
        if (m_toolsFinishedCount == m_toolsTotalCount)
        {
            delayLevelDone(2.5f);
        }
    }

    protected void showToolParticles(Vector3 pos)
    {
        // SetParent with false keeps local values, so the world position is set afterwards.
        GameObject pre = Instantiate(Resources.Load<GameObject>("1toolstar"));
        pre.transform.SetParent(GameObject.Find("Level/CanvasUI").transform, false);
        pre.transform.position = pos;
    }

    public bool isToolFinished(string toolName)
    {
        if (m_toolsFinishedDic.ContainsKey(toolName) && m_toolsFinishedDic[toolName])
        {
            return true;
        }
        return false;
    }

    private void OnLevelDone()
    {
        levelDone();
    }

    public void delayLevelDone(float delay)
    {
        StartCoroutine(doDelayLevelDone(delay));
    }
    /// <summary>
    /// Delays under 0.001 finish in the same call without yielding.
    /// </summary>
    IEnumerator doDelayLevelDone(float delay)
    {
        if (delay < 0.001f)
        {
            levelDone();
        }
        else
        {
            yield return new WaitForSeconds(delay);
            levelDone();
        }
    }
    public virtual void levelDone()
    {
        // The guard makes the message path and the delayed path run the completion only once until
        // replay clears it.
        if (!m_isLevelDone)
        {
            AudioManager.Instance.PlaySoundEffect("UI/magicfinish", 1f, 1);
            m_isLevelDone = true;
            ToolsOnLevelDone();
            GameData.Instance.SetCurrentPatientAvailableLevel();

            GameObject levelDonepre = Instantiate(Resources.Load<GameObject>("2levefinish"));
            levelDonepre.transform.SetParent(GameObject.Find("Level/CanvasUI").transform, false);
            levelDonepre.transform.localPosition = Vector3.zero;

            m_levelFinishCount++;
            ShowLevelPresentView();
        }
    }

    private void ShowLevelPresentView()
    {
        var levelDonePop = BasePopUp.Show<PresentView>("PresentView");
        levelDonePop.uiController = this;
    }

    /// <summary>
    /// Always loads the map scene after a 1-second delay through gotoMap.
    /// </summary>
    public void backToMap(bool goNext = false)
    {
        gotoMap(1);
    }

    /// <summary>
    /// The fail sound plays once until replay clears the flag.
    /// </summary>
    public virtual void levelFailed()
    {
        if (!m_isLevelFailed)
        {
            AudioManager.Instance.PlaySoundEffect("UI/Menu_FailError09", 1f, 0);
            m_isLevelFailed = true;
        }
    }

    public void ToolsOnLevelDone()
    {
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                tool.OnLevelDone();
            }
        }
    }
    /// <summary>
    /// Returns the first tool with a matching name across all batches, or null when none matches.
    /// </summary>
    public BaseTool getTool(string toolName)
    {
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                if (tool.toolName.Equals(toolName))
                {
                    return tool;
                }
            }
        }
        return null;
    }

    protected void showBook(int levelId, string bookSound, float soundTime, float delay)
    {
        if (levelId < 1)
        {
            return;
        }
        StartCoroutine(doShowBook(levelId, bookSound, soundTime, delay));
    }
    IEnumerator doShowBook(int levelId, string bookSound, float soundTime, float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    private void gotoMap(float delay)
    {
        // Disabling the component runs OnDisable, so tool and level messages are no longer handled
        // during the scene change.
        enabled = false;
        MySceneManager.Instance.replaceSceneNoAds("BKM1001_PatientMapPage", true, delay, true);
    }

    private void OnUIDisAppear()
    {
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
    }

    #region lock tool functions
    private void lockTool(BaseTool tool, MiniShopController.ShopType shopType)
    {
        tool.lockTool(shopType);
    }

    /// <summary>
    /// Spawns the unlock effect under /GameLayer at the lock icon's world position.
    /// </summary>
    private void Unlocked(LockIcon lockIcon)
    {
        GameObject pre = Instantiate(Resources.Load<GameObject>("17unlock"));
        pre.transform.SetParent(GameObject.Find("/GameLayer").transform, false);
        pre.transform.position = lockIcon.transform.position;
    }

    #endregion
}
