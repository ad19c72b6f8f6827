/*
 * Wraps the Epic Online Services lobby interface in static state for the local user. It creates a
 * lobby and tags it with backend, host id and optional room code attributes, finds a lobby by room
 * code with retries, and joins or leaves a lobby, while keeping a cached owner and member list.
 * Creation, updates, search, join and leave finish in SDK callbacks that pass a success flag, and
 * for create, find and join a lobby id, to the caller's onComplete. Initialize must run after
 * EosManager.Platform exists, so that member status notifications refresh LobbyMembers and raise
 * OnLobbyMembersChanged.
 */
using Epic.OnlineServices;
using Epic.OnlineServices.Lobby;
using System.Collections.Generic;


public static class EosLobbyManger
{
    /// <summary>
    /// Guards Initialize so the status notification is registered once; Cleanup does not reset it,
    /// so a later Initialize call returns early.
    /// </summary>
    public static bool IsInitialized { get; private set; } = false;

    /// <summary>
    /// Set by UpdateLobbyMembers and set back to null by Cleanup and OnLeftLobby.
    /// </summary>
    public static ProductUserId LobbyOwner { get; private set; } = null;
    /// <summary>
    /// Cleared and refilled in place rather than replaced, so code holding this list sees each
    /// refresh; the capacity of 8 only preallocates and the list still grows past it.
    /// </summary>
    public static List<ProductUserId> LobbyMembers { get; private set; } = new List<ProductUserId>(8);

    /// <summary>
    /// On create this carries the id returned by the service; on join it carries the id the caller
    /// passed in.
    /// </summary>
    public static System.Action<Utf8String> OnLobbyJoined;
    /// <summary>
    /// Raised after every successful refresh, even when the membership is the same as before.
    /// </summary>
    public static System.Action OnLobbyMembersChanged;


    public static void Initialize()
    {
        if (IsInitialized)
        {
            return;
        }

        IsInitialized = true;


        var options = new AddNotifyLobbyMemberStatusReceivedOptions();
        // Each member status event, for any lobby the SDK reports, triggers a full re-read of that
        // lobby's owner and members.
        EosManager.Platform.GetLobbyInterface()
            .AddNotifyLobbyMemberStatusReceived(ref options, null, OnReceivedLobbyInformation);
    }


    /// <summary>
    /// Clears only local state; it neither leaves the lobby nor removes the notification, and
    /// IsInitialized stays true.
    /// </summary>
    public static void Cleanup()
    {
        LobbyOwner = null;
        LobbyMembers.Clear();
    }


    private static void OnReceivedLobbyInformation(ref LobbyMemberStatusReceivedCallbackInfo data)
    {
        UpdateLobbyMembers((string)data.LobbyId);
    }


    public static void CreateLobby(string roomCode, uint maxLobbyMembers, LobbyPermissionLevel permissionLevel,
        System.Action<bool, Utf8String> onComplete = null)
    {
        // Join by id is enabled because JoinLobby uses JoinLobbyById, which relies on it.
        var options = new CreateLobbyOptions()
        {
            LocalUserId = EosManager.LocalUser,
            PermissionLevel = permissionLevel,
            PresenceEnabled = true,
            EnableJoinById = true,
            MaxLobbyMembers = maxLobbyMembers,
            BucketId = "default_bucket"
        };

        // The lambda carries roomCode and onComplete into the completion handler, since the SDK
        // callback only delivers the result info.
        EosManager.Platform.GetLobbyInterface().CreateLobby(ref options, null,
            (ref CreateLobbyCallbackInfo data) => { OnCreateLobbyComplete(ref data, roomCode, onComplete); });
    }


    /// <summary>
    /// On success, writes the attributes one at a time in a fixed order: backend, then host id,
    /// then room code if enabled. Each write starts only after the previous one succeeded, and any
    /// failure ends the chain with onComplete(false, null) and no OnLobbyJoined.
    /// </summary>
    private static void OnCreateLobbyComplete(ref CreateLobbyCallbackInfo data, string roomCode,
        System.Action<bool, Utf8String> onComplete)
    {
        if (data.ResultCode == Result.Success)
        {
            var createdLobbyId = data.LobbyId;

            // The backend enum is stored as its integer text, so a value of 1 becomes the
            // attribute "1".
            var backendValue = (int)Network.ConnectionManager.GetBackendType();
            AddAttributeToLobby((string)createdLobbyId, NetworkBackendKey, backendValue.ToString(), backendAttributeSuccess =>
            {
                if (backendAttributeSuccess)
                {
                    AddAttributeToLobby((string)createdLobbyId, HostIdKey, Network.ConnectionManager.GetLocalUserId(),
                        hostIdAttributeSuccess =>
                        {
                            if (!hostIdAttributeSuccess)
                            {
                                onComplete?.Invoke(false, null);
                            }
                            else if (Network.Config.EnableRoomCodes)
                            {
                                // only add room code if room codes are enabled
                                AddAttributeToLobby((string)createdLobbyId, RoomCodeKey, roomCode, roomCodeAttributeSuccess =>
                                {
                                    if (roomCodeAttributeSuccess)
                                    {
                                        // OnLobbyJoined is raised before onComplete, so its
                                        // listeners run before the caller's continuation.
                                        OnLobbyJoined?.Invoke(createdLobbyId);

                                        // the code worked
                                        onComplete?.Invoke(true, createdLobbyId);
                                    }
                                    else
                                    {
                                        onComplete?.Invoke(false, null);
                                    }
                                });
                            }
                            else
                            {
                                // room codes are disabled, so no room code is added
                                OnLobbyJoined?.Invoke(createdLobbyId);
                                onComplete?.Invoke(true, createdLobbyId);
                            }
                        });
                }
                else
                {
                    onComplete?.Invoke(false, null);
                }
            });
        }
        else
        {
            // A failed creation writes no attributes and skips OnLobbyJoined.
            Log.Error($"[EOS] Creating Lobby failed: {data.ResultCode}");
            onComplete?.Invoke(false, null);
        }
    }


    /// <summary>
    /// Each call builds its own modification holding one public attribute and submits it as a
    /// separate lobby update. Handle creation failure reports false at once; otherwise the result
    /// arrives later through OnAddAttributeToLobbyComplete.
    /// </summary>
    public static void AddAttributeToLobby(string lobbyId, string attributeName, string attributeValue,
        System.Action<bool> onComplete = null)
    {
        var optionsLobbyModification = new UpdateLobbyModificationOptions()
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser
        };


        var result = EosManager.Platform.GetLobbyInterface().UpdateLobbyModification(ref optionsLobbyModification,
            out var modification);

        if (result != Result.Success || modification == null)
        {
            Log.Error($"Creating lobby modification failed: {result}", "[color=brown]EOS[/color]");
            onComplete?.Invoke(false);
            return;
        }


        // The attribute value is stored as text, which is why numeric values such as the backend
        // are converted to strings first.
        var attributeData = new AttributeData
        {
            Key = attributeName,
            Value = attributeValue
        };


        // Add an attribute modification
        var addAttributeOptions = new LobbyModificationAddAttributeOptions
        {
            Attribute = attributeData,
            Visibility = LobbyAttributeVisibility.Public
        };
        modification.AddAttribute(ref addAttributeOptions);


        var updateOptions = new UpdateLobbyOptions
        {
            LobbyModificationHandle = modification
        };


        EosManager.Platform.GetLobbyInterface()
            .UpdateLobby(ref updateOptions, null,
                (ref UpdateLobbyCallbackInfo data) => OnAddAttributeToLobbyComplete(ref data, onComplete));
    }

    private static void OnAddAttributeToLobbyComplete(ref UpdateLobbyCallbackInfo data, System.Action<bool> onComplete)
    {
        bool success = data.ResultCode == Result.Success;

        if (!success)
        {
            Log.Error($"Adding attribute to Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");
        }

        // Called on both paths so the caller's chain always continues or stops.
        onComplete?.Invoke(success);
    }


    /// <summary>
    /// Reads from the locally cached lobby details without a network round trip and returns null
    /// when the handle or the key cannot be copied. The handle is released on every return path.
    /// </summary>
    public static string GetAttributeFromLobby(string lobbyId, string attributeName)
    {
        var options = new CopyLobbyDetailsHandleOptions
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId
        };
        Result result =
            EosManager.Platform.GetLobbyInterface().CopyLobbyDetailsHandle(ref options, out var lobbyDetails);
        if (result != Result.Success)
        {
            Log.Error($"Failed to copy lobby details handle: {result}", "[color=brown]EOS[/color]");
            // The handle may be null when the copy fails, hence the null-conditional release.
            lobbyDetails?.Release();
            return null;
        }

        var attributeOptions = new LobbyDetailsCopyAttributeByKeyOptions
        {
            AttrKey = attributeName
        };
        // A key absent from the lobby makes this fail, which falls through to the null return.
        Result attributeResult = lobbyDetails.CopyAttributeByKey(ref attributeOptions, out var attribute);
        if (attributeResult == Result.Success)
        {
            // The value is read as text, matching how AddAttributeToLobby writes every attribute.
            var resultValue = attribute?.Data?.Value.AsUtf8;
            lobbyDetails?.Release();
            return (string)resultValue;
        }
        lobbyDetails?.Release();
        return null;
    }


    /// <summary>
    /// Searches for lobbies whose room code attribute equals roomCode. When a search fails or
    /// yields no readable result, it schedules a fresh search with one fewer retry, until retries
    /// run out.
    /// </summary>
    public static void FindLobby(string roomCode, int retryCount, System.Action<bool, Utf8String> onComplete = null)
    {
        var optionsCreateLobbySearch = new CreateLobbySearchOptions
        {
            MaxResults = 8
        };
        // At most eight matches are requested; only the first readable one is used.
        EosManager.Platform.GetLobbyInterface().CreateLobbySearch(ref optionsCreateLobbySearch, out var lobbySearchHandle);

        var optionsSetParameters = new LobbySearchSetParameterOptions
        {
            Parameter = new AttributeData { Key = RoomCodeKey, Value = roomCode },
            ComparisonOp = ComparisonOp.Equal
        };

        // The key must match the one CreateLobby writes, or no lobby will ever match.
        lobbySearchHandle.SetParameter(ref optionsSetParameters);

        var optionsFind = new LobbySearchFindOptions()
        {
            LocalUserId = EosManager.LocalUser
        };

        // The search handle is captured so the completion can read the results it collected.
        lobbySearchHandle.Find(ref optionsFind, null,
            (ref LobbySearchFindCallbackInfo data) => { OnFindLobbyComplete(ref data, lobbySearchHandle, roomCode, retryCount, onComplete); });
    }

    private static void OnFindLobbyComplete(ref LobbySearchFindCallbackInfo data, LobbySearch lobbySearchHandle,
        string roomCode, int retryCount, System.Action<bool, Utf8String> onComplete)
    {
        if (data.ResultCode == Result.Success)
        {
            var whatisaget = new LobbySearchGetSearchResultCountOptions();
            var findingResult = lobbySearchHandle.GetSearchResultCount(ref whatisaget);
            uint count = findingResult;

            // Results that cannot be copied or lack info are skipped, so a later match can still
            // be returned.
            for (uint lobbyIndex = 0; lobbyIndex < count; ++lobbyIndex)
            {
                var whatisaget2 = new LobbySearchCopySearchResultByIndexOptions { LobbyIndex = lobbyIndex };
                var result = lobbySearchHandle.CopySearchResultByIndex(ref whatisaget2, out var lobbyDetails);

                if (result != Result.Success || lobbyDetails == null) continue;

                var whatisaget3 = new LobbyDetailsCopyInfoOptions();
                result = lobbyDetails.CopyInfo(ref whatisaget3, out var info);


                if (result != Result.Success || !info.HasValue) continue;


                // Reports the first usable lobby id and returns, so no retry is scheduled.
                onComplete?.Invoke(true, info?.LobbyId);
                return;
            }
        }


        // Reached after a failed search or no usable result. With retryCount 3, a lobby that never
        // appears is searched four times (3, 2, 1, 0) before onComplete(false, null).
        if (retryCount > 0)
        {
            WaitJob.Create(job =>
            {
                FindLobby(roomCode, retryCount - 1, onComplete);
            }, 2);
        }
        else
        {
            onComplete?.Invoke(false, null);
        }
    }


    /// <summary>
    /// The lobby id usually comes from FindLobby. The outcome is reported through
    /// OnJoinLobbyComplete.
    /// </summary>
    public static void JoinLobby(string lobbyId, System.Action<bool, Utf8String> onComplete = null)
    {
        var optionsJoinLobbyById = new JoinLobbyByIdOptions
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId
        };
        EosManager.Platform.GetLobbyInterface().JoinLobbyById(ref optionsJoinLobbyById, null,
            (ref JoinLobbyByIdCallbackInfo data) => { OnJoinLobbyComplete(ref data, lobbyId, onComplete); });
    }

    private static void OnJoinLobbyComplete(ref JoinLobbyByIdCallbackInfo data, string lobbyId,
        System.Action<bool, Utf8String> onComplete)
    {
        Utf8String foundLobbyId = null;
        bool success = data.ResultCode == Result.Success;

        if (success)
        {
            foundLobbyId = data.LobbyId;
            // The event gets the requested id, while onComplete below gets the id the service
            // reported.
            OnLobbyJoined?.Invoke(lobbyId);
        }
        else
        {
            Log.Error($"Joining Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");
        }

        // On failure the id passed on is null.
        onComplete?.Invoke(success, foundLobbyId);
    }


    public static void LeaveLobby(Utf8String lobbyId, System.Action<bool> onComplete = null)
    {
        var optionsLeaveLobby = new LeaveLobbyOptions
        {
            LocalUserId = EosManager.LocalUser,
            LobbyId = lobbyId
        };
        EosManager.Platform.GetLobbyInterface().LeaveLobby(ref optionsLeaveLobby, null,
            (ref LeaveLobbyCallbackInfo data) => { OnLeftLobby(ref data, onComplete); });
    }

    /// <summary>
    /// Local owner and members are cleared even when leaving fails, so the cache never outlives a
    /// leave attempt.
    /// </summary>
    private static void OnLeftLobby(ref LeaveLobbyCallbackInfo data, System.Action<bool> onComplete)
    {
        LobbyOwner = null;
        LobbyMembers.Clear();

        bool success = data.ResultCode == Result.Success;

        if (!success)
        {
            Log.Error($"Leaving Lobby failed: {data.ResultCode}", "[color=brown]EOS[/color]");
        }

        onComplete?.Invoke(success);
    }


    /// <summary>
    /// Rebuilds LobbyOwner and LobbyMembers from the cached lobby details. Listeners of
    /// OnLobbyMembersChanged run before onComplete.
    /// </summary>
    public static void UpdateLobbyMembers(string lobbyId, System.Action<bool> onComplete = null)
    {
        var optionsCopyDetailsHandle = new CopyLobbyDetailsHandleOptions
        {
            LobbyId = lobbyId,
            LocalUserId = EosManager.LocalUser
        };
        Result result = EosManager.Platform.GetLobbyInterface()
            .CopyLobbyDetailsHandle(ref optionsCopyDetailsHandle, out var lobbyDetails);

        // On failure the previous owner and member list stay as they were and no change event is
        // raised.
        if (result == Result.Success)
        {
            // Clearing first keeps departed members from lingering; the list is then refilled in
            // member index order.
            LobbyMembers.Clear();

            var options1 = new LobbyDetailsGetLobbyOwnerOptions();
            LobbyOwner = lobbyDetails.GetLobbyOwner(ref options1);


            var options2 = new LobbyDetailsGetMemberCountOptions();
            uint memberCount = lobbyDetails.GetMemberCount(ref options2);

            var optionsGetMemberByIndex = new LobbyDetailsGetMemberByIndexOptions();
            for (uint i = 0; i < memberCount; ++i)
            {
                optionsGetMemberByIndex.MemberIndex = i;

                ProductUserId memberId = lobbyDetails.GetMemberByIndex(ref optionsGetMemberByIndex);
                LobbyMembers.Add(memberId);
            }

            OnLobbyMembersChanged?.Invoke();

            onComplete?.Invoke(true);
            // Released only after the callbacks, so the handle stays valid while they run.
            lobbyDetails.Release();
        }
        else
        {
            onComplete?.Invoke(false);
        }
    }

    /// <summary>
    /// These keys are shared between attribute writes and the room code search; renaming one side
    /// breaks lookups.
    /// </summary>
    const string RoomCodeKey = "RoomCode";
    const string NetworkBackendKey = "NetworkBackend";
    const string HostIdKey = "HostId";
}
