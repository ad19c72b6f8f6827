// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback infos and callbacks of Epic.OnlineServices.Lobby.LobbyInterface's calls.
namespace Epic.OnlineServices.Lobby
{
    public struct AddNotifyLobbyMemberStatusReceivedOptions
    {
    }

    /// <summary>
    /// The callback infos here have no ClientData, unlike the SDK's, which hand back the clientData
    /// object given to the call.
    /// </summary>
    public struct LobbyMemberStatusReceivedCallbackInfo
    {
        public Utf8String LobbyId { get; set; }
        public ProductUserId TargetUserId { get; set; }
        public LobbyMemberStatus CurrentStatus { get; set; }
    }

    public delegate void OnLobbyMemberStatusReceivedCallback(ref LobbyMemberStatusReceivedCallbackInfo data);

    /// <summary>
    /// This has fewer fields than the SDK's CreateLobbyOptions, for example no LobbyId or
    /// AllowInvites.
    /// </summary>
    public struct CreateLobbyOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public uint MaxLobbyMembers { get; set; }
        public LobbyPermissionLevel PermissionLevel { get; set; }
        public bool PresenceEnabled { get; set; }
        public Utf8String BucketId { get; set; }
        public bool EnableJoinById { get; set; }
        public bool EnableRTCRoom { get; set; }
        public LobbyRTCRoomJoinActionType RTCRoomJoinActionType { get; set; }
        public LocalRTCOptions LocalRTCOptions { get; set; }
    }

    public struct CreateLobbyCallbackInfo
    {
        public Result ResultCode { get; set; }
        public Utf8String LobbyId { get; set; }
    }

    public delegate void OnCreateLobbyCallback(ref CreateLobbyCallbackInfo data);

    public struct UpdateLobbyModificationOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String LobbyId { get; set; }
    }

    public struct UpdateLobbyOptions
    {
        public LobbyModification LobbyModificationHandle { get; set; }
    }

    public struct UpdateLobbyCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnUpdateLobbyCallback(ref UpdateLobbyCallbackInfo data);

    public struct CopyLobbyDetailsHandleOptions
    {
        public Utf8String LobbyId { get; set; }
        public ProductUserId LocalUserId { get; set; }
    }

    public struct CreateLobbySearchOptions
    {
        public uint MaxResults { get; set; }
    }

    public struct JoinLobbyByIdOptions
    {
        public Utf8String LobbyId { get; set; }
        public ProductUserId LocalUserId { get; set; }
        public LobbyRTCRoomJoinActionType RTCRoomJoinActionType { get; set; }
        public LocalRTCOptions LocalRTCOptions { get; set; }
    }

    public struct JoinLobbyByIdCallbackInfo
    {
        public Result ResultCode { get; set; }
        public Utf8String LobbyId { get; set; }
    }

    public delegate void OnJoinLobbyByIdCallback(ref JoinLobbyByIdCallbackInfo data);

    public struct LeaveLobbyOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String LobbyId { get; set; }
    }

    public struct LeaveLobbyCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnLeaveLobbyCallback(ref LeaveLobbyCallbackInfo data);

    public struct KickMemberOptions
    {
        public Utf8String LobbyId { get; set; }
        public ProductUserId LocalUserId { get; set; }
        public ProductUserId TargetUserId { get; set; }
    }

    public struct KickMemberCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnKickMemberCallback(ref KickMemberCallbackInfo data);

    public struct GetRTCRoomNameOptions
    {
        public Utf8String LobbyId { get; set; }
        public ProductUserId LocalUserId { get; set; }
    }
}
