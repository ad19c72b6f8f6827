// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Logging.LogMessage, one line the SDK logs.
namespace Epic.OnlineServices.Logging
{
    public struct LogMessage
    {
        public Utf8String Category { get; set; }
        public Utf8String Message { get; set; }
        public LogLevel Level { get; set; }
    }
}
