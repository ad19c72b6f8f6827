using System;
using System.Net.Http;
using System.Threading.Tasks;
using Godot;
using Sentry.Godot;

/// <summary>
/// A helper for initializing and configuring the Sentry SDK for crash reporting.
/// </summary>
public static class CrashReporter
{
    /// <summary>
    /// Whether Sentry is initialized.
    /// </summary>
    public static bool IsInitialized { get; private set; } = false;

    /// <summary>
    /// If true, <see cref="CaptureMessage"/> and <see cref="CaptureException"/> will capture anything.
    /// </summary>
    public static bool IsEnabled { get; private set; } = true;

    /// <summary>
    /// According to Sentry, these aren't useful, and they happen way too much or aren't reproducible.
    /// </summary>
    private static readonly string[] IgnoredErrors =
    [
        // Godot native bug
        "Parameter \"t\" is null",

        // Godot native bug
        "Parameter \"tex\" is null", 
        
        // Godot native bug
        "Parameter \"src_texture\" is null", 

        // Godot native bug
        "Parameter \"vertex_array\" is null",

        // Godot native bug
        "The up vector can't be zero, look_at() failed",

        // Godot native bug
        "Attempted to free invalid ID",

        // Godot native bug
        "All attachments unused", 

        // Godot native bug
        "WASAPI: GetBufferSize error", 

        // Godot native bug
        "Storage buffer supplied (binding:",
        
        // Godot native bug
        "Buffer argument is not a valid buffer of any type",

        // Game asset/resource loading errors. Should only be caught in development.
        "No loader found for resource: res:// (expected type: unknown)",
        "Failed loading resource:",
        "Can't load dependency:",
        "Cannot open file",
        "Can't open pack-referenced file",

        // Godot native bug
        "Condition \"!texture.driver_id\" is true. Returning: RID()", 

        // Probably caused by a shader error, which is pointless.
        "Failed to build Jolt Physics concave polygon shape with", 
        
        // Godot native bug
        "Attempting to use an uninitialized RID",
        
        // Godot native bug
        "Condition \"ref_count <= 0\" is true. Continuing.",
        
        // Probably caused by a shader error, which is pointless.
        "Can't create buffer of size",
        
        // Some random error that has been a problem for a long time.
        "CreateResource failed with error",
        
        // Connection issues that are unrelated to the game.
        "Unable to connect to the remote server",
        "The remote party closed the WebSocket connection without completing the close handshake.",

        // Steam stuff
        "The operation has timed out. at System.IO.Pipes.NamedPipeClientStream.ConnectInternal"
    ];

    /// <summary>
    /// Initializes Sentry. If <paramref name="force"/> is true, reporting will be enabled on all platforms in editor.
    /// </summary>
    /// <param name="force">If true, reporting will be enabled on all platforms in editor.</param>
    public static void Initialize(bool force = false)
    {
        try
        {
            // Repeated calls are no-ops once Init has succeeded. A failed Init leaves this false,
            // so a later call retries.
            if (IsInitialized) return;
            // With force, both the Windows check and the editor setting are bypassed.
            if(!force)
            {
                // Only report crashes on release windows builds and editor windows.
                if (!OS.HasFeature("windows")) return;

                // Does the editor have sentry disabled?
                if (OS.HasFeature("editor"))
                {
                    // Despite the local name, a true value means the editor has Sentry turned off,
                    // so initialization is skipped.
                    Variant sentryEnabled = ProjectSettings.GetSetting("sentry/options/skip_auto_init_on_editor_play");
                    if (sentryEnabled.AsBool()) return;
                }
            }

            // Get the DSN from Godot project settings
            Variant dsnVariant = ProjectSettings.GetSetting("sentry/options/dsn");
            // The DSN comes straight from project settings. It is not checked before it is passed
            // to Init.
            string dsn = dsnVariant.AsString();

            SentrySdk.Init(options =>
            {
                options.Dsn = dsn;
                options.SetBeforeSend(BeforeSend);
                options.Native.SetBeforeSend(BeforeSendNative);
                
                // Remove unrelated and unhelpful dotnet exceptions.
                options.AddExceptionFilterForType<OperationCanceledException>();
                // Type filters drop these exceptions before BeforeSend runs, whatever their
                // message says.
                options.AddExceptionFilterForType<ObjectDisposedException>();
                options.AddExceptionFilterForType<TaskCanceledException>();

                // Remove internet exceptions.
                options.AddExceptionFilterForType<HttpRequestException>();
                options.AddExceptionFilterForType<System.Net.Sockets.SocketException>();
                options.AddExceptionFilterForType<TimeoutException>();
                
                // Remove native library exceptions, common on windows/linux.
                options.AddExceptionFilterForType<DllNotFoundException>();

                options.Debug = false;
            });

            // This is set only after Init returns without throwing. The empty catch below leaves
            // it false on failure.
            IsInitialized = true;
        }
        catch 
        {
            
        }
    }

    /// <summary>
    /// Filters events before sending them to Sentry.
    /// If the event is null, it gets ignored. Otherwise, it gets sent normally.
    /// </summary>
    private static Sentry.SentryEvent? BeforeSend(Sentry.SentryEvent sentryEvent, Sentry.SentryHint sentryHint)
    {
        try
        {
            // Returning null drops the event, so shutting-down sessions, builds that fail
            // BuildHelper.IsValid, and sessions with any enabled or loading mod never report.
            // IsEnabled is checked here as well as in the capture helpers, so it also stops events
            // the SDK raises on its own.
            if (!IsEnabled || Game.IsShuttingDown || !BuildHelper.IsValid()) return null;
            if (ModManager.IsLoading || ModManager.EnabledModCount > 0) return null;

            string value = string.Empty;
            // The message is read first so that the exception values are appended after it.
            if (sentryEvent.Message is not null) value = sentryEvent.Message.Message;
            if (sentryEvent.SentryExceptions is not null)
            {
                foreach (var exception in sentryEvent.SentryExceptions)
                {
                    // Exception values are joined with no separator, so an ignored phrase can also
                    // match across the boundary between two values. A null value adds nothing.
                    value += exception.Value;
                }
            }

            // An empty text cannot match any entry, so an event without text is sent, as long as
            // it passed the checks above.
            if (!string.IsNullOrEmpty(value))
            {
                foreach (string error in IgnoredErrors)
                {
                    // This is a substring match, not an equality test. Entries can therefore be
                    // message prefixes such as "Failed loading resource:", and a match anywhere in
                    // the message or in any exception value drops the whole event.
                    if (value.Contains(error)) return null;
                }
            }
        }
        catch
        {
            
        }

        // The catch above also ends here. An exception while filtering sends the event unfiltered
        // instead of dropping it.
        return sentryEvent;
    }
    private static SentryNativeEvent? BeforeSendNative(SentryNativeEvent sentryEvent)
    {
        try
        {
            // This mirrors BeforeSend for events from the native SDK. Keep both filters and both
            // early-exit rules in step when either one changes.
            if (!IsEnabled || Game.IsShuttingDown || !BuildHelper.IsValid()) return null;
            if (ModManager.IsLoading || ModManager.EnabledModCount > 0) return null;

            string value = string.Empty;
            if (sentryEvent.Message is not null) value = sentryEvent.Message;
            // Values are read by index up to ExceptionCount and concatenated the same way as in
            // the managed filter.
            for (int i = 0; i < sentryEvent.ExceptionCount; i++)
            {
                value += sentryEvent.GetExceptionValue(i);
            }

            if (!string.IsNullOrEmpty(value))
            {
                foreach (string error in IgnoredErrors)
                {
                    if (value.Contains(error)) return null;
                }
            }
        }
        catch
        {
            
        }

        // A failure inside the filter also falls through to here, so the native event is still
        // sent.
        return sentryEvent;
    }

    /// <summary>
    /// Shutsdown sentry to prevent small memory leaks in sentry native.
    /// </summary>
    public static void Shutdown()
    {
        if (!IsInitialized) return;
        try
        {
            // IsInitialized is cleared only if Close does not throw, so a failed Close still
            // reports as initialized.
            SentrySdk.Close();
            IsInitialized = false;
        }
        catch
        {
            
        }
    }

    /// <summary>
    /// Captures a message and reports it to Sentry.
    /// Calls are removed unless QH_CRASH_REPORTER_ENABLED is defined in build settings.
    /// </summary>
    [System.Diagnostics.Conditional("QH_CRASH_REPORTER_ENABLED")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void CaptureMessage(string message)
    {
        // When QH_CRASH_REPORTER_ENABLED is not defined, the compiler removes calls to this method
        // entirely, so this check only runs in builds that define it.
        if (!IsInitialized || !IsEnabled) return;
        SentrySdk.CaptureMessage(message, Sentry.SentryLevel.Error);
    }

    /// <summary>
    /// Captures an exception and reports it to Sentry.
    /// Calls are removed unless QH_CRASH_REPORTER_ENABLED is defined in build settings.
    /// </summary>
    [System.Diagnostics.Conditional("QH_CRASH_REPORTER_ENABLED")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void CaptureException(System.Exception exception)
    {
        if (!IsInitialized || !IsEnabled) return;
        SentrySdk.CaptureException(exception);
    }

    /// <summary>
    /// Toggles whether <see cref="CaptureMessage"/> and <see cref="CaptureException"/> do anything.
    /// </summary>
    public static void SetEnabled(bool isEnabled)
    {
        // This also affects the BeforeSend filters, so turning it off drops every event, including
        // those captured automatically.
        IsEnabled = isEnabled;
    }

    /// <summary>
    /// Sets the User ID to the given string, and updates the relevant Sentry Context.
    /// </summary>
    /// <param name="userId">Steam User ID of the player who created the report.</param>
    public static void SetUserId(string userId)
    {
        // This logs even when Sentry is not initialized. Unlike UpdateContext, this method has no
        // IsInitialized guard.
        Log.Always($"Setting Sentry user id to: {userId}");
        try
        {
            SentrySdk.ConfigureScope(scope =>
            {
                // The id is given a "QH-" prefix, so "123" is stored as "QH-123".
                scope.User = new Sentry.SentryUser
                {
                    Id = $"QH-{userId}"
                };
            });
        }
        catch
        {
            
        }
    }

    /// <summary>
    /// Updates custom context passed to Sentry.
    /// </summary>
    public static void UpdateContext()
    {
        // This call does nothing until Initialize has succeeded. Call it again after Initialize to
        // attach the context.
        if (!IsInitialized) return;
        try
        {
            if (Network.LobbyManager is not null)
            {
                SentrySdk.ConfigureScope(scope =>
                {
                    // This replaces the whole "dorrerix" context each time. lobbyMemberIndex is -1
                    // when there is no local lobby member.
                    scope.Contexts["dorrerix"] = new
                    {
                        steam = NetworkCheck.Status,
                        isLobbyOwner = Network.LobbyManager.IsLobbyOwner,
                        lobbyMembers = Network.LobbyManager.LobbyMembers.Count,
                        lobbyMemberIndex = Network.LobbyManager.LocalLobbyMember?.Index ?? -1,
                        modCount = ModManager.EnabledModCount
                    };
                });
            }
            else SentrySdk.ConfigureScope(scope =>
                {
                    // With no lobby manager, only the steam status and mod count are sent, and any
                    // earlier lobby fields are overwritten.
                    scope.Contexts["dorrerix"] = new
                    {
                        steam = NetworkCheck.Status,
                        modCount = ModManager.EnabledModCount
                    };
                });
        }
        catch
        {
            
        }
    }
}
