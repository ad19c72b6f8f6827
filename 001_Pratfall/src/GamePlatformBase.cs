/*
 * Defines the default behavior that platform backends inherit: identity, startup and shutdown
 * hooks, save data, achievements, rich presence, user overlay, virtual keyboard and DLC checks.
 * Saving, loading, deleting, renaming and listing pass straight to SaveDataManager's async methods
 * and report through the delegates declared beside them. Init creates the data path first. Feature
 * queries default to unsupported. GetAchievement, GetAchievements, IsAchievementUnlocked and
 * ShowVirtualKeyboard still call onComplete, with default, null or false, so callers waiting on
 * them get an answer. Subclasses override only what their platform offers.
 */
using Godot;
using System.Collections.Generic;

public abstract class GamePlatformBase
{
    public abstract GamePlatformType GetPlatform();

    public abstract string GetPlatformName();

    public virtual bool Init()
    {
        // Overrides that skip base.Init also skip creating this data path.
        SaveDataManager.CreateDataPath();

        return true;
    }

    public virtual void Shutdown()
    {
    }

    /// <summary>
    /// PreSetup and Setup complete at once; a null onComplete is allowed.
    /// </summary>
    public virtual void PreSetup(System.Action onComplete)
    {
        onComplete?.Invoke();
    }

    public virtual void Setup(System.Action onComplete)
    {
        onComplete?.Invoke();
    }

    public virtual bool IsHandheld()
    {
        return false;
    }

    public delegate void DataSaved(SaveDataSaveResult saveResult);

    public virtual void SaveData(byte[] data, byte[] meta, StringName name, DataSaved onComplete)
    {
        SaveDataManager.SaveDataAsync(data, meta, name, onComplete);
    }

    public delegate void DataLoaded(SaveDataLoadResult result, byte[] data);

    public virtual void LoadData(StringName name, DataLoaded onComplete)
    {
        SaveDataManager.LoadDataAsync(name, onComplete);
    }

    /// <summary>
    /// By default this reads through the same LoadDataAsync call as LoadData, with the same name.
    /// </summary>
    public virtual void LoadMetaData(StringName name, DataLoaded onComplete)
    {
        SaveDataManager.LoadDataAsync(name, onComplete);
    }

    public delegate void DataDeleted(SaveDataDeleteResult result);

    public virtual void DeleteData(StringName name, DataDeleted onComplete)
    {
        SaveDataManager.DeleteDataAsync(name, onComplete);
    }

    public delegate void DataRenamed(SaveDataRenameResult result);

    public virtual void RenameData(StringName oldName, StringName newName, DataRenamed onComplete)
    {
        SaveDataManager.RenameDataAsync(oldName, newName, onComplete);
    }

    public delegate void DataFound(SaveDataGetResult result, List<StringName> saveDataNames);

    public virtual void GetSavedData(List<StringName> names, DataFound onComplete)
    {
        SaveDataManager.GetSavedData(names, onComplete);
    }

    public virtual string GetSavedDataPath()
    {
        return "user://save_data";
    }

    public virtual string GetUserDataPath()
    {
        return "user://user_data";
    }

    public virtual bool IsSupportingDirectFileAccess()
    {
        return false;
    }

    public virtual bool IsSupportingAchievements()
    {
        return false;
    }

    /// <summary>
    /// Does nothing and never calls onComplete, even when one is given.
    /// </summary>
    public virtual void UnlockAchievement(Achievement achievement, System.Action<bool> onComplete = null)
    {
    }

    /// <summary>
    /// Likewise does nothing and leaves onComplete uncalled.
    /// </summary>
    public virtual void UpdateAchievementProgress(Achievement achievement, int current, int max, System.Action<bool> onComplete = null)
    {
    }

    public virtual void GetAchievement(Achievement achievement, System.Action<AchievementStatus> onComplete)
    {
        onComplete?.Invoke(default);
    }

    public virtual void GetAchievements(System.Action<IReadOnlyList<AchievementStatus>> onComplete)
    {
        // Passes null rather than an empty list, so callers must check for null.
        onComplete?.Invoke(null);
    }
    
    public virtual void IsAchievementUnlocked(Achievement achievement, System.Action<bool> onComplete)
    {
        onComplete?.Invoke(false);
    }

    public virtual void ResetAchievements()
    {
    }

    public virtual bool IsSupportingRichPresence()
    {
        return false;
    }

    public virtual void SetRichPresence(string key, string value)
    {
    }

    public virtual void ClearRichPresence()
    {
    }

    public virtual string GetUserName()
    {
        // An empty string stands for a platform with no user name.
        return string.Empty;
    }

    public virtual bool IsSupportingFriendsList()
    {
        return false;
    }

    public virtual bool IsSupportingUserOverlay()
    {
        return false;
    }

    /// <summary>
    /// Shows the platform's profile page of the user; only called where IsSupportingUserOverlay is
    /// true.
    /// </summary>
    public virtual void ShowUserOverlay(GamePlatformUser user)
    {
    }

    public virtual bool IsSupportingVirtualKeyboard()
    {
        return false;
    }

    /// <summary>
    /// onComplete gets the entered text, or null when the keyboard was cancelled or there is none.
    /// </summary>
    public virtual void ShowVirtualKeyboard(string description, string existingText, int maxLength, System.Action<string> onComplete)
    {
        onComplete?.Invoke(null);
    }

    public virtual bool IsDlcAvailable(DlcConfig dlc)
    {
        // By default no DLC is reported as available.
        return false;
    }
}
