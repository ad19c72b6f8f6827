/*
 * Wraps the EOS lobby interface in static methods that create, find, join, leave and change
 * lobbies for the local user. It keeps the current lobby's id, owner and member list in shared
 * static state. Each operation builds an options struct and calls the lobby, reports or platform
 * interface, and reports success through an optional callback once the SDK answers. Initialize
 * must run before lobby events are tracked: its member-status handler refreshes the member list
 * for the current lobby and shuts the network down when the local user is kicked. Creating a lobby
 * chains into writing its public attributes, and only after that is the lobby recorded as current
 * and OnLobbyJoined raised.
 */
using Godot;
using System;
using System.Collections.Generic;
using Epic.OnlineServices;
using Epic.OnlineServices.Lobby;
using Epic.OnlineServices.P2P;
using Epic.OnlineServices.Reports;

//=======================
// EOS LOBBY MANAGER
//=======================
public static class EosLobbyManager
{
	//------------------------------
	// Events
	//------------------------------
	public static Action<Utf8String> OnLobbyJoined;
	/// <summary>
	/// Raised by UpdateLobbyMembers after LobbyMembers and LobbyOwner have been rebuilt, and before
	/// that method's own completion callback.
	/// </summary>
	public static Action OnLobbyMembersChanged;

    /// <summary>
    /// Id of the lobby the local user was kicked from, as a string. LeaveLobby uses it to keep a
    /// failed leave of that lobby out of the error log, then clears it.
    /// </summary>
    private static string _kickedLobbyId;

    /// <summary>
    /// Set by Initialize and never reset here, so the member-status handler is registered at most
    /// once.
    /// </summary>
    public static bool IsInitialized { get; private set; }
    /// <summary>
    /// Current lobby. It is set only after a successful create with attributes, or a successful
    /// join, and it is cleared to null when a leave completes, whatever the leave's result.
    /// </summary>
    public static Utf8String LobbyId { get; private set; }
    public static ProductUserId LobbyOwner { get; private set; }
    /// <summary>
    /// Rebuilt from the SDK's cached lobby details by UpdateLobbyMembers. The initial capacity of 8
    /// only presizes the list and is not a limit.
    /// </summary>
    public static List<ProductUserId> LobbyMembers { get; } = new(8);

    public static void Initialize()
    {
        if (IsInitialized)
            return;
        // The flag is set before the handler is registered, so a second call returns early and
        // cannot add another handler.
        IsInitialized = true;

        var options = new AddNotifyLobbyMemberStatusReceivedOptions();
        // The notification id returned here is not kept, so nothing in this class can remove the
        // handler later.
        EosManager.Platform.GetLobbyInterface().AddNotifyLobbyMemberStatusReceived(ref options, null, (ref LobbyMemberStatusReceivedCallbackInfo data) =>
        {
            // Member-list refreshes happen only for the current lobby, but the kick check below
            // runs for a status change in any lobby.
            if (data.LobbyId == LobbyId)
                UpdateLobbyMembers(data.LobbyId);

            // Shutdown if we're kicked
            if (data.TargetUserId == EosManager.LocalUser && data.CurrentStatus == LobbyMemberStatus.Kicked)
            {
                // Stored as a string so LeaveLobby can compare it by value. A null LobbyId stores
                // null.
                _kickedLobbyId = data.LobbyId?.ToString();
                Network.Instance.Shutdown(NetworkShutdownReason.Kicked);
            }
        });
    }

    /// <summary>
    /// Resets only the owner and members. LobbyId, the kick marker and the registered handler stay
    /// as they are.
    /// </summary>
    public static void Cleanup()
    {
        LobbyOwner = null;
        LobbyMembers.Clear();
    }

    public static void CreateLobby(string roomCode, uint maxLobbyMembers, NetworkLobbyVisibility permissionLevel, NetworkCrossplayPlatform crossplayPlatform, Action<bool, Utf8String> onComplete = null)
    {
        var visibility = ToPermissionLevel(permissionLevel);

        // Presence and join-by-id are always enabled, so JoinLobby can reach the lobby by its id.
        var options = new CreateLobbyOptions()
        {
            LocalUserId = EosManager.LocalUser,
            PermissionLevel = visibility,
            PresenceEnabled = true,
            EnableJoinById = true,
            MaxLobbyMembers = maxLobbyMembers,
            BucketId = EosConstants.Bucket
        };

        // With RTC on, the local user joins the lobby's voice room automatically. Input is handled
        // by the SDK, and output is manual only when the config asks for it.
        if (EosManager.Config.IsRtcEnabled)
        {
            options.EnableRTCRoom = true;
            options.RTCRoomJoinActionType = LobbyRTCRoomJoinActionType.AutomaticJoin;
            options.LocalRTCOptions = new LocalRTCOptions
            {
                UseManualAudioInput = false,
                UseManualAudioOutput = EosManager.Config.RtcUseManualAudioOutput,
                LocalAudioDeviceInputStartsMuted = false
            };
        }

        EosManager.Platform.GetLobbyInterface().CreateLobby(ref options, null, (ref CreateLobbyCallbackInfo data) =>
        {
            // On failure nothing is stored and onComplete receives (false, null).
            if (data.ResultCode == Result.Success)
            {
                var createdLobbyId = data.LobbyId;

                int NetworkBackendValue = 1;
                // Attributes4 is a shared static buffer whose four slots are overwritten here.
                // AddAttributesToLobby reads them synchronously before it returns.
                Attributes4[0] = new() { Key = EosConstants.NetworkBackendKey, Value = NetworkBackendValue.ToString() };
                Attributes4[1] = new() { Key = EosConstants.HostIdKey, Value = Network.ConnectionManager.GetLocalUserId() };
                // FindLobby matches lobbies on this room-code attribute by equality.
                Attributes4[2] = new() { Key = EosConstants.RoomCodeKey, Value = roomCode };

                // The platform enum is stored as its integer text, so a value of 2 becomes "2".
                Attributes4[3] = new() { Key = EosConstants.PlatformKey, Value = ((int)crossplayPlatform).ToString() };

                // The lobby already exists on the service at this point. If the attribute update
                // fails, LobbyId keeps its old value and the caller is told that creation failed.
                AddAttributesToLobby(createdLobbyId, Attributes4, addAttributeSuccess =>
                {
                    if (addAttributeSuccess)
                    {
                        // LobbyId is set before OnLobbyJoined, so handlers that read it see the
                        // new lobby.
                        LobbyId = createdLobbyId;
                        OnLobbyJoined?.Invoke(createdLobbyId);
                        onComplete?.Invoke(true, createdLobbyId);
                    }
                    else
                    {
                        Log.Error("[EOS] Creating Lobby failed: Failed to set attributes");
                        onComplete?.Invoke(false, null);
                    }
                });
            }
            else
            {
                Log.Error($"[EOS] Creating Lobby failed: {data.ResultCode}");
                onComplete?.Invoke(false, null);
            }
        });
    }

    /// <summary>
    /// Single-slot shared buffer that EosNetworkLobbyManager_Cs fills before it calls
    /// AddAttributesToLobby.
    /// </summary>
    public static readonly AttributeData[] Attributes1 = new AttributeData[1];
    /// <summary>
    /// Wraps one key/value pair in a new one-element array and passes it to AddAttributesToLobby.
    /// </summary>
    public static void AddAttributeToLobby(Utf8String lobbyId, string key, string value, Action<bool> onComplete = null)
    {
        AddAttributesToLobby(lobbyId, new AttributeData[]
        {
            new() { Key = key, Value = value },

        }, onComplete);
    }
    
    /// <summary>
    /// Four-slot shared buffer that CreateLobby fills with the backend, host id, room code and
    /// platform.
    /// </summary>
    public static readonly AttributeData[] Attributes4 = new AttributeData[4];
    /// <summary>
    /// Adds every entry of attributes as a public attribute on one modification handle, then
    /// submits them all in a single UpdateLobby call. onComplete gets true only if the service
    /// accepts the update. The array is read only during this call, before the asynchronous part
    /// starts.
    /// </summary>
    public static void AddAttributesToLobby(Utf8String lobbyId, AttributeData[] attributes, Action<bool> onComplete = null)
    {
        var options = new UpdateLobbyModificationOptions()
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser,
        };

        // The modification handle is not released after the update.
        var result = EosManager.Platform.GetLobbyInterface().UpdateLobbyModification(ref options, out var lobbyModification);

        // If the handle cannot be created, false is reported at once and nothing is sent.
        if (result != Result.Success || lobbyModification == null)
        {
            Log.Error($"Creating lobby modification failed: {result}", "[color=brown]EOS[/color]");
            onComplete?.Invoke(false);
            return;
        }
        
        foreach (var attribute in attributes)
        {
            var addAttributeOptions = new LobbyModificationAddAttributeOptions()
            {
                Attribute = attribute,
                Visibility = LobbyAttributeVisibility.Public
            };
            
            // The result of each AddAttribute is not checked, so the reported outcome rests on the
            // UpdateLobby result alone.
            lobbyModification.AddAttribute(ref addAttributeOptions);
        }

        var updateOptions = new UpdateLobbyOptions()
        {
            LobbyModificationHandle = lobbyModification
        };
        
        EosManager.Platform.GetLobbyInterface().UpdateLobby(ref updateOptions, null, (ref UpdateLobbyCallbackInfo data) =>
        {
            var isSuccess = data.ResultCode == Result.Success;
            if (!isSuccess)
                Log.Error($"Adding attribute to Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");

            onComplete?.Invoke(isSuccess);
        });
    }
    
    /// <summary>
    /// Changes who may join the lobby in two steps, like the attribute update: build a modification
    /// with the mapped permission level, then submit it with UpdateLobby.
    /// </summary>
    public static void UpdateLobbyPermissionLevel(Utf8String lobbyId, NetworkLobbyVisibility visibility, Action<bool> onComplete = null)
    {
        var options = new UpdateLobbyModificationOptions()
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser,
        };

        // Unlike AddAttributesToLobby, this path releases the handle on every exit.
        var result = EosManager.Platform.GetLobbyInterface().UpdateLobbyModification(ref options, out var lobbyModification);

        if (result != Result.Success || lobbyModification == null)
        {
            Log.Error($"Creating lobby modification for permission level failed: {result}", "[color=brown]EOS[/color]");
            onComplete?.Invoke(false);
            return;
        }
        
        var permissionOptions = new LobbyModificationSetPermissionLevelOptions()
        {
            PermissionLevel = ToPermissionLevel(visibility),
        };
        var permissionResult = lobbyModification.SetPermissionLevel(ref permissionOptions);
        // A rejected permission level stops before UpdateLobby, so the lobby is left as it was.
        if (permissionResult != Result.Success)
        {
            Log.Error($"Setting lobby permission level failed: {permissionResult}", "[color=brown]EOS[/color]");
            lobbyModification.Release();
            onComplete?.Invoke(false);
            return;
        }

        var updateOptions = new UpdateLobbyOptions()
        {
            LobbyModificationHandle = lobbyModification
        };

        EosManager.Platform.GetLobbyInterface().UpdateLobby(ref updateOptions, null, (ref UpdateLobbyCallbackInfo data) =>
        {
            // The handle is released once the SDK has answered, before onComplete runs.
            lobbyModification.Release();

            var isSuccess = data.ResultCode == Result.Success;
            if (!isSuccess)
                Log.Error($"Updating lobby permission level failed: {data.ResultCode}", "[color=brown]EOS[/color]");

            onComplete?.Invoke(isSuccess);
        });
    }

    /// <summary>
    /// Maps visibility to EOS levels: Private becomes Inviteonly, FriendsOnly becomes
    /// Joinviapresence, and every other value falls through to Publicadvertised.
    /// </summary>
    private static LobbyPermissionLevel ToPermissionLevel(NetworkLobbyVisibility visibility)
    {
        if (visibility == NetworkLobbyVisibility.Private)
            return LobbyPermissionLevel.Inviteonly;
        if (visibility == NetworkLobbyVisibility.FriendsOnly)
            return LobbyPermissionLevel.Joinviapresence;

        return LobbyPermissionLevel.Publicadvertised;
    }

    /// <summary>
    /// Reads one attribute from the SDK's local copy of the lobby details. It returns the
    /// attribute's string value, or null when the details handle or the key cannot be copied.
    /// </summary>
    public static string GetAttributeFromLobby(Utf8String lobbyId, Utf8String attributeName)
    {
        var detailOptions = new CopyLobbyDetailsHandleOptions
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId,
        };
        var result = EosManager.Platform.GetLobbyInterface().CopyLobbyDetailsHandle(ref detailOptions, out var lobby);
        if (result != Result.Success)
        {
            Log.Error($"Failed to copy lobby details handle: {result}", "[color=brown]EOS[/color]");
            // The copied details handle is released on every exit path of this method.
            lobby?.Release();
            return null;
        }

        var detailsOptions = new LobbyDetailsCopyAttributeByKeyOptions { AttrKey = attributeName };
        if (lobby.CopyAttributeByKey(ref detailsOptions, out var keyValue) == Result.Success)
		{
			// The value is read through AsUtf8 and converted to string on return. A null attribute
			// or value gives null.
			Utf8String searchResultCopy = keyValue?.Data?.Value.AsUtf8;
			lobby?.Release();
			return searchResultCopy;
		}

		lobby?.Release();
		return null;
    }

    /// <summary>
    /// Searches for lobbies whose room-code attribute equals roomCode and returns the id of the
    /// first result whose info can be copied. If the search fails or finds nothing usable, it runs
    /// again through WaitJob with one fewer retry. For example, retryCount 2 allows up to three
    /// searches before onComplete gets (false, null).
    /// </summary>
    public static void FindLobby(Utf8String roomCode, NetworkCrossplayPlatform crossplayPlatform, int retryCount, Action<bool, Utf8String> onComplete = null)
    {
        // At most 8 results are requested, and they are examined in the order the SDK returns
        // them.
        var createSearchOptions = new CreateLobbySearchOptions { MaxResults = 8 };
        EosManager.Platform.GetLobbyInterface().CreateLobbySearch(ref createSearchOptions, out var lobbySearchHandle);

        var setParamOptions = new LobbySearchSetParameterOptions
        {
            Parameter = new AttributeData
            {
                Key = EosConstants.RoomCodeKey,
                Value = roomCode
            },
            ComparisonOp = ComparisonOp.Equal
        };

        lobbySearchHandle.SetParameter(ref setParamOptions);
        var findOptions = new LobbySearchFindOptions() { LocalUserId = EosManager.LocalUser, };

        lobbySearchHandle.Find(ref findOptions, null, (ref LobbySearchFindCallbackInfo data) =>
        {
            if (data.ResultCode == Result.Success)
            {
                var countOptions = new LobbySearchGetSearchResultCountOptions();
                var searchResultCount = lobbySearchHandle.GetSearchResultCount(ref countOptions);
                for (uint i = 0; i < searchResultCount; i++)
                {
                    var copyOptions = new LobbySearchCopySearchResultByIndexOptions() { LobbyIndex = i };
                    var result = lobbySearchHandle.CopySearchResultByIndex(ref copyOptions, out var searchResultHandle);
                    if (result != Result.Success || searchResultHandle == null)
                        continue;

                    var detailsOptions = new LobbyDetailsCopyInfoOptions();
                    var copyInfoResult = searchResultHandle.CopyInfo(ref detailsOptions, out LobbyDetailsInfo? searchResultCopy);

                    if (copyInfoResult == Result.Success && searchResultCopy.HasValue)
                    {
                        // The first usable result wins, and later results are not examined.
                        onComplete?.Invoke(true, searchResultCopy.Value.LobbyId);
                        return;
                    }
                }
            }

            if (retryCount > 0) // Try again
            {
                WaitJob.Create((handle) => FindLobby(roomCode, crossplayPlatform, retryCount - 1, onComplete), 2);
            }
            else
            {
                onComplete?.Invoke(false, null);
            }
        });
    }

    /// <summary>
    /// Joins a lobby by its id. A sanctioned local user fails at once, and the service is not
    /// contacted.
    /// </summary>
    public static void JoinLobby(Utf8String lobbyId, Action<bool, Utf8String> onComplete = null)
    {
        if (EosManager.IsSanctioned)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        var options = new JoinLobbyByIdOptions()
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId,
        };

        // The join sets only the room join action and the local audio options. Whether the lobby
        // has a voice room is decided when the lobby is created.
        if (EosManager.Config.IsRtcEnabled)
        {
            options.RTCRoomJoinActionType = LobbyRTCRoomJoinActionType.AutomaticJoin;
            options.LocalRTCOptions = new LocalRTCOptions
            {
                UseManualAudioInput = false,
                UseManualAudioOutput = EosManager.Config.RtcUseManualAudioOutput,
                LocalAudioDeviceInputStartsMuted = false
            };
        }

        EosManager.Platform.GetLobbyInterface().JoinLobbyById(ref options, null, (ref JoinLobbyByIdCallbackInfo data) =>
        {
	        Utf8String joinedLobbyId = null;
	        var isSuccess = data.ResultCode == Result.Success;
	        if (isSuccess)
	        {
		        joinedLobbyId = data.LobbyId;
		        // Stored before OnLobbyJoined fires, in the same order as in CreateLobby.
		        LobbyId = joinedLobbyId;
		        OnLobbyJoined?.Invoke(lobbyId);
	        }
	        else
	        {
		        Log.Error($"Joining Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");
	        }

	        // On failure the callback gets (false, null).
	        onComplete?.Invoke(isSuccess, joinedLobbyId);
        });
    }

    /// <summary>
    /// Asks the service to remove the local user from the lobby. When the SDK answers, the current
    /// lobby, owner and members are cleared whatever the result.
    /// </summary>
    public static void LeaveLobby(Utf8String lobbyId, Action<bool> onComplete = null)
    {
        var options = new LeaveLobbyOptions()
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId,
        };

        EosManager.Platform.GetLobbyInterface().LeaveLobby(ref options, null, (ref LeaveLobbyCallbackInfo data) =>
        {
            LobbyOwner = null;
            LobbyMembers.Clear();
            LobbyId = null;

            var isSuccess = data.ResultCode == Result.Success;
            // A failed leave of the lobby the user was kicked from is not logged, while any other
            // failure is. The marker is cleared afterwards in both cases.
            if (!isSuccess && (_kickedLobbyId == null || _kickedLobbyId != lobbyId?.ToString()))
                Log.Error($"Leaving Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");

            _kickedLobbyId = null;
            onComplete?.Invoke(isSuccess);
        });
    }

    public static void KickLobbyMember(Utf8String lobbyId, ProductUserId targetUserId, Action<bool> onComplete = null)
    {
        var options = new KickMemberOptions()
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser,
            TargetUserId = targetUserId
        };

        // Failures are reported only through onComplete, and nothing is logged.
        EosManager.Platform.GetLobbyInterface().KickMember(ref options, null, (ref KickMemberCallbackInfo data) =>
        {
            var isSuccess = data.ResultCode == Result.Success;
            onComplete?.Invoke(isSuccess);
        });
    }

    /// <summary>
    /// Rebuilds LobbyMembers and LobbyOwner synchronously from the SDK's cached details for
    /// lobbyId. The list is cleared only after the details handle is copied, so a failed copy keeps
    /// the previous members and reports false.
    /// </summary>
    public static void UpdateLobbyMembers(Utf8String lobbyId, Action<bool> onComplete = null)
    {
        var localId = EosManager.LocalUser;

        var copyHandleOptions = new CopyLobbyDetailsHandleOptions()
        {
            LobbyId = lobbyId,
            LocalUserId = localId
        };

        var copyHandleResult = EosManager.Platform.GetLobbyInterface().CopyLobbyDetailsHandle(ref copyHandleOptions, out var lobbyDetails);
        if (copyHandleResult == Result.Success)
        {
            LobbyMembers.Clear();

            var ownerOptions = new LobbyDetailsGetLobbyOwnerOptions();
            LobbyOwner = lobbyDetails.GetLobbyOwner(ref ownerOptions);

            var memberCountOptions = new LobbyDetailsGetMemberCountOptions();
            var memberCount = lobbyDetails.GetMemberCount(ref memberCountOptions);
            var getMemberByIndexOptions = new LobbyDetailsGetMemberByIndexOptions();

            for (uint i = 0; i < memberCount; i++)
            {
                getMemberByIndexOptions.MemberIndex = i;
                var member = lobbyDetails.GetMemberByIndex(ref getMemberByIndexOptions);
                LobbyMembers.Add(member);
            }

            OnLobbyMembersChanged?.Invoke();
            onComplete?.Invoke(true);
            // Released only on the success path, which is the only path where a handle was
            // obtained.
            lobbyDetails.Release();
        }
        else
            onComplete?.Invoke(false);
    }

    /// <summary>
    /// Returns the name of the voice room tied to lobbyId, or null when the SDK cannot provide it.
    /// Setting logError to false lets callers check without writing to the error log.
    /// </summary>
    public static Utf8String GetRtcRoomName(Utf8String lobbyId, bool logError = true)
    {
        var roomNameOptions = new GetRTCRoomNameOptions
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser
        };

        var result = EosManager.Platform.GetLobbyInterface().GetRTCRoomName(ref roomNameOptions,
            out var outRTCRoomName);

        if (result == Result.Success)
            return outRTCRoomName;
        
        if(logError)
            Log.Error($"Failed to get RTC room name for lobby id: {LobbyId} with result: {result}", null);
        return null;
    }

    /// <summary>
    /// Sends a behaviour report against the member's EOS user. The category is always Other, the
    /// free text goes in the message, and only success or failure is passed back.
    /// </summary>
    public static void ReportPlayer(NetworkLobbyMember member, string text, Action<bool> onComplete = null)
    {
        var options = new SendPlayerBehaviorReportOptions()
        {
            Category = PlayerReportsCategory.Other,
            Message = text,
            ReportedUserId = member.EosUserId,
            ReporterUserId = EosManager.LocalUser
        };

        EosManager.Platform.GetReportsInterface().SendPlayerBehaviorReport(ref options, null, (ref SendPlayerBehaviorReportCompleteCallbackInfo data) =>
        {
            var isSuccess = data.ResultCode == Result.Success;
            onComplete?.Invoke(isSuccess);
        });
    }
}
