// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Logging.LogCategory, which part of the SDK a log level applies to.
// Only the category the game names is here.
namespace Epic.OnlineServices.Logging
{
    public enum LogCategory
    {
        AllCategories,
    }
}
