// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.LobbyDetails, a handle to the cached details of one lobby (owner, members, attributes, info), with the options of its calls.
// No EOS runtime runs on this machine, so no lobby and no such handle is ever handed out; its calls report NotConfigured,
// no owner and no members.
namespace Epic.OnlineServices.Lobby
{
    public sealed class LobbyDetails
    {
        private LobbyDetails()
        {
        }

        public Result CopyAttributeByKey(ref LobbyDetailsCopyAttributeByKeyOptions options, out Attribute? outAttribute)
        {
            outAttribute = null;
            return Result.NotConfigured;
        }

        public Result CopyInfo(ref LobbyDetailsCopyInfoOptions options, out LobbyDetailsInfo? outLobbyDetailsInfo)
        {
            outLobbyDetailsInfo = null;
            return Result.NotConfigured;
        }

        public ProductUserId GetLobbyOwner(ref LobbyDetailsGetLobbyOwnerOptions options)
        {
            return null;
        }

        public uint GetMemberCount(ref LobbyDetailsGetMemberCountOptions options)
        {
            return 0;
        }

        public ProductUserId GetMemberByIndex(ref LobbyDetailsGetMemberByIndexOptions options)
        {
            return null;
        }

        public void Release()
        {
        }
    }

    public struct LobbyDetailsCopyAttributeByKeyOptions
    {
        public Utf8String AttrKey { get; set; }
    }

    public struct LobbyDetailsCopyInfoOptions
    {
    }

    public struct LobbyDetailsInfo
    {
        public Utf8String LobbyId { get; set; }
    }

    public struct LobbyDetailsGetLobbyOwnerOptions
    {
    }

    public struct LobbyDetailsGetMemberCountOptions
    {
    }

    public struct LobbyDetailsGetMemberByIndexOptions
    {
        public uint MemberIndex { get; set; }
    }
}
