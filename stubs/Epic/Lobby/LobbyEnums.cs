// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the lobby enums Epic.OnlineServices.Lobby.LobbyPermissionLevel, LobbyAttributeVisibility, LobbyMemberStatus and LobbyRTCRoomJoinActionType.
// Only the values the game names are here.
namespace Epic.OnlineServices.Lobby
{
    public enum LobbyPermissionLevel
    {
        Publicadvertised,
        Joinviapresence,
        Inviteonly,
    }

    public enum LobbyAttributeVisibility
    {
        Public,
    }

    public enum LobbyMemberStatus
    {
        Kicked,
    }

    public enum LobbyRTCRoomJoinActionType
    {
        AutomaticJoin,
    }
}
