/*
 * Runs shell commands through cmd.exe /C or launches executables directly, with redirected output.
 * Callers get that output in one of three ways: as a returned string, through a per-call callback,
 * or through the shared OnCmdOutputReceived and OnExeOutputReceived delegates. Every variant
 * closes standard input right after start, so the child sees the end of input instead of waiting
 * for keystrokes. The shared delegates only reach the log once SetupCommandLineLogging has
 * subscribed to them. A timeout of zero or less waits without limit; otherwise seconds are turned
 * into milliseconds, e.g. 30 becomes 30000.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SharedCode
{
    internal static class CommandLineHelper
    {
        public delegate void CmdOutputReceived(string output, string error);
        /// <summary>
        /// Shared sink for cmd-based output. It receives whole texts from the string-returning
        /// ExecuteCommand and single lines from ExecuteCommandWithoutReturn; in the line case one
        /// of the two arguments is null.
        /// </summary>
        public static CmdOutputReceived OnCmdOutputReceived;
        
        public delegate void ExeOutputReceived(string executable, string output, string error);
        /// <summary>
        /// Shared sink for direct executable runs. The first argument is only the executable's file
        /// name, e.g. 'tools\build.exe' yields 'build.exe'.
        /// </summary>
        public static ExeOutputReceived OnExeOutputReceived;
        
        /// <summary>
        /// Returns the full standard output, or null when the timeout elapses before exit. In that
        /// case the process is not stopped, and the delegate gets null for both texts.
        /// </summary>
        public static string ExecuteCommand(string command, string workingDirectory = null, int timeoutInSeconds = 0, bool writeToLog = true)
        {
            string result = null;
            string error = null;

            using Process process = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = "cmd.exe";
            processStartInfo.Arguments = "/C " + command;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;

            if (workingDirectory != null)
            {
                processStartInfo.WorkingDirectory = workingDirectory;
            }

            process.StartInfo = processStartInfo;
            process.Start();
            // Closing stdin gives the child an end of input, so a command that reads from it does
            // not wait forever.
            process.StandardInput.Flush();
            process.StandardInput.Close();

            // Both streams are read in the background while waiting, so the timeout below applies
            // even when the process keeps its output open.
            var outputTask = process.StandardOutput.ReadToEndAsync();
            // Stderr is drained alongside stdout, so a child that fills the stderr pipe buffer
            // does not stall.
            var errorTask = process.StandardError.ReadToEndAsync();
            var exited = true;

            if (timeoutInSeconds > 0)
            {
                exited = process.WaitForExit(timeoutInSeconds * 1000);
            }
            else
            {
                process.WaitForExit();
            }

            if (exited)
            {
                // Result is only read after exit, when both streams have reached their end.
                // Reading it after a timeout could block on a process that is still writing.
                result = outputTask.Result;
                error = errorTask.Result;
            }

            if (writeToLog)
            {
                // Hands stdout and stderr over as two whole strings in a single call, unlike the
                // line-by-line variants.
                OnCmdOutputReceived?.Invoke(result, error);
            }

            return result;
        }

        /// <summary>
        /// Receives the output and error data from the executed command as strings
        /// </summary>
        public static bool ExecuteCommand(string command, Action<string, string> output, string workingDirectory = null, int timeoutInSeconds = 0)
        {
            // Ends up false only when the timed wait elapses before exit; the child is not stopped
            // then.
            var exited = true;
            
            using Process process = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = "cmd.exe";
            processStartInfo.Arguments = "/C " + command;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;

            if (workingDirectory != null)
            {
                processStartInfo.WorkingDirectory = workingDirectory;
            }

            process.StartInfo = processStartInfo;
            // Each redirected line arrives as its own callback with the other argument null. At
            // the end of each stream the handler also fires with null data, so callbacks see
            // (null, null) and have to tolerate it.
            process.OutputDataReceived += (sender, args) => output?.Invoke(args.Data, null);
            process.ErrorDataReceived += (sender, args) => output?.Invoke(null, args.Data);
            process.Start();
            process.StandardInput.Flush();
            process.StandardInput.Close();
            // Asynchronous line reading is only valid after Start. From here both streams are
            // drained in the background while this thread waits.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            if (timeoutInSeconds > 0)
            {
                exited = process.WaitForExit(timeoutInSeconds * 1000);
            }
            else
            {
                process.WaitForExit();
            }

            return exited;
        }

        /// <summary>
        /// Writes output and error response of the executed command directly to the log
        /// </summary>
        public static bool ExecuteCommandWithLogging(string command, string workingDirectory = null, int timeoutInSeconds = 0)
        {
            // Routes each stdout line to Log.Info and each stderr line to Log.Error. The emptiness
            // checks drop the null end-of-stream calls and blank lines.
            return ExecuteCommand(command, (output, error) =>
            {
                if (output.IsNotNullOrEmtpy())
                {
                    Log.Info(output);
                }

                if (error.IsNotNullOrEmtpy())
                {
                    Log.Error(error);
                }
            }, workingDirectory, timeoutInSeconds);
        }

        /// <summary>
        /// Get output and error response via binded delegates (needs to be setup first!)
        /// </summary>
        public static void ExecuteCommandWithoutReturn(string command, string workingDirectory = null, int timeoutInSeconds = 0)
        {
            using Process process = new Process();
            // Reports line by line through OnCmdOutputReceived only, with no exit status or
            // timeout result, so a caller cannot tell whether the command finished.
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = "cmd.exe";
            processStartInfo.Arguments = "/C " + command;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;

            if (workingDirectory != null)
            {
                processStartInfo.WorkingDirectory = workingDirectory;
            }

            process.StartInfo = processStartInfo;
            process.OutputDataReceived += (sender, args) => OnCmdOutputReceived?.Invoke(args.Data, null);
            process.ErrorDataReceived += (sender, args) => OnCmdOutputReceived?.Invoke(null, args.Data);
            process.Start();
            process.StandardInput.Flush();
            process.StandardInput.Close();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            if (timeoutInSeconds > 0)
            {
                process.WaitForExit(timeoutInSeconds * 1000);
            }
            else
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Executes the given executable with arguments,
        /// get log responses via binded delegates (needs to be setup first!)
        /// </summary>
        public static void ExecutableWithArguments(string executable, string arguments, int timeoutInSeconds = 0, bool createNoWindow = true, string workingDirectory = null)
        {
            // Only the file name goes to OnExeOutputReceived, which SetupCommandLineLogging uses
            // as the log label, e.g. 'tools\packer.exe' gives the label 'packer.exe'.
            var executableName = Path.GetFileName(executable);
            
            using Process process = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = executable;
            processStartInfo.Arguments = arguments;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            // Unlike the cmd-based methods, window creation is left to the caller.
            processStartInfo.CreateNoWindow = createNoWindow;
            processStartInfo.UseShellExecute = false;

            // An empty working directory is treated like null, so the child inherits the current
            // directory.
            if (workingDirectory.IsNotNullOrEmtpy())
            {
                processStartInfo.WorkingDirectory = workingDirectory;
            }

            process.StartInfo = processStartInfo;
            process.OutputDataReceived += (sender, args) => OnExeOutputReceived?.Invoke(executableName, args.Data, null);
            process.ErrorDataReceived += (sender, args) => OnExeOutputReceived?.Invoke(executableName, null, args.Data);
            process.Start();
            process.StandardInput.Flush();
            process.StandardInput.Close();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            if (timeoutInSeconds > 0)
            {
                process.WaitForExit(timeoutInSeconds * 1000);
            }
            else
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Executes the given executable with arguments,
        /// receives the log responses via the given delegates
        /// </summary>
        public static int ExecutableWithArguments(string executable, string arguments, Action<string, string> output, int timeoutInSeconds = 0, bool createNoWindow = true)
        {
            using Process process = new Process();
            // Unlike the other timeout paths, this one ends the process on timeout and returns its
            // exit code, so callers can branch on success. Output goes to the given callback
            // instead of the shared delegates.
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = executable;
            processStartInfo.Arguments = arguments;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = createNoWindow;
            processStartInfo.UseShellExecute = false;

            process.StartInfo = processStartInfo;
            process.OutputDataReceived += (sender, args) => output?.Invoke(args.Data, null);
            process.ErrorDataReceived += (sender, args) => output?.Invoke(null, args.Data);
            process.Start();
            process.StandardInput.Flush();
            process.StandardInput.Close();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            if (timeoutInSeconds > 0)
            {
                if (!process.WaitForExit(timeoutInSeconds * 1000))
                {
                    // Kill(true) ends the child and all of its descendants, so helpers it started
                    // do not outlive the timeout.
                    process.Kill(true);
                    process.WaitForExit();
                }
            }
            else
            {
                process.WaitForExit();
            }

            // After a timed-out wait the process is killed and awaited, so ExitCode can be read.
            return process.ExitCode;
        }

        /// <summary>
        /// Executes the given executable with arguments,
        /// get log responses via binded delegates (needs to be setup first!)
        /// </summary>
        public static void ExecutableWithArgumentsNoWait(string executable, string arguments, bool createNoWindow = true, string workingDirectory = null)
        {
            var executableName = Path.GetFileName(executable);
            
            // Not wrapped in using, because this method returns at once while the child keeps
            // running. Disposing the Process here would stop its output handlers from reporting
            // through OnExeOutputReceived.
            Process process = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.FileName = executable;
            processStartInfo.Arguments = arguments;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = createNoWindow;
            processStartInfo.UseShellExecute = false;

            if (workingDirectory.IsNotNullOrEmtpy())
            {
                processStartInfo.WorkingDirectory = workingDirectory;
            }

            process.StartInfo = processStartInfo;
            process.OutputDataReceived += (sender, args) => OnExeOutputReceived?.Invoke(executableName, args.Data, null);
            process.ErrorDataReceived += (sender, args) => OnExeOutputReceived?.Invoke(executableName, null, args.Data);
            process.Start();
            process.StandardInput.Flush();
            process.StandardInput.Close();
            process.BeginOutputReadLine();
            // Returns right after reading starts; the caller gets neither an exit code nor a
            // completion signal.
            process.BeginErrorReadLine();
        }


        /// <summary>
        /// Guards against subscribing the log handlers twice, which would write every line twice.
        /// </summary>
        private static bool LoggingSetupIsDone = false;

        public static void SetupCommandLineLogging()
        {
            if (LoggingSetupIsDone)
            {
                return;
            }

            // Set before subscribing. Repeat calls return early and leave the existing subscribers
            // in place.
            LoggingSetupIsDone = true;
            OnCmdOutputReceived += (output, error) =>
            {
                if (output.IsNotNullOrEmtpy())
                {
                    Log.Info(output);
                }

                if (error.IsNotNullOrEmtpy())
                {
                    Log.Error(error);
                }
            };
            // Executable output is labelled with the executable's file name via Log.Custom, and
            // stderr lines with that name plus ' - Error'. Both use LogLevel.None, so they go to
            // standard output, not standard error.
            OnExeOutputReceived += (executable, output, error) =>
            {
                if (output.IsNotNullOrEmtpy())
                {
                    Log.Custom(executable, output);
                }

                if (error.IsNotNullOrEmtpy())
                {
                    Log.Custom(executable + " - Error", error);
                }
            };
        }
    }
}
