// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Reports.ReportsInterface, reports of a player's behaviour, with the options, callback info, callback and category of its call.
// No EOS runtime runs on this machine and no platform exists, so no report is sent: the call reports NotConfigured
// through its callback.
namespace Epic.OnlineServices.Reports
{
    public sealed class ReportsInterface
    {
        internal ReportsInterface()
        {
        }

        public void SendPlayerBehaviorReport(ref SendPlayerBehaviorReportOptions options, object clientData, OnSendPlayerBehaviorReportCompleteCallback completionDelegate)
        {
            var callbackInfo = new SendPlayerBehaviorReportCompleteCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }
    }

    public enum PlayerReportsCategory
    {
        Other,
    }

    public struct SendPlayerBehaviorReportOptions
    {
        public ProductUserId ReporterUserId { get; set; }
        public ProductUserId ReportedUserId { get; set; }
        public PlayerReportsCategory Category { get; set; }
        public Utf8String Message { get; set; }
    }

    public struct SendPlayerBehaviorReportCompleteCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnSendPlayerBehaviorReportCompleteCallback(ref SendPlayerBehaviorReportCompleteCallbackInfo data);
}
