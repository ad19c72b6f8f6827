/*
 * Static logger that builds one line per message from an optional machine tag, a timestamp, the
 * level, an optional label and the caller's file:line, then prints it as rich text to the Godot
 * output. Errors and warnings are also pushed to the debugger. The level methods are removed at
 * compile time unless their symbols are defined, while Always stays in every build. Setup hooks
 * first-chance exceptions so thrown exceptions are pushed as errors. Timestamps are cached per
 * drawn frame and prefixes per call site in shared static state.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Godot;


public static class Log
{
    private const string DateFormat = "HH:mm:ss";
    /// <summary>
    /// Only SystemTime uses the millisecond format; UtcTime always uses DateFormat.
    /// </summary>
    private const string DateFormatMs = "HH:mm:ss:fff";

    public enum LogTimeMode
    {
        EngineTime,
        SystemTime,
        UtcTime
    }

    public enum LogLevel
    {
        Info,
        Success,
        Warning,
        Error,
        Exception,
    }

    public static LogTimeMode TimeMode = LogTimeMode.EngineTime;

    public static bool ShowFrameCount = false;
    /// <summary>
    /// When true, every message in the same drawn frame reuses the first timestamp computed in that
    /// frame.
    /// </summary>
    public static bool CacheTimestampPerFrame = true;
    public static bool ShowMilliseconds = false;

    /// <summary>
    /// Checked both in Setup and on every callback, so clearing it later silences the handler
    /// without unsubscribing it.
    /// </summary>
    public static bool EnableExceptionHandler = true;
    public static bool BlockExceptionHandler = false;

    public delegate bool PrintExceptionDelegate(Exception exception);
    /// <summary>
    /// Returning false suppresses that exception; when null, every exception passes this check.
    /// </summary>
    public static PrintExceptionDelegate ShouldPrintException;

    private static int _currentFrameCount = -1;
    /// <summary>
    /// Starting at -1 makes the first call compute a fresh timestamp, because any frame count is
    /// greater.
    /// </summary>
    private static int _lastFrameCount = -1;
    private static string _cachedTimestamp;

    private static string _machinePrefix = string.Empty;

    /// <summary>
    /// Keyed by call site, so each file:line pair is formatted once and then reused.
    /// </summary>
    private static readonly ConcurrentDictionary<(string file, int line), string> PrefixCache = new();

    /// <summary>
    /// Each call adds another subscription, so call it once to avoid pushing each exception several
    /// times.
    /// </summary>
    public static void Setup()
    {
        if (EnableExceptionHandler)
        {
            AppDomain.CurrentDomain.FirstChanceException += OnException;
        }
    }

    /// <summary>
    /// First-chance events fire for every thrown exception, including ones caught later.
    /// </summary>
    private static void OnException(object sender, FirstChanceExceptionEventArgs e)
    {
        if (!EnableExceptionHandler || BlockExceptionHandler || e == null) return;
        if (ShouldPrintException != null && !ShouldPrintException(e.Exception)) return;
        if (e.Exception is OperationCanceledException && System.Environment.StackTrace.Contains("Analytics")) return;
        GD.PushError(e.Exception.ToString());
    }

    /// <summary>
    /// Calls are compiled out unless INCLUDE_LOGGING is defined, and their arguments are then not
    /// evaluated.
    /// </summary>
    [Conditional("INCLUDE_LOGGING")]
    public static void Info(object message, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(message?.ToString(), LogLevel.Info, labelName, file, line);
    }

    [Conditional("INCLUDE_LOGGING")]
    public static void Success(object message, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(message?.ToString(), LogLevel.Success, labelName, file, line);
    }

    /// <summary>
    /// With two Conditional attributes, the call is kept if either symbol is defined.
    /// </summary>
    [Conditional("INCLUDE_LOGGING")]
    [Conditional("INCLUDE_WARN_LOGGING")]
    public static void Warn(object message, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(message?.ToString(), LogLevel.Warning, labelName, file, line);
    }

    [Conditional("INCLUDE_LOGGING")]
    [Conditional("INCLUDE_ERROR_LOGGING")]
    public static void Error(object message, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(message?.ToString(), LogLevel.Error, labelName, file, line);
    }

    [Conditional("INCLUDE_LOGGING")]
    [Conditional("INCLUDE_EXCEPTION_LOGGING")]
    public static void Exception(Exception exception, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(exception?.ToString(), LogLevel.Exception, labelName, file, line);
    }

    /// <summary>
    /// Has no Conditional attribute, so it logs in every build at any chosen level.
    /// </summary>
    public static void Always(object message, LogLevel logLevel = LogLevel.Info, string labelName = null,
        [CallerFilePath] string file = null,
        [CallerLineNumber] int line = 0)
    {
        WriteToLog(message?.ToString(), logLevel, labelName, file, line);
    }

    public static void SetCustomMachineName(string machineName, string machineColor)
    {
        if (string.IsNullOrEmpty(machineName))
        {
            _machinePrefix = string.Empty;
            return;
        }

        // For example, ("Server", "blue") gives "[color=blue][Server][/color]" before every line.
        _machinePrefix = $"[color={machineColor}][{machineName}][/color]";
    }

    private static void WriteToLog(string message, LogLevel logLevel, string labelName, string file, int line)
    {
        string timestamp;
        try
        {
            _currentFrameCount = Engine.GetFramesDrawn();

            if (!CacheTimestampPerFrame || _currentFrameCount > _lastFrameCount)
            {
                timestamp = GetTimestamp();
                _cachedTimestamp = timestamp;
                _lastFrameCount = _currentFrameCount;
            }
            else
            {
                timestamp = _cachedTimestamp;
            }
        }
        catch
        {
            timestamp = string.Empty;
        }

        var cachedPrefix = GetCachedPrefix(file, line);

        var compiledMessage = !string.IsNullOrEmpty(labelName)
            ? $"{_machinePrefix}[{timestamp}][{logLevel}][{labelName}][{cachedPrefix}] {message}"
            : $"{_machinePrefix}[{timestamp}][{logLevel}][{cachedPrefix}] {message}";

        switch (logLevel)
        {
            case LogLevel.Info:
                GD.PrintRich(compiledMessage);
                break;
            case LogLevel.Exception:
                GD.PrintRich($"[color=red]{compiledMessage}[/color]");

                // A thrown exception already reaches GD.PushError through OnException when the
                // handler is on, so this is pushed only when the handler is off.
                if (!EnableExceptionHandler)
                    GD.PushError(message);
                break;
            case LogLevel.Error:
                GD.PrintRich($"[color=red]{compiledMessage}[/color]");

                // The debugger receives the bare message without the prefix.
                GD.PushError(message);
                break;
            case LogLevel.Warning:
                GD.PrintRich($"[color=yellow]{compiledMessage}[/color]");

                GD.PushWarning(message);
                break;
            case LogLevel.Success:
                GD.PrintRich($"[color=green]{compiledMessage}[/color]");
                break;
            default:
                GD.PrintRich(compiledMessage);
                break;
        }
    }

    /// <summary>
    /// Returns null for a TimeMode outside the three cases, and the frame suffix is then skipped.
    /// </summary>
    private static string GetTimestamp()
    {
        string timestamp = null;

        if (TimeMode == LogTimeMode.EngineTime)
        {
            if (ShowMilliseconds)
            {
                timestamp = TimeFormatHelper.FormatMilliseconds(Time.GetTicksMsec());
            }
            else
            {
                // Integer division drops the milliseconds, so 65432 ms becomes 65 seconds.
                timestamp = TimeFormatHelper.FormatSeconds(Time.GetTicksMsec() / 1000);
            }
        }

        if (TimeMode == LogTimeMode.SystemTime)
        {
            if (ShowMilliseconds)
            {
                // Returns early, so no frame suffix is added in this mode.
                return DateTime.Now.ToString(DateFormatMs);
            }
            else
            {
                timestamp = DateTime.Now.ToString(DateFormat);
            }
        }

        if (TimeMode == LogTimeMode.UtcTime)
        {
            timestamp = DateTime.UtcNow.ToString(DateFormat);
        }

        if (ShowFrameCount && !string.IsNullOrEmpty(timestamp))
        {
            // For example, "12:00:01" in frame 300 becomes "12:00:01 F300".
            timestamp = $"{timestamp} F{_currentFrameCount}";
        }

        return timestamp;
    }

    private static string GetCachedPrefix(string file, int line)
    {
        // Under contention the factory may run more than once, but it always yields the same
        // string for a key.
        return PrefixCache.GetOrAdd((file, line), static key =>
        {
            var safeFile = SafeFileName(key.file);
            return $"{safeFile}:{key.line}";
        });
    }

    /// <summary>
    /// For example, "/src/Player.cs" becomes "Player"; a null or empty path gives
    /// "&lt;unknown&gt;", and the full path is returned if parsing throws.
    /// </summary>
    private static string SafeFileName(string path)
    {
        if (string.IsNullOrEmpty(path))
            return "<unknown>";

        try
        {
            return Path.GetFileNameWithoutExtension(path);
        }
        catch
        {
            return path;
        }
    }
}
