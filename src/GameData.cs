/*
 * Keeps one shared game state as a singleton. It holds per-session values (heart rate, the level
 * being played, the selected patient) and progress saved in PlayerPrefs. Saved keys are built from
 * the patient's name, the difficulty (_HARD or _EASY) and a level id. Because of that, each
 * patient and mode has separate unlock, finished and hard-mode records. Most public members work
 * on CurrentPatientIndex and IsInHardMode, so set the patient before reading or writing progress.
 * Hard mode counts only once that patient's hard mode is unlocked.
 */
using System;
using UnityToolbag;
using UnityEngine;

public class GameData : UnityToolbag.Singleton.Singleton<GameData>
{
    /// <summary>
    /// Patient order defines patient indexes 0 to 3; BGs lists four background paths in the same
    /// order.
    /// </summary>
    public static string[] PatientName = new string[]
    {
        "lady", "uncle", "girl", "boy"
    };
    public static readonly string[] BGs = new string[]
    {
        "PELVITOR1001/bg/bg_lady.jpg",
        "PELVITOR1001/bg/bg_uncle.jpg",
        "PELVITOR1001/bg/bg_girl.jpg",
        "PELVITOR1001/bg/bg_boy.jpg"
    };
    /// <summary>
    /// Five surgery scenes. Their count sets MaxLevelNum and the highest available level, and level
    /// ids run from 1 to 5.
    /// </summary>
    public static readonly string[] SurgeryScenes = new string[]
    {
        "PELVITOR1001_Surgery1",
        "PELVITOR1001_Surgery2",
        "PELVITOR1001_Surgery3",
        "PELVITOR1001_Surgery4",
        "PELVITOR1001_Surgery5",
    };

    /// <summary>
    /// PlayerPrefs key for the first-run flag; a stored 0, or no value, means first run.
    /// </summary>
    private const string FirstRunKey = "okddf45fg12xc1v5g2asd2df3bg1cxv3asd1asdc";
    private const string HardModeKey = "IsHardMode";
    private const string HardModeUnlock = "IsHardModeUnlock";
    private const string AudioSwitchKey = "r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv";

    /// <summary>
    /// Per-second heart-rate drop, chosen by CurretHeartRateDrop: 1 in easy, 2 in hard.
    /// </summary>
    private const int HEART_RATE_DROP_PER_SECOND_EASY = 1;
    private const int HEART_RATE_DROP_PER_SECOND_HARD = 2;

    /// <summary>
    /// Starting surgery time, chosen by MAX_LEFT_TIME: 180 in easy, 120 in hard.
    /// </summary>
    private const int SURGERY_LEFT_TIME_EASY = 180;
    private const int SURGERY_LEFT_TIME_HARD = 120;


    public const int INJECT_RECOVERY_HEART_BEATS = 40;

    private int mCurrentBPM;

    private int mCurrentPlayingLevel = 1;
    /// <summary>
    /// Clamped to 0..200, so setting 230 stores 200 and setting -5 stores 0.
    /// </summary>
    public int CurrentHeartRate
    {
        get { return mCurrentBPM; }
        set
        {
            if (value < 0)
                mCurrentBPM = 0;
            else if (value > 200)
                mCurrentBPM = 200;
            else
                mCurrentBPM = value;
        }
    }

    public int MaxLevelNum
    {
        get { return SurgeryScenes.Length; }
    }

    public int CurretHeartRateDrop
    {
        get { return (IsInHardMode ? HEART_RATE_DROP_PER_SECOND_HARD : HEART_RATE_DROP_PER_SECOND_EASY); }
    }

    public int MAX_LEFT_TIME
    {
        get { return IsInHardMode ? SURGERY_LEFT_TIME_HARD : SURGERY_LEFT_TIME_EASY; }
    }

    public int CurrentPlayingLevel
    {
        get { return mCurrentPlayingLevel; }
        set { mCurrentPlayingLevel = value; }
    }

    int mCurrentPatientIndex = 0;
    /// <summary>
    /// Wraps by the patient count, so setting 5 selects index 1 ("uncle").
    /// </summary>
    public int CurrentPatientIndex
    {
        get { return mCurrentPatientIndex; }
        set
        {
            mCurrentPatientIndex = value % PatientName.Length;
            Debug.Log("mCurrent Patient -->" + mCurrentPatientIndex);
        }
    }

    public string CurrentPatientName
    {
        get { return GetPatientName(CurrentPatientIndex); }
    }

    private string GetPatientName(int index)
    {
        return PatientName[index];
    }

    private string GetHardModeKey(int patientIndex)
    {
        return HardModeKey + "_" + GetPatientName(patientIndex);
    }

    private string GetHardModeUnlockKey(int patientIndex)
    {
        return HardModeUnlock + "_" + GetPatientName(patientIndex);
    }

    private GameData()
    {
    }

    public event Action<bool> OnHardModeChange;
    public event Action OnHardModeUnlock;

    /// <summary>
    /// Example: patient 1, hard mode, level 3 gives "LOCKSTATE_uncle_HARD_Level3".
    /// </summary>
    private string GetLevelLockStateKey(int patientIndex, bool isHard, int levelId)
    {
        return "LOCKSTATE_" + GetPatientName(patientIndex) + (isHard ? "_HARD" : "_EASY") + "_Level" + levelId;
    }

    public string GetLevelLockStateKey(int levelId)
    {
        return GetLevelLockStateKey(CurrentPatientIndex, IsInHardMode, levelId);
    }

    private string GetLevelAvailableKey(int patientIndex, bool isHard)
    {
        return "AVAILABLE_" + GetPatientName(patientIndex) + (isHard ? "_HARD" : "_EASY") + "_Level";
    }

    /// <summary>
    /// Highest level a patient may play in a mode; it defaults to 1 when nothing is saved, so level
    /// 1 is always open.
    /// </summary>
    public int GetLevelAvailable(int patientIndex, bool isHard)
    {
        return PlayerPrefs.GetInt(GetLevelAvailableKey(patientIndex, isHard), 1);
    }

    public int GetCurrentPatientAvailableLevel()
    {
        return GetLevelAvailable(CurrentPatientIndex, IsInHardMode);
    }

    public void SetCurrentPatientAvailableLevel()
    {
        SetPatientAvailableLevel(CurrentPatientIndex);
    }

    /// <summary>
    /// Raises the saved available level to the next level after mCurrentPlayingLevel and never
    /// lowers it. With 2 available and level 3 just played, 4 is saved. With 4 available and level
    /// 1 played, 2 &lt; 4, so nothing changes. Once the value equals the scene count (5), it is
    /// left as is. Difficulty comes from IsInHardMode, which reads the current patient's setting.
    /// </summary>
    public void SetPatientAvailableLevel(int patientIndex)
    {

        int availableLevel = GetLevelAvailable(patientIndex, IsInHardMode);
        if (mCurrentPlayingLevel + 1 < availableLevel || availableLevel == SurgeryScenes.Length)
            return;
        PlayerPrefs.SetInt(GetLevelAvailableKey(patientIndex, IsInHardMode), mCurrentPlayingLevel + 1);
    }

    /// <summary>
    /// Opens all five levels for this patient in the current patient's difficulty only.
    /// </summary>
    public void SetPatientAllLevelAvailable(int patientIndex)
    {
        PlayerPrefs.SetInt(GetLevelAvailableKey(patientIndex, IsInHardMode), SurgeryScenes.Length);
    }

    /// <summary>
    /// Applies SetPatientAllLevelAvailable to each of the four patients.
    /// </summary>
    public void SetAllLevelAvailable()
    {
        for (int i = 0; i < PatientName.Length; i++)
        {
            SetPatientAllLevelAvailable(i);
        }
    }

    private string GetLevelFinishedKey(int patientIndex, bool isHard, int levelId)
    {
        return "Finished_" + GetPatientName(patientIndex) + (isHard ? "_HARD" : "_EASY") + "_Level" + levelId;
    }

    public string GetCurrentPatientLevelKey(int levelId, bool isHard)
    {
        return GetLevelFinishedKey(CurrentPatientIndex, isHard, levelId);
    }

    public bool GetIsCurrentPatientCurrentHardModeLevelFinished(int levelId)
    {
        return GetIsCurrentPatientLevelFinished(levelId, IsInHardMode);
    }

    public bool GetIsCurrentPatientLevelFinished(int levelId, bool isHard)
    {
        // A level counts as finished when its saved value is above 0; the default is 0.
        return PlayerPrefs.GetInt(GetCurrentPatientLevelKey(levelId, isHard), 0) > 0;
    }

    public void SetIsCurrentPatientLevelFinished(int levelId)
    {
        PlayerPrefs.SetInt(GetCurrentPatientLevelKey(levelId, IsInHardMode), 1);
    }

    /// <summary>
    /// Checks levels 1 to 5 of the current patient in easy mode; once one is false, &amp;&amp;
    /// stops further PlayerPrefs reads.
    /// </summary>
    public bool IsAllEasyLevelFinished
    {
        get
        {
            bool result = true;

            for (int i = 0; i < SurgeryScenes.Length; i++)
            {
                result = result && (GetIsCurrentPatientLevelFinished(i + 1, false));
            }

            return result;
        }
    }

    public bool IsAllHardLevelFinished
    {
        get
        {
            bool result = true;

            for (int i = 0; i < SurgeryScenes.Length; i++)
            {
                result = result && (GetIsCurrentPatientLevelFinished(i + 1, true));
            }

            return result;
        }
    }

    /// <summary>
    /// Same check as the two above, for whichever mode is active.
    /// </summary>
    public bool IsAllLevelFinished
    {
        get
        {
            bool result = true;

            for (int i = 0; i < SurgeryScenes.Length; i++)
            {
                result = result && (GetIsCurrentPatientLevelFinished(i + 1, IsInHardMode));
            }

            return result;
        }
    }

    public string GetPaitentLockStateKey(int patientIndex)
    {
        return "Content_Lock_" + GetPatientName(patientIndex);
    }

    /// <summary>
    /// Reads false while hard mode is locked, whatever flag is saved. The setter writes the flag
    /// even when locked and always raises OnHardModeChange with the new value.
    /// </summary>
    public bool IsInHardMode
    {
        get
        {
            if (!IsHardModeUnlocked)
                return false;
            return PlayerPrefs.GetInt(GetHardModeKey(CurrentPatientIndex), 0) > 0;
        }
        set
        {
            PlayerPrefs.SetInt(GetHardModeKey(CurrentPatientIndex), (value ? 1 : 0));
            if (OnHardModeChange != null) OnHardModeChange(value);
        }
    }

    /// <summary>
    /// OnHardModeUnlock fires only when true is written, not on relock.
    /// </summary>
    public bool IsHardModeUnlocked
    {
        get
        {
            return PlayerPrefs.GetInt(GetHardModeUnlockKey(CurrentPatientIndex), 0) > 0;
        }
        set
        {
            PlayerPrefs.SetInt(GetHardModeUnlockKey(CurrentPatientIndex), (value ? 1 : 0));
            if (OnHardModeUnlock != null && value) OnHardModeUnlock();
        }
    }

    /// <summary>
    /// True only after initGameData in this session; isFirstRun reads the saved flag instead.
    /// </summary>
    private bool m_FirstRunApp;

    public bool FirstRunApp
    {
        get { return m_FirstRunApp; }
    }


    public bool isFirstRun()
    {
        return PlayerPrefs.GetInt(FirstRunKey, 0) == 0 ? true : false;
    }

    /// <summary>
    /// Encoding is inverted: first=true writes 0 and first=false writes 1. Save is called so the
    /// flag persists right away.
    /// </summary>
    public void setFirstRun(bool first)
    {
        PlayerPrefs.SetInt(FirstRunKey, first ? 0 : 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Marks this session as the first run, then saves "not first" so isFirstRun returns false from
    /// now on.
    /// </summary>
    public void initGameData()
    {
        m_FirstRunApp = true;
        setFirstRun(false);
    }


    /// <summary>
    /// Kept for the session only and never saved.
    /// </summary>
    private bool mIsHintAgain = true;
    public bool IsHintAgain
    {
        get { return mIsHintAgain; }
        set { mIsHintAgain = value; }
    }
}
