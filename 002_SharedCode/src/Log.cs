/*
 * Static console logger that prefixes each message with time, project name, source file and line,
 * and a label. Errors and exceptions go to standard error and everything else to standard output;
 * each line is then passed to OnWrittenToLog and, if enabled, appended to a log file. The public
 * methods differ only in console color, level and prefix or label, and all of them funnel into
 * WriteToLog. The static constructor hooks first-chance exceptions, so once the class is touched
 * every exception thrown in the process, even one caught later, is logged while LogAppExceptions
 * is true.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace SharedCode
{
    public static class Log
    {
        public enum LogLevel
        {
            None = -1,
            Info,
            Warning,
            Error,
            Exception
        }

        public delegate void WrittenToLog(string message);

        public static WrittenToLog OnWrittenToLog;
        public static string ProjectName;
        public static bool LogAppExceptions = true;
        public static bool AddPrefixes = true;
        public static bool WriteToFile = false;
        public static string DateTimeFormat = "HH:mm:ss";
        private static readonly object FileLock = new();
        private static string _logFilePath;
        /// <summary>
        /// Per-thread guard: logging can throw and catch internally, e.g. in WriteLogToFile, which
        /// raises another first-chance event on the same thread. The flag stops that event from
        /// recursing.
        /// </summary>
        [ThreadStatic] private static bool _inFirstChance;

        static Log()
        {
            AppDomain.CurrentDomain.FirstChanceException += (_, eventArgs) =>
            {
                if (LogAppExceptions && !_inFirstChance)
                {
                    _inFirstChance = true;
                    try
                    {
                        Exception(eventArgs.Exception);
                    }
                    finally
                    {
                        _inFirstChance = false;
                    }
                }
            };
        }

        public static void Info(
            object message,
            ConsoleColor consoleColor = ConsoleColor.White,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            // Console color is process-wide, so it is set around the write and reset afterwards.
            Console.ForegroundColor = consoleColor;
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.Info,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        /// <summary>
        /// Same level as Info; only the default color differs.
        /// </summary>
        public static void Success(
            object message,
            ConsoleColor consoleColor = ConsoleColor.Green,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.Info,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        public static void Warn(
            object message,
            ConsoleColor consoleColor = ConsoleColor.Yellow,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.Warning,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        public static void Error(
            object message,
            ConsoleColor consoleColor = ConsoleColor.Red,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.Error,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        public static void Exception(
            Exception exception,
            ConsoleColor consoleColor = ConsoleColor.Red,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            // The prefix label is 'Exception', and the text goes to standard error.
            WriteToLog(
                message: $"{exception?.ToString()} => Stacktrace: {exception?.StackTrace}",
                logLevel: LogLevel.Exception,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        public static void Custom(
            string label,
            object message,
            ConsoleColor consoleColor = ConsoleColor.White,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            // The label replaces the level name in the prefix, and LogLevel.None routes the text
            // to standard output.
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.None,
                labelName: label,
                file: file,
                line: line
            );
            Console.ResetColor();
        }

        public static void Clean(
            object message,
            ConsoleColor consoleColor = ConsoleColor.White,
            [CallerFilePath] string file = null,
            [CallerLineNumber] int line = 0
        )
        {
            Console.ForegroundColor = consoleColor;
            // Skips the prefix regardless of AddPrefixes, leaving only the raw message.
            WriteToLog(
                message: message?.ToString(),
                logLevel: LogLevel.None,
                file: file,
                addPrefixes: false,
                line: line
            );
            Console.ResetColor();
        }

        private static void WriteToLog(string message, LogLevel logLevel, string file, int line, string labelName = null, bool addPrefixes = true)
        {
            string logMessage;
            if (AddPrefixes & addPrefixes)
            {
                // ProjectName is filled lazily from the app name unless it was set beforehand.
                ProjectName ??= GetDefaultProjectName();
                var timestamp = DateTime.Now.ToString(DateTimeFormat);
                var label = labelName.IsNotNullOrEmtpy() ? labelName : logLevel.ToString();
                var prefix = MakePrefix(file: file, line: line);

                logMessage = $"[{timestamp}][{ProjectName}][{prefix}][{label}] {message}";
            }
            else
            {
                logMessage = message;
            }

            if (logLevel == LogLevel.Exception || logLevel == LogLevel.Error)
            {
                Console.Error.WriteLine(logMessage);
            }
            else
            {
                Console.WriteLine(logMessage);
            }

            // Subscribers get the final formatted line, prefixes included.
            OnWrittenToLog?.Invoke(logMessage);

            if (WriteToFile)
            {
                WriteLogToFile(logMessage);
            }
        }

        private static void PrepareLogFile()
        {
            try
            {
                // The log folder sits under the current working directory, not the executable's
                // folder.
                string baseFolder = Path.Combine(Directory.GetCurrentDirectory(), "Logs", GetDefaultProjectName());
                if (!Directory.Exists(baseFolder))
                {
                    Directory.CreateDirectory(baseFolder);
                }

                _logFilePath = Path.Combine(baseFolder, "Current.log");

                // Rotation keeps one previous run: an existing Current.log replaces Previous.log.
                // It happens only once per process, since later writes find _logFilePath already
                // set.
                if (File.Exists(_logFilePath))
                {
                    var prevPath = Path.Combine(baseFolder, "Previous.log");
                    File.Move(_logFilePath, prevPath, overwrite: true);
                }
            }
            catch
            {
                // Logger internal fails are silently swallowed
                _logFilePath = null;
            }
        }

        private static void WriteLogToFile(string message)
        {
            // The lock serializes preparation and appends across threads, so lines from different
            // threads do not interleave within the file.
            lock (FileLock)
            {
                try
                {
                    // A failed preparation leaves the path null, so the next write tries again.
                    if (_logFilePath == null)
                    {
                        PrepareLogFile();
                    }

                    if (!string.IsNullOrEmpty(_logFilePath))
                    {
                        File.AppendAllText(_logFilePath, message + Environment.NewLine);
                    }
                }
                catch
                {
                    // Silent error handler
                }
            }
        }

        public static string GetDefaultProjectName()
        {
            return FileHelper.GetAppName();
        }

        private static string MakePrefix(string file, int line)
        {
            var fileName = SafeFileName(file);
            return $"{fileName}:{line}";
        }

        private static string SafeFileName(string path)
        {
            // CallerFilePath gives the full path of the calling source file; only its name without
            // extension is kept, e.g. 'Program'.
            if (string.IsNullOrEmpty(path))
            {
                return "<unknown>";
            }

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
}
