// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.LobbyModification, a handle that collects changes to a lobby before UpdateLobby sends them.
// No EOS runtime runs on this machine, so no lobby and no such handle is ever handed out; its calls report NotConfigured.
namespace Epic.OnlineServices.Lobby
{
    public sealed class LobbyModification
    {
        private LobbyModification()
        {
        }

        public Result AddAttribute(ref LobbyModificationAddAttributeOptions options)
        {
            return Result.NotConfigured;
        }

        public Result SetPermissionLevel(ref LobbyModificationSetPermissionLevelOptions options)
        {
            return Result.NotConfigured;
        }

        public void Release()
        {
        }
    }

    public struct LobbyModificationAddAttributeOptions
    {
        public AttributeData Attribute { get; set; }
        public LobbyAttributeVisibility Visibility { get; set; }
    }

    public struct LobbyModificationSetPermissionLevelOptions
    {
        public LobbyPermissionLevel PermissionLevel { get; set; }
    }
}
