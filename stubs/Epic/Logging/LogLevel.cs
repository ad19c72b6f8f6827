// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Logging.LogLevel, how much the SDK logs.
// Only the levels the game names are here; Off is the default.
namespace Epic.OnlineServices.Logging
{
    public enum LogLevel
    {
        Off = 0,
        Fatal,
        Error,
    }
}
