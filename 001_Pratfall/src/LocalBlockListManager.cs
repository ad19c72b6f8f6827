using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Godot;

[JsonSourceGenerationOptions(WriteIndented = true)]
[JsonSerializable(typeof(List<LocalBlockListEntry>))]
internal partial class LocalBlockListSourceGenerationContext : JsonSerializerContext;

/// <summary>
/// The players the local player has blocked, kept in a JSON file in the user data folder so the
/// list outlives the session. The file is read on first use and written on every change.
/// </summary>
public static class LocalBlockListManager
{
    private const string BlockListFileName = "blocked_players.json";

    private static string _filePath;
    private static List<LocalBlockListEntry> _blockedPlayers;

    /// <summary>
    /// The file in the platform's user data folder unless set; setting it makes the next use read
    /// the list from the new file.
    /// </summary>
    public static string FilePath
    {
        get => _filePath ??= Path.Combine(ProjectSettings.GlobalizePath(Game.Platform.GetUserDataPath()), BlockListFileName);
        set
        {
            _filePath = value;
            _blockedPlayers = null;
        }
    }

    /// <summary>
    /// Members without an id (offline) can't be blocked, and a blocked player is not added twice.
    /// </summary>
    public static void BlockPlayer(GamePlatformType platformType, NetworkLobbyMember lobbyMember, string playerName)
    {
        string playerId = lobbyMember.GetLobbyMemberId();
        if (string.IsNullOrEmpty(playerId) || IsPlayerBlocked(playerId))
        {
            return;
        }

        GetEntries().Add(new LocalBlockListEntry
        {
            PlayerId = playerId,
            PlayerName = playerName,
            PlatformType = platformType
        });
        Save();
    }

    public static void UnblockPlayer(string playerId)
    {
        if (GetEntries().RemoveAll(entry => entry.PlayerId == playerId) > 0)
        {
            Save();
        }
    }

    public static bool IsPlayerBlocked(string playerId)
    {
        return GetEntries().Exists(entry => entry.PlayerId == playerId);
    }

    /// <summary>
    /// A copy in blocking order, so callers may keep it while players are unblocked.
    /// </summary>
    public static List<LocalBlockListEntry> GetBlockedPlayers()
    {
        return new List<LocalBlockListEntry>(GetEntries());
    }

    /// <summary>
    /// A missing file is an empty list; an unreadable one is logged and read as empty, and the
    /// next change overwrites it.
    /// </summary>
    private static List<LocalBlockListEntry> GetEntries()
    {
        if (_blockedPlayers != null)
        {
            return _blockedPlayers;
        }

        _blockedPlayers = new List<LocalBlockListEntry>();

        if (File.Exists(FilePath))
        {
            try
            {
                _blockedPlayers = JsonSerializer.Deserialize(File.ReadAllText(FilePath), LocalBlockListSourceGenerationContext.Default.ListLocalBlockListEntry)
                                  ?? new List<LocalBlockListEntry>();
            }
            catch (Exception e)
            {
                Log.Error($"Block list could not be read: {e.Message}");
            }
        }

        return _blockedPlayers;
    }

    private static void Save()
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_blockedPlayers, LocalBlockListSourceGenerationContext.Default.ListLocalBlockListEntry));
        }
        catch (Exception e)
        {
            Log.Error($"Block list could not be written: {e.Message}");
        }
    }
}
