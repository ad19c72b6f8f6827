/*
 * Tracks the players in a session and raises static events when one joins or leaves, or when the
 * all-paused state changes. RegisterPlayer and UnregisterPlayer keep the player list and then
 * refresh the platform rich presence group size and the shared pause flag. Lookups and checks skip
 * entries that are no longer valid Godot objects. The node also listens for lobby joins so that a
 * local rejoin frees the existing local player node.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using Godot;

public partial class PlayerManager : Node
{
    /// <summary>
    /// Set in _EnterTree, so it points at the PlayerManager that entered the tree most recently.
    /// </summary>
    public static PlayerManager Instance;

    /// <summary>
    /// These events are static, so listeners can subscribe without holding an instance.
    /// </summary>
    public static Action<Player> OnPlayerJoined;
    public static Action<Player> OnPlayerLeft;
    public static Action<bool> OnAllPlayersPaused;

    /// <summary>
    /// Holds the result of the last ProcessPlayerPausedChange. OnAllPlayersPaused fires only when a
    /// new result differs from this value.
    /// </summary>
    public bool AreAllPlayersPaused { get; set; }

    private readonly List<Player> _players = [];
    private Player _localPlayer;

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;

        // Unsubscribed in _ExitTree, so the static lobby event holds no handler for a node that
        // has left the tree.
        Network.LobbyManager.OnMemberJoined += OnMemberJoined;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        Network.LobbyManager.OnMemberJoined -= OnMemberJoined;
    }

    private void OnMemberJoined(INetworkLobbyMember member)
    {
        if (member == null) return;
        // Remote members and null members are ignored. Only the local member joining replaces the
        // local player node, whose deletion QueueFree defers to the end of the frame.
        if (!member.IsLocal) return;
        if (GodotExtensions.IsValid(_localPlayer)) _localPlayer.QueueFree();
    }

    public void RegisterPlayer(Player player)
    {
        // Duplicates are not checked, so registering the same player twice leaves two entries and
        // counts it twice in the group size.
        _players.Add(player);
        OnPlayerJoined?.Invoke(player);

        UpdateRichPresence();
        ProcessPlayerPausedChange();
    }

    public void UnregisterPlayer(Player player)
    {
        // Removes only the first match. OnPlayerLeft fires even if the player was not in the list.
        _players.Remove(player);
        OnPlayerLeft?.Invoke(player);

        UpdateRichPresence();
        ProcessPlayerPausedChange();
    }

    public List<Player> GetAllPlayer()
    {
        // Returns the live list, not a copy, so callers that change it change this manager's
        // state.
        return _players;
    }

    public Player GetLocalPlayer()
    {
        return _localPlayer;
    }

    public Player GetPlayer(byte playerId)
    {
        foreach (Player player in _players)
        {
            if (!GodotExtensions.IsValid(player))
            {
                continue;
            }
            
            if (player.GetPlayerId() == playerId)
            {
                return player;
            }
        }
        
        return null;
    }

    public void ProcessPlayerPausedChange()
    {
        // Starts true, so with no valid players the result is "all paused". Example: two valid
        // players, one unpaused, gives false; if the stored value was true, listeners then get
        // false.
        var AllPaused = true;

        foreach (Player player in _players)
        {
            if (!GodotExtensions.IsValid(player))
            {
                continue;
            }
            
            if (!player.IsPaused())
            {
                AllPaused = false;
                break;
            }
        }

        // Same old, no need to act
        if (AllPaused == AreAllPlayersPaused)
        {
            return;
        }

        AreAllPlayersPaused = AllPaused;

        OnAllPlayersPaused?.Invoke(AllPaused);
    }

    public bool IsSomeoneUsingMods()
    {
        foreach (Player player in _players)
        {
            if (!GodotExtensions.IsValid(player))
            {
                continue;
            }
            
            if (player.IsUsingMods())
            {
                return true;
            }
        }
        
        return false;
    }

    private void UpdateRichPresence()
    {
        // Group size is cleared with null for 0 or 1 players. For 3 entries it sends "3". Count
        // includes entries that may no longer be valid.
        Game.Platform.SetRichPresence("steam_player_group_size", _players.Count <= 1 ? null : _players.Count.ToString());
    }
}
