using UnityEngine;

/// <summary>
/// Lock rules. The first patient and each patient's first level are free. Any other patient or
/// level is open once its lock key was saved with SaveUnlock, or once its pack (Iapid_Tools for
/// patients, Iapid_Levels for levels) or the full pack is reported paid by the store.
/// </summary>
public class UnlockManager : UnityToolbag.Singleton.Singleton<UnlockManager>
{
    public enum UnLockTime
    {
        UnLockInTime,
        UnLockForever,
    }

    // Prefixes of the lock keys built by GameData.GetPaitentLockStateKey / GetLevelLockStateKey.
    private const string PatientKeyPrefix = "Content_Lock_";
    private const string LevelKeyPrefix = "LOCKSTATE_";

    private UnlockManager()
    {
    }

    public bool IsAdsUnlocked
    {
        get { return PluginManager.Instance.IsPurchased(AppConfigs.Iapid_Ads); }
    }

    public bool IsFullUnlocked
    {
        get { return PluginManager.Instance.IsPurchased(AppConfigs.Iapid_Full); }
    }

    /// <summary>
    /// levelId is 1-based and belongs to the current patient and mode.
    /// </summary>
    public bool IsLevelLocked(int levelId)
    {
        if (levelId <= 1)
        {
            return false;
        }
        return !IsKeyUnlocked(GameData.Instance.GetLevelLockStateKey(levelId));
    }

    /// <summary>
    /// patientIndex is 0-based.
    /// </summary>
    public bool IsPatientLocked(int patientIndex)
    {
        if (patientIndex <= 0)
        {
            return false;
        }
        return !IsKeyUnlocked(GameData.Instance.GetPaitentLockStateKey(patientIndex));
    }

    /// <summary>
    /// A key is open when it was saved, or when the pack its prefix belongs to or the full pack
    /// is paid.
    /// </summary>
    public bool IsKeyUnlocked(string lockKey)
    {
        if (string.IsNullOrEmpty(lockKey))
        {
            return false;
        }
        if (PlayerPrefs.GetInt(lockKey, 0) > 0 || IsFullUnlocked)
        {
            return true;
        }
        if (lockKey.StartsWith(PatientKeyPrefix))
        {
            return PluginManager.Instance.IsPurchased(AppConfigs.Iapid_Tools);
        }
        if (lockKey.StartsWith(LevelKeyPrefix))
        {
            return PluginManager.Instance.IsPurchased(AppConfigs.Iapid_Levels);
        }
        return false;
    }

    /// <summary>
    /// Stores the unlock of a key. Both kinds are kept for good.
    /// </summary>
    public void SaveUnlock(UnLockTime time, string lockKey)
    {
        if (string.IsNullOrEmpty(lockKey))
        {
            return;
        }
        PlayerPrefs.SetInt(lockKey, 1);
        PlayerPrefs.Save();
    }
}
