/*
 * Holds the custom-game and progression-difficulty settings as integer maps keyed by setting, and
 * makes them available to the rest of the game through typed static lookups. The authority changes
 * them through SetSetting, ApplyPreset or ApplyDifficulty, which only mark them dirty; OnUpdate
 * then broadcasts both maps as events, and on full network frames it also packs them into
 * byte-array network vars. Clients decode those vars or events back into the same maps.
 * GetTargetSettings picks which map a lookup reads, based on whether the world is the hub or a
 * progression mode. Custom settings and the seed string persist to a JSON file in the user data
 * folder, which is loaded in OnEnterTree.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class CustomGameManager : Node, IEntity, ILifecycleHandler
{
    private static string _cachedUserDataPath;

    [Export] public CustomGamePreset[] Presets;
    [Export] public DifficultyMode[] DifficultyModes;

    /// <summary>
    /// Player-chosen custom settings; values are raw ints whose meaning depends on the type asked
    /// for in GetGameSettings.
    /// </summary>
    public Dictionary<CustomGameSettings, int> Settings = new();
    /// <summary>
    /// Settings applied by the selected difficulty; read instead of Settings while a progression
    /// mode is running outside the hub.
    /// </summary>
    public Dictionary<CustomGameSettings, int> ProgressionSettings = new();
    public string FixedSeedString = "";

    /// <summary>
    /// Full-frame snapshots: an int count followed by key/value pairs, written by the authority in
    /// OnNetworkFrameBegin and decoded in OnReady.
    /// </summary>
    private NetworkVarByteArray _fullFrameSettings = new NetworkVarByteArray();
    private NetworkVarByteArray _fullFrameProgressionSettings = new NetworkVarByteArray();
    private NetworkVarString _fullFrameSeedString = new NetworkVarString();

    public Action OnSettingsChanged;
    public Action OnSingleSettingChanged;

    /// <summary>
    /// Set by every mutator and consumed once per OnUpdate, so several changes made in one frame go
    /// out as a single network update.
    /// </summary>
    private bool _networkDirty;

    /// <summary>
    /// Area gravity used when the LowGravity setting is on; OnPostLevelLoad uses 9.8 otherwise.
    /// </summary>
    public static float LowGravity = 4.9f;

    public static float HighFrequencyMultiplier = 3;
    public static float LowFrequencyMultiplier = 1.0f / 4.0f;

    public static float HighSpeedPickaxeCooldownMultiplier = 0.5f;
    public static float HighSpeedPickaxeAnimationSpeedScale = 2.0f;

    public static float WormFrequencySpawnIntervalLowMultiplier = 3.0f;
    public static float WormFrequencySpawnIntervalHighMultiplier = 0.5f;

    public static float WormFrequencyChanceLowMultiplier = 0.5f;
    public static float WormFrequencyChanceHighMultiplier = 2.0f;

    public static float BiomeLengthMultiplierVeryShort = 0.3f;
    public static float BiomeLengthMultiplierShort = 0.5f;
    public static float BiomeLengthMultiplierLong = 1.5f;
    public static float BiomeLengthMultiplierVeryLong = 3.0f;
    
    public static float FallDamageLowMultiplier = 0.75f;
    public static float FallDamageHighMultiplier = 1.5f;

    /// <summary>
    /// Shared by every instance, so each encode or decode must start with SeekZero before touching
    /// the buffer.
    /// </summary>
    private static readonly ByteBufferWriter _bufferWriter = new(512);
    private static readonly ByteBufferReader _bufferReader = new(512);

    public void OnReady()
    {
        NetworkComponent.RegisterVar(_fullFrameSettings);
        NetworkComponent.RegisterVar(_fullFrameProgressionSettings);
        NetworkComponent.RegisterVar(_fullFrameSeedString);

        NetworkUpdateManager.OnNetworkFrameBegin += OnNetworkFrameBegin;

        // Rebuilds Settings from a snapshot: reads the count, then for each pair a uint key and an
        // int value. Clearing first means keys missing from the snapshot disappear locally.
        _fullFrameSettings.OnValueChanged += bytes =>
        {
            _bufferReader.SeekZero();
            _bufferReader.Replace(bytes);
            int length = _bufferReader.ReadInt32();
            Settings.Clear();
            for (int i = 0; i < length; i++)
            {
                Settings[(CustomGameSettings)_bufferReader.ReadUInt32()] = _bufferReader.ReadInt32();
            }
        };

        _fullFrameProgressionSettings.OnValueChanged += bytes =>
        {
            _bufferReader.SeekZero();
            _bufferReader.Replace(bytes);
            int length = _bufferReader.ReadInt32();
            ProgressionSettings.Clear();
            for (int i = 0; i < length; i++)
            {
                ProgressionSettings[(CustomGameSettings)_bufferReader.ReadUInt32()] = _bufferReader.ReadInt32();
            }
        };

        // Only the seed is copied here; the map handlers above raise no change callbacks.
        _fullFrameSeedString.OnValueChanged += str => { FixedSeedString = str; };
    }

    public void OnEnterTree()
    {
        Instance = this;

        // Only Settings and the seed are restored; ProgressionSettings always starts out empty and
        // is filled by ApplyDifficulty or by the network.
        var saved = ReadFromFile("custom_game_mode");
        if (saved?.Settings != null)
        {
            Settings = saved.Settings;
            FixedSeedString = saved.FixedSeedString;
        }
        else
        {
            Settings = new Dictionary<CustomGameSettings, int>();
            FixedSeedString = "";
        }
    }

    public void OnStart()
    {
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
        PlayerManager.OnPlayerJoined += OnPlayerJoined;
        NetworkComponent.OnNetworkEventReceived += EventManagerOnOnNetworkEventReceived;

        // Runs the gravity and HUD update once right away, for a level that loaded before the
        // subscription existed.
        OnPostLevelLoad();
    }

    public void OnDestroy()
    {
        NetworkUpdateManager.OnNetworkFrameBegin -= OnNetworkFrameBegin;
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
        PlayerManager.OnPlayerJoined -= OnPlayerJoined;
        NetworkComponent.OnNetworkEventReceived -= EventManagerOnOnNetworkEventReceived;
    }

    private void EventManagerOnOnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdUpdateCustomGameSettings)
        {
            var data = eventData.GetEvent<CustomGameSettingsNetworkEvent>();
            if (data.Settings != null)
            {
                // Replaces the map with the event's own dictionary instead of copying into it,
                // then tells listeners that the whole set changed.
                Settings = data.Settings;
                FixedSeedString = data.FixedSeedString;
                OnSettingsChanged?.Invoke();
            }
        }
        else if (eventId == Constants.EventIdUpdateProgressionGameSettings)
        {
            var data = eventData.GetEvent<CustomGameSettingsNetworkEvent>();
            if (data.Settings != null)
            {
                ProgressionSettings = data.Settings;
            }
        }
        else if (eventId == Constants.EventIdApplyDifficulty)
        {
            // Clients forward difficulty requests here through ApplyDifficulty; only the authority
            // acts on them, and the result reaches everyone through the dirty-flag broadcast.
            if (!NetworkComponent.HasAuthority())
            {
                return;
            }

            NetworkEvent<int> applyDifficultyNetworkEvent = eventData.GetEvent<NetworkEvent<int>>();
            ApplyDifficulty((DifficultyLevel)applyDifficultyNetworkEvent.Value);
        }
    }

    private void OnPlayerJoined(Player obj)
    {
        // The authority resends the current state when a remote player joins, so the newcomer does
        // not have to wait for another change or full frame.
        if (obj != Player.LocalPlayer && LevelManager.Instance.IsValid() &&
            LevelManager.Instance.NetworkComponent.HasAuthority())
        {
            SendNetworkUpdate();
        }
    }

    private void OnPostLevelLoad()
    {
        if (this.IsValid() && WorldEntity.Instance.IsValid())
        {
            // Gravity is set on the world's physics space rather than on each body, so it is
            // reapplied after every level load.
            PhysicsServer3D.AreaSetParam(WorldEntity.Instance.GetWorld3D().Space,
                PhysicsServer3D.AreaParameter.Gravity,
                GetGameSettings(CustomGameSettings.LowGravity, false) ? LowGravity : 9.8f);
            if (PlayerHudController.Instance.IsValid())
            {
                PlayerHudController.Instance.UpdateModeIcon();
            }
        }
    }

    public static bool IsActive()
    {
        return IsCustomMode() || IsProgressionMode();
    }

    public static bool IsCustomMode()
    {
        // The hub never counts as an active mode, so GetGameSettings and ConvertMaterial return
        // their defaults there.
        if (WorldEntity.Instance.IsValid() && !WorldEntity.Instance.IsHub && GameModeManager.Instance.IsValid())
        {
            GameModeBaseConfig config = GameModeManager.Instance.GetCurrentMode();
            if (config.IsValid() && config.ModeType == GameModeType.Custom)
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsProgressionMode()
    {
        if (WorldEntity.Instance.IsValid() && !WorldEntity.Instance.IsHub && GameModeManager.Instance.IsValid())
        {
            GameModeBaseConfig config = GameModeManager.Instance.GetCurrentMode();
            if (config.IsValid() && config.ModeType == GameModeType.Progression)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Pass notify false to batch several changes; the network update is still scheduled either
    /// way.
    /// </summary>
    public void SetSetting(CustomGameSettings setting, int value, bool notify = true)
    {
        Settings[setting] = value;
        if (notify)
        {
            OnSingleSettingChanged?.Invoke();
        }

        _networkDirty = true;
    }

    public void ClearSetting(CustomGameSettings setting)
    {
        Settings.Remove(setting);
        OnSingleSettingChanged?.Invoke();
        _networkDirty = true;
    }

    public void ClearSettings(bool notify = true)
    {
        Settings.Clear();
        if (notify)
        {
            OnSettingsChanged?.Invoke();
        }

        _networkDirty = true;
    }

    public void ApplyPreset(CustomGamePreset preset)
    {
        // Clearing without notifying lets listeners get a single OnSettingsChanged once the preset
        // values are in place. The seed is reset as well.
        ClearSettings(false);
        if (!preset.Settings.IsNullOrEmpty())
        {
            foreach (var s in preset.Settings)
            {
                Settings[s.Setting] = s.Value;
            }
        }

        FixedSeedString = "";
        OnSettingsChanged?.Invoke();
        _networkDirty = true;
    }

    private void ApplyDifficultyIndex(int index)
    {
        // Out-of-range or unassigned entries are skipped silently, so a short DifficultyModes
        // array just applies fewer layers.
        if (DifficultyModes == null || index < 0 || index >= DifficultyModes.Length || DifficultyModes[index] == null)
        {
            return;
        }

        // Entries are merged on top of what is already in ProgressionSettings, so a later call
        // overwrites the same keys from an earlier one.
        var settings = DifficultyModes[index].Settings;
        if (!settings.IsNullOrEmpty())
        {
            foreach (var s in settings)
            {
                ProgressionSettings[s.Setting] = s.Value;
            }
        }
    }

    public void ApplyDifficulty(DifficultyLevel difficultyLevel)
    {
        // A non-authority caller changes nothing locally and asks the authority to apply the
        // level.
        if (!NetworkComponent.HasAuthority())
        {
            NetworkComponent.SendEvent(Constants.EventIdApplyDifficulty, new NetworkEvent<int>((int)difficultyLevel),
                eventIdName: "Constants.EventIdApplyDifficulty");
            return;
        }

        ProgressionSettings.Clear();
        // Easy and Peaceful each use one fixed entry. Any other level stacks the entries from its
        // own index down to 2. For example, level value 4 with 6 modes gives highestIndex min(4,
        // 5) = 4 and applies 4, 3, then 2, so index 2 wins on shared keys. With no modes,
        // highestIndex is -1 and nothing is applied.
        switch (difficultyLevel)
        {
            case DifficultyLevel.Easy:
                ApplyDifficultyIndex(0);
                break;
            case DifficultyLevel.Peaceful:
                ApplyDifficultyIndex(1);
                break;
            default:
                int highestIndex = Math.Min((int)difficultyLevel, (DifficultyModes?.Length ?? 0) - 1);
                for (int i = highestIndex; i >= 2; i--)
                {
                    ApplyDifficultyIndex(i);
                }

                break;
        }

        // Written last so no difficulty entry can override the recorded selection.
        ProgressionSettings[CustomGameSettings.SelectedDifficulty] = (int)difficultyLevel;
        _networkDirty = true;
    }

    private static Dictionary<CustomGameSettings, int> GetTargetSettings()
    {
        // In the hub the custom map is always the target, so players edit Settings there even
        // while a progression mode is selected.
        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            return Instance.Settings;
        }

        if (GameModeManager.Instance.IsValid())
        {
            GameModeBaseConfig config = GameModeManager.Instance.GetCurrentMode();
            if (config.IsValid() && config.ModeType == GameModeType.Progression)
            {
                return Instance.ProgressionSettings;
            }
        }

        return Instance.Settings;
    }

    public static T GetGameSettings<T>(CustomGameSettings settings, T defaultValue = default)
    {
        if (!Instance.IsValid())
        {
            return defaultValue;
        }

        if (!IsActive())
        {
            return defaultValue;
        }

        var targetSettings = GetTargetSettings();

        // Values map to T as follows: enums are converted from the int; floats are stored in
        // hundredths, so 150 returns 1.5f; doubles are not scaled; bools are true only for exactly
        // 1. For any other T, even a present key returns defaultValue.
        if (targetSettings.TryGetValue(settings, out var v))
        {
            Type t = typeof(T);
            if (t.IsEnum)
            {
                return (T)Enum.ToObject(t, v);
            }

            if (t == typeof(float))
            {
                return (T)(object)(v / 100.0f);
            }

            if (t == typeof(double))
            {
                return (T)(object)(double)v;
            }

            if (t == typeof(bool))
            {
                return (T)(object)(v == 1);
            }

            if (t == typeof(int))
            {
                return (T)(object)v;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// Unlike GetGameSettings this skips the IsActive check and does no conversion, so it also
    /// reads Settings in the hub.
    /// </summary>
    public static int GetGameSettingsIntRaw(CustomGameSettings settings, int defaultValue)
    {
        if (!Instance.IsValid())
        {
            return defaultValue;
        }

        var targetSettings = GetTargetSettings();
        if (targetSettings.TryGetValue(settings, out var v))
        {
            return v;
        }

        return defaultValue;
    }

    public static CustomGameSettings GetGameSettingsForMaterial(byte materialId)
    {
        // Material settings live in a block offset by 400, e.g. material 5 maps to setting 405.
        return (CustomGameSettings)(400 + materialId);
    }

    public static byte ConvertMaterial(byte materialId)
    {
        if (!Instance.IsValid())
        {
            return materialId;
        }

        if (!IsActive())
        {
            return materialId;
        }

        var targetSettings = GetTargetSettings();
        // The stored value is cast straight to byte and used as the replacement material ID;
        // unmapped materials pass through unchanged.
        if (targetSettings.TryGetValue(GetGameSettingsForMaterial(materialId), out var v))
        {
            return (byte)v;
        }

        return materialId;
    }

    public void OnUpdate(double delta)
    {
        // The dirty flag is cleared only where the authority actually sends; elsewhere it stays
        // set.
        if (LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority() && _networkDirty)
        {
            SendNetworkUpdate();
            _networkDirty = false;
        }
    }

    private void SendNetworkUpdate()
    {
        if (LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority())
        {
            // Custom settings go out reliably together with the seed; the progression map follows
            // as a separate event using the default send option.
            NetworkComponent.SendEvent(Constants.EventIdUpdateCustomGameSettings, new CustomGameSettingsNetworkEvent
                {
                    Settings = Settings,
                    FixedSeedString = FixedSeedString
                }, NetworkMessageSendOption.Reliable,
                eventIdName: "Constants.EventIdUpdateCustomGameSettings");
            NetworkComponent.SendEvent(Constants.EventIdUpdateProgressionGameSettings,
                new CustomGameSettingsNetworkEvent { Settings = ProgressionSettings },
                eventIdName: "Constants.EventIdUpdateProgressionGameSettings");
            return;
        }
    }

    private void OnNetworkFrameBegin(bool isFullFrame)
    {
        // Full frames carry the entire state as network vars on top of the event-based updates.
        if (isFullFrame)
        {
            if (NetworkComponent.HasAuthority())
            {
                _bufferWriter.SeekZero();
                // Writes the count, then each key and value cast to uint; the reader in OnReady
                // reads the value back as Int32.
                _bufferWriter.Write(Settings.Count);
                foreach (var pair in Settings)
                {
                    _bufferWriter.Write((uint)pair.Key);
                    _bufferWriter.Write((uint)pair.Value);
                }

                _fullFrameSettings.Value = _bufferWriter.Buffer.ToMemory().ToArray();
                // Rewinds the shared writer so the progression snapshot does not start after the
                // custom one.
                _bufferWriter.SeekZero();

                _bufferWriter.Write(ProgressionSettings.Count);
                foreach (var pair in ProgressionSettings)
                {
                    _bufferWriter.Write((uint)pair.Key);
                    _bufferWriter.Write((uint)pair.Value);
                }

                _fullFrameProgressionSettings.Value = _bufferWriter.Buffer.ToMemory().ToArray();
                _fullFrameSeedString.Value = FixedSeedString;
            }
        }
    }

    public struct CustomGameSettingsNetworkEvent : INetworkEvent, ISerializationCallbackReceiver
    {
        public Dictionary<CustomGameSettings, int> Settings;
        public string FixedSeedString;

        public override string ToString()
        {
            return $"CustomGameSettingsNetworkEvent, Count: {Settings?.Count}";
        }

        /// <summary>
        /// Format: packed count, packed key/value pairs, then the seed string. A null map is
        /// written as count 0, so the seed is always present for Deserialize.
        /// </summary>
        public void Serialize(ByteBufferWriter writer)
        {
            if (Settings == null)
            {
                writer.WritePackedUInt32(0u);
                writer.Write(FixedSeedString);
                return;
            }

            writer.WritePackedUInt32((uint)Settings.Count);
            foreach (var pair in Settings)
            {
                writer.WritePackedUInt32((uint)pair.Key);
                writer.WritePackedUInt32((uint)pair.Value);
            }

            writer.Write(FixedSeedString);
        }

        public void Deserialize(ByteBufferReader reader)
        {
            uint count = reader.ReadPackedUInt32();
            // Reuses any map already assigned and merges into it; a fresh event struct starts with
            // a new empty dictionary.
            if (Settings == null)
            {
                Settings = new Dictionary<CustomGameSettings, int>();
            }

            for (int i = 0; i < count; i++)
            {
                uint key = reader.ReadPackedUInt32();
                uint value = reader.ReadPackedUInt32();
                // Values are packed as uint and cast back to int, so a negative setting
                // round-trips through the same bit pattern.
                Settings[(CustomGameSettings)key] = (int)value;
            }

            FixedSeedString = reader.ReadString();
        }
    }

    /// <summary>
    /// Forwards Godot notifications to the shared lifecycle dispatcher.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    /// <summary>
    /// Saves only Settings and the seed. Returns false if the file can't be opened, serialization
    /// gives an empty string, or anything throws.
    /// </summary>
    public bool WriteToFile(string fileName = "custom_game_mode")
    {
        CreateUserDataDirectory();
        try
        {
            using var file = FileAccess.Open($"{_cachedUserDataPath}/{fileName}.json", FileAccess.ModeFlags.Write);
            if (file == null)
            {
                return false;
            }

            var json = JsonSerializer.Serialize(new CustomGameManagerJsonFormat()
            {
                Settings = this.Settings, FixedSeedString = this.FixedSeedString
            }, CustomGameManagerJsonFormatSourceGenerationContext.Default.CustomGameManagerJsonFormat);
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            file.StoreString(json);
            file.Flush();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Returns null on a missing, empty or unparsable file, or on any exception, so callers such as
    /// OnEnterTree fall back to empty settings.
    /// </summary>
    public CustomGameManagerJsonFormat ReadFromFile(string fileName = "custom_game_mode")
    {
        CreateUserDataDirectory();
        try
        {
            using var file = FileAccess.Open($"{_cachedUserDataPath}/{fileName}.json", FileAccess.ModeFlags.Read);
            if (file == null)
            {
                return null;
            }

            var json = file.GetAsText();
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            var data = JsonSerializer.Deserialize(json, CustomGameManagerJsonFormatSourceGenerationContext.Default
                .CustomGameManagerJsonFormat);
            if (data == null)
            {
                return null;
            }

            return data;
        }
        catch
        {
            return null;
        }
    }

    private void CreateUserDataDirectory()
    {
        try
        {
            // The path is built and the directory checked only the first time; later calls do
            // nothing, even if the folder is deleted afterwards. Errors are swallowed, so a
            // failure here shows up only when the later file open fails.
            if (string.IsNullOrEmpty(_cachedUserDataPath))
            {
                _cachedUserDataPath = $"{Game.Platform.GetUserDataPath()}/custom_games";
                if (!DirAccess.DirExistsAbsolute(_cachedUserDataPath))
                {
                    DirAccess.MakeDirAbsolute(_cachedUserDataPath);
                }
            }
        }
        catch
        {
        }
    }
}
