/*
 * Drives the lobby lifecycle on top of EosManager login and EosLobbyManager: creating, joining by
 * room code or by lobby object, leaving, and refreshing members. Each operation first checks
 * CurrentLobby and Status, then sets a transitional Status, logs in, and chains asynchronous
 * callbacks. Most failure paths shut the network down and publish a failure signal. Success sets
 * CurrentLobby, refreshes members and publishes a success signal. CopyLobbyMembers reconciles
 * EosLobbyManager's member id list with LobbyMembers and the id dictionary, both on explicit
 * refresh and whenever OnLobbyMembersChanged fires. The creator marks itself ready straight away,
 * while a joiner must connect to the lobby owner before success is reported.
 */
using Epic.OnlineServices;
using Epic.OnlineServices.Lobby;
using System;
using System.Collections.Generic;

public class EosNetworkLobbyManager : NetworkLobbyManagerBase
{
    // Fast-lookup dictionary for member management. Avoids O(n) list scans
    // when processing lobby update notifications.
    private readonly Dictionary<ProductUserId, EosNetworkLobbyMember> _membersDict = new(8);

    /// <summary>
    /// Constructor for the Eos network lobby manager.
    /// </summary>
    public EosNetworkLobbyManager()
    {
        // A config value of zero or below falls back to 64.
        MaxLobbyMembers = Network.Config.MaxLobbyMembers > 0 ? Network.Config.MaxLobbyMembers : 64;
        // Subscribe to lobby member changes
        EosLobbyManager.OnLobbyMembersChanged += OnLobbyMembersChanged;
    }

    /// <summary>
    /// Cleans up the network lobby manager.
    /// </summary>
    public override void Cleanup()
    {
        base.Cleanup();
        EosLobbyManager.Cleanup();
        // Without this, GetMember would keep returning members of the previous lobby, and
        // CopyLobbyMembers would treat them as existing instead of new.
        _membersDict.Clear();
    }

    /// <summary>
    /// Destructor - unsubscribes from lobby member changes.
    /// </summary>
    ~EosNetworkLobbyManager()
    {
        EosLobbyManager.OnLobbyMembersChanged -= OnLobbyMembersChanged;
    }

    /// <summary>
    /// Event handler for lobby member changes.
    /// </summary>
    private void OnLobbyMembersChanged()
    {
        // Rebuilds from EosLobbyManager's current list without logging in or requesting a refresh,
        // unlike UpdateLobbyMembers.
        CopyLobbyMembers();
    }

    public override bool IsSupportingMultiplayer()
    {
        return true;
    }
    public override bool IsSupportingOverlay()
    {
        return false;
    }

    /// <summary>
    /// Creates a new lobby.
    /// </summary>
    public override void CreateLobby(NetworkLobbyCreateParams createParams, Action<bool, INetworkLobby> onComplete = null)
    {
        // A duplicate or overlapping create is reported only through the callback, with no
        // shutdown or signal.
        if (CurrentLobby != null || Status == NetworkLobbyManagerStatus.CreatingLobby)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        // Status is not changed on this path, so a later call passes the guard above.
        if (!Network.ConnectionManager.CanHost)
        {
            onComplete?.Invoke(false, null);
            Network.Instance.Shutdown(NetworkShutdownReason.Error);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
            return;
        }

        // Set before the asynchronous login, so a second CreateLobby call made during login is
        // rejected by the guard.
        Status = NetworkLobbyManagerStatus.CreatingLobby;
        string roomCode = createParams.RoomCode;

        EosManager.Login(false, (loginSuccess) =>
        {
            if (!loginSuccess)
            {
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                onComplete?.Invoke(false, null);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
                return;
            }

            EosLobbyManager.CreateLobby(roomCode, MaxLobbyMembers, NetworkLobbyVisibility.Public, NetworkCrossplayPlatform.All, (lobbySuccess, lobbyId) =>
            {
                if (lobbySuccess)
                {
                    // Set before the member refresh so that SetupNewMember, which runs inside
                    // CopyLobbyMembers, assigns the local member an index; it only does so for the
                    // owner.
                    IsLobbyOwner = true;
                    CurrentLobby = new EosNetworkLobby()
                    {
                        RoomCode = roomCode,
                        LobbyId = lobbyId,
                    };
                    Network.PrefabManager.EnsureDataIsLoaded();
                    UpdateLobbyMembers((updateSuccess) =>
                    {
                        if (updateSuccess)
                        {
                            // The callback runs before Status becomes InLobby and before
                            // LobbyCreated is published, so inside it Status still reads
                            // CreatingLobby.
                            onComplete?.Invoke(true, CurrentLobby);
                            if (IsLobbyOwner)
                            {
                                Network.ConnectionManager.SetReady();
                                // Host is the source of truth, don't wait for state sync
                                Network.UpdateManager.HasReceivedFullState = true;
                            }
                            Status = NetworkLobbyManagerStatus.InLobby;
                            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreated));
                        }
                        else
                        {
                            Network.Instance.Shutdown(NetworkShutdownReason.Error);
                            onComplete?.Invoke(false, null);
                            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
                        }
                    });
                }
                else
                {
                    CurrentLobby = null;
                    Network.Instance.Shutdown(NetworkShutdownReason.Error);
                    onComplete?.Invoke(false, null);
                    Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
                }
            });
        });
    }

    /// <summary>
    /// Joins an existing lobby.
    /// </summary>
    public override void JoinLobby(string roomCode, Action<bool, INetworkLobby> onComplete = null)
    {
        // A room-code join needs EnableRoomCodes; refusals here only invoke the callback.
        if (CurrentLobby != null || !Network.Config.EnableRoomCodes || Status == NetworkLobbyManagerStatus.JoiningLobby)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        Status = NetworkLobbyManagerStatus.JoiningLobby;
        EosManager.Login(false, (loginSuccess) =>
        {
            if (!loginSuccess)
            {
                onComplete?.Invoke(false, null);
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyNotFound));
                return;
            }

            EosLobbyManager.FindLobby(roomCode, NetworkCrossplayPlatform.All, 5, (findSuccess, lobbyId) =>
            {
                if (findSuccess)
                {
                    // Reset to Ready before delegating, because the overload below rejects calls
                    // while Status is JoiningLobby; without this every room-code join would fail
                    // there.
                    Status = NetworkLobbyManagerStatus.Ready;
                    JoinLobby(new EosNetworkLobby()
                    {
                        RoomCode = roomCode,
                        LobbyId = lobbyId,
                    }, onComplete);
                }
                else
                {
                    onComplete?.Invoke(false, null);
                    Network.Instance.Shutdown(NetworkShutdownReason.Error);
                    Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyNotFound));
                }
            });
        });
    }

    /// <summary>
    /// Joins a lobby.
    /// </summary>
    public override void JoinLobby(INetworkLobby lobby, Action<bool, INetworkLobby> onComplete = null)
    {
        if (CurrentLobby != null || Status == NetworkLobbyManagerStatus.JoiningLobby)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        Status = NetworkLobbyManagerStatus.JoiningLobby;
        EosManager.Login(false, (loginSuccess) =>
        {
            if (!loginSuccess)
            {
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                onComplete?.Invoke(false, null);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
                return;
            }

            // A lobby of another type resets Status to Ready and fails without shutting the
            // network down, unlike the other failures.
            EosNetworkLobby eosLobby = lobby as EosNetworkLobby;
            if (eosLobby == null)
            {
                Status = NetworkLobbyManagerStatus.Ready;
                onComplete?.Invoke(false, null);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
                return;
            }

            EosLobbyManager.JoinLobby(eosLobby.LobbyId, (joinSuccess, lobbyId) =>
            {
                if (joinSuccess)
                {
                    // Cleared before the member refresh, so SetupNewMember gives the local member
                    // no index on this path.
                    IsLobbyOwner = false;
                    CurrentLobby = new EosNetworkLobby()
                    {
                        LobbyId = lobbyId,
                        RoomCode = lobby.RoomCode,
                    };
                    Network.PrefabManager.EnsureDataIsLoaded();
                    UpdateLobbyMembers((updateSuccess) =>
                    {
                        if (updateSuccess)
                        {
                            // LobbyOwner is the member that CopyLobbyMembers flagged as server
                            // during the refresh, so the refresh must finish before connecting.
                            Network.ConnectionManager.Connect(LobbyOwner, (connectSuccess, member) =>
                            {
                                if (connectSuccess)
                                {
                                    // Here Status is set before the callback, the reverse of the
                                    // create path.
                                    Status = NetworkLobbyManagerStatus.InLobby;
                                    onComplete?.Invoke(true, CurrentLobby);
                                    Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoined));
                                }
                                else
                                {
                                    Network.Instance.Shutdown(NetworkShutdownReason.Error);
                                    onComplete?.Invoke(false, null);
                                    Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
                                }
                            });
                        }
                        else
                        {
                            Network.Instance.Shutdown(NetworkShutdownReason.Error);
                            onComplete?.Invoke(false, null);
                            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
                        }
                    });
                }
                else
                {
                    Network.Instance.Shutdown(NetworkShutdownReason.Error);
                    onComplete?.Invoke(false, null);
                    Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
                }
            });
        });
    }

    /// <summary>
    /// Leaves the lobby.
    /// </summary>
    public override void LeaveLobby()
    {
        // With nothing to leave, or a leave already underway, Status goes straight to Ready and no
        // LobbyLeft signal is sent.
        if (CurrentLobby == null || Status == NetworkLobbyManagerStatus.LeavingLobby)
        {
            Status = NetworkLobbyManagerStatus.Ready;
            return;
        }
        Status = NetworkLobbyManagerStatus.LeavingLobby;
        EosManager.Login(false, (loginSuccess) =>
        {
            if (!loginSuccess)
            {
                // Nothing is reset, so Status stays LeavingLobby and CurrentLobby is kept; a
                // repeated LeaveLobby call then takes the early branch and sets Ready.
                return;
            }
            EosNetworkLobby eosLobby = CurrentLobby as EosNetworkLobby;
            if (eosLobby == null)
            {
                IsLobbyOwner = false;
                return;
            }
            // Local state is cleared before the remote leave is requested.
            CurrentLobby = null;
            IsLobbyOwner = false;
            EosLobbyManager.LeaveLobby(eosLobby.LobbyId, (leaveSuccess) =>
            {
                // Runs whether or not leaveSuccess is true: every peer is disconnected and
                // LobbyLeft is published in either case.
                Status = NetworkLobbyManagerStatus.Ready;
                Network.ConnectionManager.DisconnectAll();
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyLeft));
            });
        });
    }

    public override void UpdateLobbyVisibility(NetworkLobbyVisibility visibility, Action<bool> onComplete = null)
    {
        // No visibility change is made; the callback always reports success.
        onComplete?.Invoke(true);
    }

    public override void ShowInviteOverlay()
    {
    }

    public override void UpdateLobbyMembers(Action<bool> onComplete = null)
    {
        // Fails immediately without attempting a login when there is no lobby.
        if (CurrentLobby == null)
        {
            onComplete?.Invoke(false);
            return;
        }

        EosManager.Login(false, (loginSuccess) =>
        {
            if (!loginSuccess)
            {
                onComplete?.Invoke(false);
                return;
            }

            EosNetworkLobby eosLobby = CurrentLobby as EosNetworkLobby;
            if (eosLobby == null)
            {
                onComplete?.Invoke(false);
                return;
            }

            EosLobbyManager.UpdateLobbyMembers(eosLobby.LobbyId, (updateSuccess) =>
            {
                // Members are copied even when the update failed, so the list mirrors whatever
                // EosLobbyManager currently holds.
                CopyLobbyMembers();
                onComplete?.Invoke(updateSuccess);
            });
        });
    }
    /// <summary>
    /// Linear scan comparing the string form of each ProductUserId; entries that are not
    /// EosNetworkLobbyMember are skipped.
    /// </summary>
    public override INetworkLobbyMember GetMemberByUserId(string userId)
    {
        foreach (INetworkLobbyMember member in LobbyMembers)
        {
            EosNetworkLobbyMember eosMember = member as EosNetworkLobbyMember;
            if (eosMember != null && eosMember.UserId.ToString() == userId)
            {
                return eosMember;
            }
        }
        return null;
    }
    /// <summary>
    /// Gets a member of the current lobby.
    /// </summary>
    public EosNetworkLobbyMember GetMember(ProductUserId userId)
    {
        // Returns null both for ids never seen and for departed members, whose entries are set to
        // null.
        _membersDict.TryGetValue(userId, out var member);
        return member;
    }

    private void CopyLobbyMembers()
    {
        // Reassigned inside the loop; if no listed member is flagged IsServer, it stays null.
        LobbyOwner = null;

        // Add new members
        foreach (var memberUserId in EosLobbyManager.LobbyMembers)
        {
            EosNetworkLobbyMember existingMember = GetMember(memberUserId);
            if (existingMember == null)
            {
                // IsServer and IsLocal are computed only when a member is first seen; members
                // already present keep their flags even if EosLobbyManager.LobbyOwner changes.
                existingMember = new EosNetworkLobbyMember
                {
                    UserId = memberUserId,
                    IsServer = EosLobbyManager.LobbyOwner == memberUserId,
                    IsLocal = memberUserId == EosManager.LocalUser,
                };

                LobbyMembers.Add(existingMember);
                _membersDict[memberUserId] = existingMember;
                SetupNewMember(existingMember);

                // Example: members go 3 to 5 to 2; the peak becomes 5 and stays 5 after the drop.
                if (LobbyMembers.Count > LobbyMemberPeakCount)
                {
                    LobbyMemberPeakCount = LobbyMembers.Count;
                }
                // Fires after the member is in both the list and the dictionary and SetupNewMember
                // has run.
                OnMemberJoined?.Invoke(existingMember);
            }

            if (existingMember.IsServer)
            {
                LobbyOwner = existingMember;
            }
        }

        // Remove members that left
        var shutdown = false;
        // Iterating backwards lets RemoveAt(i) shift only entries already visited.
        for (int i = LobbyMembers.Count - 1; i >= 0; i--)
        {
            EosNetworkLobbyMember member = LobbyMembers[i] as EosNetworkLobbyMember;
            if (member == null) continue;

            if (!EosLobbyManager.LobbyMembers.Contains(member.UserId))
            {
                // Flag shutdown if the host left and the local user is a client
                if (!IsLobbyOwner && member.IsServer)
                {
                    // The shutdown is deferred until after the loop so every departed member is
                    // cleaned up and announced first.
                    shutdown = true;
                }
                CleanupNetworkComponentsAfterMemberLeave(member);
                CleanupMember(member);
                LobbyMembers.RemoveAt(i);
                // The entry is set to null rather than removed, and GetMember returns null for it
                // either way.
                _membersDict[member.UserId] = null;
                OnMemberLeft?.Invoke(member);
            }
        }

        if (shutdown)
        {
            Network.Instance.Shutdown(NetworkShutdownReason.ServerLeft);
        }
    }

    private void SetupNewMember(EosNetworkLobbyMember member)
    {
        // Only the local member updates LocalLobbyMember; it gets an index only when this side
        // owns the lobby.
        if (member.IsLocal)
        {
            LocalLobbyMember = member;
            member.Status = NetworkConnectionStatus.IsLocal;
            if (IsLobbyOwner)
            {
                member.Index = CreateMemberIndex(member);
            }
        }
    }

    private void CleanupMember(EosNetworkLobbyMember member)
    {
        if (member.IsLocal)
        {
            LocalLobbyMember = null;
        }
    }
}
