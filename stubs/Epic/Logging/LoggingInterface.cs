// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Logging.LoggingInterface, the SDK's log level and log callback.
// No EOS runtime runs on this machine: both calls report NotConfigured and the callback is never called.
namespace Epic.OnlineServices.Logging
{
    public delegate void LogMessageFunc(ref LogMessage message);

    public static class LoggingInterface
    {
        public static Result SetLogLevel(LogCategory logCategory, LogLevel logLevel)
        {
            return Result.NotConfigured;
        }

        public static Result SetCallback(LogMessageFunc callback)
        {
            return Result.NotConfigured;
        }
    }
}
