// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.LobbySearch, a handle to a lobby search (parameters, find, results), with the options, callback info and callback of its calls.
// No EOS runtime runs on this machine, so no search handle is ever handed out; a find reports NotConfigured through its
// callback and there are no results.
namespace Epic.OnlineServices.Lobby
{
    public sealed class LobbySearch
    {
        private LobbySearch()
        {
        }

        public Result SetParameter(ref LobbySearchSetParameterOptions options)
        {
            return Result.NotConfigured;
        }

        public void Find(ref LobbySearchFindOptions options, object clientData, LobbySearchOnFindCallback completionDelegate)
        {
            var callbackInfo = new LobbySearchFindCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public uint GetSearchResultCount(ref LobbySearchGetSearchResultCountOptions options)
        {
            return 0;
        }

        public Result CopySearchResultByIndex(ref LobbySearchCopySearchResultByIndexOptions options, out LobbyDetails outLobbyDetailsHandle)
        {
            outLobbyDetailsHandle = null;
            return Result.NotConfigured;
        }
    }

    public struct LobbySearchSetParameterOptions
    {
        public AttributeData Parameter { get; set; }
        public ComparisonOp ComparisonOp { get; set; }
    }

    public struct LobbySearchFindOptions
    {
        public ProductUserId LocalUserId { get; set; }
    }

    public struct LobbySearchFindCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void LobbySearchOnFindCallback(ref LobbySearchFindCallbackInfo data);

    public struct LobbySearchGetSearchResultCountOptions
    {
    }

    public struct LobbySearchCopySearchResultByIndexOptions
    {
        public uint LobbyIndex { get; set; }
    }
}
