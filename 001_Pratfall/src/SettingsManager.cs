using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Godot;

[JsonSourceGenerationOptions(WriteIndented = true)]
[JsonSerializable(typeof(GameSettings))]
internal partial class SettingsSourceGenerationContext : JsonSerializerContext;

/// <summary>
/// Keeps the player's settings in one JSON file in the user data folder: LoadSettings reads it (or
/// creates the defaults) and applies it, SaveSettings writes Current back.
/// </summary>
public static class SettingsManager
{
    private const string SettingsFileName = "settings.json";

    private static JobHandle _saveJob;
    private static bool _isSaveScheduled;

    public static GameSettings Current { get; private set; }

    /// <summary>
    /// The game window the video settings are applied to.
    /// </summary>
    public static Window Window { get; private set; }

    /// <summary>
    /// Set by Setup to the file in the platform's user data folder.
    /// </summary>
    public static string SettingsFilePath { get; set; }

    /// <summary>
    /// Runs after every write of the settings file, so listeners pick up changed values.
    /// </summary>
    public static event Action OnSettingsSaved;

    public static void Setup(Window window)
    {
        Window = window;
        SettingsFilePath = Path.Combine(ProjectSettings.GlobalizePath(Game.Platform.GetUserDataPath()), SettingsFileName);
    }

    /// <summary>
    /// Reads the settings file into Current and applies every part, then calls onComplete with
    /// whether the file was loaded or the settings were newly created.
    /// </summary>
    public static void LoadSettings(bool saveIfCreated, Action<GameSettings, SettingsFileType> onComplete)
    {
        SettingsFileType settingsFileType = ReadSettingsFile(saveIfCreated);

        Current.Audio.Apply(isInitialApply: true);
        Current.Video.Apply(isInitialApply: true);
        Current.Input.Apply(isInitialApply: true);
        Current.General.Apply(isInitialApply: true);

        onComplete?.Invoke(Current, settingsFileType);
    }

    /// <summary>
    /// Sets Current from the settings file. Without a file, or with one that can't be read as
    /// settings, Current gets the defaults; with saveIfCreated they are written at once, so the
    /// next launch loads them.
    /// </summary>
    public static SettingsFileType ReadSettingsFile(bool saveIfCreated)
    {
        if (File.Exists(SettingsFilePath))
        {
            try
            {
                Current = JsonSerializer.Deserialize(File.ReadAllText(SettingsFilePath), SettingsSourceGenerationContext.Default.GameSettings);
            }
            catch (Exception e)
            {
                Log.Error($"Settings file could not be read, using defaults: {e.Message}");
                Current = null;
            }

            if (Current != null)
            {
                return SettingsFileType.LoadedSettings;
            }
        }

        Current = new GameSettings();

        if (saveIfCreated)
        {
            SaveSettings();
        }

        return SettingsFileType.CreatedSettings;
    }

    /// <summary>
    /// With a delay the write waits that many seconds, and every further call in the meantime
    /// starts the wait again, so a run of changes is written once. Without one it writes now and
    /// drops a waiting write.
    /// </summary>
    public static void SaveSettings(float delay = 0f)
    {
        if (_isSaveScheduled)
        {
            Job.Cancel(ref _saveJob);
            _isSaveScheduled = false;
        }

        if (delay > 0f)
        {
            _isSaveScheduled = true;
            _saveJob = WaitJob.Create(_ =>
            {
                _isSaveScheduled = false;
                WriteSettingsFile();
            }, delay);
            return;
        }

        WriteSettingsFile();
    }

    /// <summary>
    /// Writes a save that is still waiting, so no change is lost on quit.
    /// </summary>
    public static void Shutdown()
    {
        if (_isSaveScheduled)
        {
            SaveSettings();
        }
    }

    private static void WriteSettingsFile()
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath));
            File.WriteAllText(SettingsFilePath, JsonSerializer.Serialize(Current, SettingsSourceGenerationContext.Default.GameSettings));
        }
        catch (Exception e)
        {
            Log.Error($"Settings file could not be written: {e.Message}");
            return;
        }

        OnSettingsSaved?.Invoke();
    }
}
