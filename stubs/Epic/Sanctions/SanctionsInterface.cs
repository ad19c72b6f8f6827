// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Sanctions.SanctionsInterface, the active sanctions (bans) of a player, with the options, callback info and callback of its calls.
// No EOS runtime runs on this machine and no platform exists, so nothing is queried: the query reports NotConfigured
// through its callback and no sanction is cached to count.
namespace Epic.OnlineServices.Sanctions
{
    public sealed class SanctionsInterface
    {
        internal SanctionsInterface()
        {
        }

        public void QueryActivePlayerSanctions(ref QueryActivePlayerSanctionsOptions options, object clientData, OnQueryActivePlayerSanctionsCallback completionDelegate)
        {
            var callbackInfo = new QueryActivePlayerSanctionsCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public uint GetPlayerSanctionCount(ref GetPlayerSanctionCountOptions options)
        {
            return 0;
        }
    }

    public struct QueryActivePlayerSanctionsOptions
    {
        public ProductUserId TargetUserId { get; set; }
        public ProductUserId LocalUserId { get; set; }
    }

    public struct QueryActivePlayerSanctionsCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnQueryActivePlayerSanctionsCallback(ref QueryActivePlayerSanctionsCallbackInfo data);

    public struct GetPlayerSanctionCountOptions
    {
        public ProductUserId TargetUserId { get; set; }
    }
}
