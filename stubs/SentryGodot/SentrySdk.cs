// Stands in for Sentry.Godot's SentrySdk, which no registry serves. Each call is handed to the
// real Sentry SDK (the Sentry package); Init gives the configure callback the Godot options.
using System;

namespace Sentry.Godot;

public static class SentrySdk
{
    public static IDisposable Init(Action<SentryGodotOptions> configureOptions)
    {
        var options = new SentryGodotOptions();
        configureOptions(options);
        return global::Sentry.SentrySdk.Init(options);
    }

    public static void Close() => global::Sentry.SentrySdk.Close();

    public static SentryId CaptureMessage(string message, SentryLevel level) => global::Sentry.SentrySdk.CaptureMessage(message, level);

    public static SentryId CaptureException(Exception exception) => global::Sentry.SentrySdk.CaptureException(exception);

    public static void ConfigureScope(Action<Scope> configureScope) => global::Sentry.SentrySdk.ConfigureScope(configureScope);
}
