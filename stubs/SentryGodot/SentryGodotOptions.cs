// Stands in for Sentry.Godot's options, which no registry serves: the real Sentry SDK's options
// plus the native SDK's.
namespace Sentry.Godot;

public class SentryGodotOptions : SentryOptions
{
    public SentryNativeOptions Native { get; } = new SentryNativeOptions();
}
