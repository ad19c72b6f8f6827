/*
 * These tests drive SettingsManager's file handling through ReadSettingsFile and SaveSettings,
 * against a settings.json inside a temporary directory. The constructor points the static
 * SettingsFilePath there and pins the OS locale before any read, so each test starts with no file
 * on disk, and Dispose disposes that directory. SettingsManager keeps its state in statics
 * (Current, SettingsFilePath, OnSettingsSaved), so the class is placed in a shared xUnit
 * collection and does not run in parallel with the other tests in it.
 */
using System;
using System.IO;
using Godot;
using Tests.SharedCode;
using Xunit;

namespace Tests.GameStart
{
    /// <summary>
    /// The settings file part of SettingsManager. LoadSettings itself also applies the settings to
    /// the engine (audio buses, window, input map, translation server), which can't run here, so
    /// these tests read through ReadSettingsFile, the part of LoadSettings that decides between a
    /// loaded and a created file.
    /// </summary>
    [Collection(GameStartStaticStateCollection.Name)]
    public class SettingsFileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// directory and files never carry over between tests.
        /// </summary>
        private readonly TempDirectory _temp = new();
        private readonly string _settingsPath;

        public SettingsFileTests()
        {
            // The general settings take their default locale from the engine unless one is given.
            LocalizationManager.OverrideOsLocale = "en";
            // Tests that seed the file themselves write to the same relative path through
            // _temp.WriteFile.
            _settingsPath = _temp.Combine("user_data", "settings.json");
            // The path is static, so it must be set before the test's first ReadSettingsFile call.
            // Otherwise the test would read whatever path an earlier test left behind.
            SettingsManager.SettingsFilePath = _settingsPath;
        }

        public void Dispose()
        {
            _temp.Dispose();
        }

        [Fact]
        public void FirstLaunch_CreatesTheFile_SecondLaunch_LoadsIt()
        {
            // No file exists yet, so the result is CreatedSettings. Because saveIfCreated is true
            // the defaults are written, and the second call then finds and loads them.
            Assert.Equal(SettingsFileType.CreatedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));
            Assert.True(File.Exists(_settingsPath));

            Assert.Equal(SettingsFileType.LoadedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));
        }

        [Fact]
        public void ChangedValues_AreWrittenAndReadBack()
        {
            // From here on, values set on Current stay in memory only until SaveSettings writes
            // them.
            SettingsManager.ReadSettingsFile(saveIfCreated: true);

            SettingsManager.Current.Audio.MusicVolumeLinear = 35;
            SettingsManager.Current.Video.WindowMode = WindowMode.Window;
            SettingsManager.Current.Video.ResolutionScaleFactor = 0.75f;
            SettingsManager.Current.Input.InvertYAxis = true;
            // Assert.Single further down relies on a freshly created file holding no remappings
            // besides this one.
            SettingsManager.Current.Input.InputActions.Add(new InputSettingsKeyRemapping
            {
                ActionName = "jump",
                HasKeyOverride = true,
                Key = new InputSettingsKeyRemapping_Key { Keycode = Key.Space },
            });
            SettingsManager.Current.General.NameTagSize = NameTagSize.Large;
            SettingsManager.Current.General.LobbyVisibility = LobbyVisibilityMode.Public;
            SettingsManager.SaveSettings();

            // LoadedSettings shows that the file SaveSettings wrote was found and parsed, not
            // replaced by defaults.
            Assert.Equal(SettingsFileType.LoadedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));

            GameSettings loaded = SettingsManager.Current;
            Assert.Equal(35f, loaded.Audio.MusicVolumeLinear);
            Assert.Equal(WindowMode.Window, loaded.Video.WindowMode);
            Assert.Equal(0.75f, loaded.Video.ResolutionScaleFactor);
            Assert.True(loaded.Input.InvertYAxis);
            InputSettingsKeyRemapping remapping = Assert.Single(loaded.Input.InputActions);
            Assert.Equal("jump", remapping.ActionName);
            Assert.True(remapping.HasKeyOverride);
            Assert.Equal(Key.Space, remapping.Key.Keycode);
            // Only the key override was set, so the gamepad flag must come back as false.
            Assert.False(remapping.HasGamepadButtonOverride);
            Assert.Equal(NameTagSize.Large, loaded.General.NameTagSize);
            Assert.Equal(LobbyVisibilityMode.Public, loaded.General.LobbyVisibility);
        }

        [Fact]
        public void SaveSettings_WithoutDelay_WritesAtOnceAndTellsListeners()
        {
            // With saveIfCreated false no file is written here, so the file read at the end exists
            // only because SaveSettings wrote it.
            SettingsManager.ReadSettingsFile(saveIfCreated: false);
            SettingsManager.Current.General.CameraFov = 95f;

            int savedCount = 0;
            Action onSaved = () => savedCount++;
            // The handler is removed in finally because the event is static; left attached, it
            // would keep counting saves made by later tests.
            SettingsManager.OnSettingsSaved += onSaved;
            try
            {
                SettingsManager.SaveSettings();
            }
            finally
            {
                SettingsManager.OnSettingsSaved -= onSaved;
            }

            // A single SaveSettings call without a delay must raise OnSettingsSaved exactly once.
            Assert.Equal(1, savedCount);
            // This is a plain text search in the written JSON for the 95 set above.
            Assert.Contains("95", File.ReadAllText(_settingsPath));
        }

        [Fact]
        public void FirstLaunch_WithoutSaveIfCreated_WritesNoFile()
        {
            Assert.Equal(SettingsFileType.CreatedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: false));
            Assert.False(File.Exists(_settingsPath));
            // Nothing was saved, so the second call again finds no file and again reports
            // CreatedSettings.
            Assert.Equal(SettingsFileType.CreatedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: false));
        }

        [Fact]
        public void PartsMissingFromTheFile_KeepTheirDefaults()
        {
            // The file holds a single audio value, and every other section and field is missing.
            _temp.WriteFile(Path.Combine("user_data", "settings.json"), "{ \"Audio\": { \"MusicVolumeLinear\": 10 } }");

            Assert.Equal(SettingsFileType.LoadedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));

            Assert.Equal(10f, SettingsManager.Current.Audio.MusicVolumeLinear);
            // Comparing against each section's Defaults keeps the test valid whatever the default
            // values are.
            Assert.Equal(SettingsManager.Current.Audio.Defaults.MasterVolumeLinear, SettingsManager.Current.Audio.MasterVolumeLinear);
            Assert.Equal(SettingsManager.Current.Video.Defaults.VSync, SettingsManager.Current.Video.VSync);
            Assert.Equal(SettingsManager.Current.General.Defaults.CameraFov, SettingsManager.Current.General.CameraFov);
        }

        [Fact]
        public void UnreadableFile_CountsAsCreated_AndIsReplacedByTheDefaults()
        {
            // This text cannot be parsed as JSON.
            _temp.WriteFile(Path.Combine("user_data", "settings.json"), "{ not json");

            // An unreadable file is reported as CreatedSettings and Current falls back to
            // defaults. Because saveIfCreated is true the defaults overwrite the bad file, which
            // is why the next read reports LoadedSettings.
            Assert.Equal(SettingsFileType.CreatedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));
            Assert.Equal(SettingsManager.Current.Audio.Defaults.MusicVolumeLinear, SettingsManager.Current.Audio.MusicVolumeLinear);

            Assert.Equal(SettingsFileType.LoadedSettings, SettingsManager.ReadSettingsFile(saveIfCreated: true));
        }
    }
}
