// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.LobbyInterface, EOS lobbies: create, find, join, leave, kick, attributes and the lobby's RTC room.
// No EOS runtime runs on this machine and no platform exists, so there is no lobby: every call does nothing and reports
// NotConfigured (through its callback where it has one), handles and room names come out null, and notifications are
// never registered (id 0).
namespace Epic.OnlineServices.Lobby
{
    public sealed class LobbyInterface
    {
        internal LobbyInterface()
        {
        }

        public ulong AddNotifyLobbyMemberStatusReceived(ref AddNotifyLobbyMemberStatusReceivedOptions options, object clientData, OnLobbyMemberStatusReceivedCallback notificationFn)
        {
            return 0;
        }

        public void CreateLobby(ref CreateLobbyOptions options, object clientData, OnCreateLobbyCallback completionDelegate)
        {
            var callbackInfo = new CreateLobbyCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public Result UpdateLobbyModification(ref UpdateLobbyModificationOptions options, out LobbyModification outLobbyModificationHandle)
        {
            outLobbyModificationHandle = null;
            return Result.NotConfigured;
        }

        public void UpdateLobby(ref UpdateLobbyOptions options, object clientData, OnUpdateLobbyCallback completionDelegate)
        {
            var callbackInfo = new UpdateLobbyCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public Result CopyLobbyDetailsHandle(ref CopyLobbyDetailsHandleOptions options, out LobbyDetails outLobbyDetailsHandle)
        {
            outLobbyDetailsHandle = null;
            return Result.NotConfigured;
        }

        public Result CreateLobbySearch(ref CreateLobbySearchOptions options, out LobbySearch outLobbySearchHandle)
        {
            outLobbySearchHandle = null;
            return Result.NotConfigured;
        }

        public void JoinLobbyById(ref JoinLobbyByIdOptions options, object clientData, OnJoinLobbyByIdCallback completionDelegate)
        {
            var callbackInfo = new JoinLobbyByIdCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public void LeaveLobby(ref LeaveLobbyOptions options, object clientData, OnLeaveLobbyCallback completionDelegate)
        {
            var callbackInfo = new LeaveLobbyCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public void KickMember(ref KickMemberOptions options, object clientData, OnKickMemberCallback completionDelegate)
        {
            var callbackInfo = new KickMemberCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public Result GetRTCRoomName(ref GetRTCRoomNameOptions options, out Utf8String outBuffer)
        {
            outBuffer = null;
            return Result.NotConfigured;
        }
    }
}
