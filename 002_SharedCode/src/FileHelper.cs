/*
 * File-system helpers built around a fixed data root on drive C. They cover per-application data
 * folders named after the entry assembly, a shared temp folder, recursive delete and copy, size
 * calculation, lock probing, and network drive mapping through net.exe via CommandLineHelper. Most
 * methods check for existence first and return a neutral value (null, false, 0 or -1) rather than
 * throwing.
 */
using System;
using System.IO;
using System.Reflection;

namespace SharedCode
{
    public static class FileHelper
    {
        public delegate bool ShouldCopyFile(string sourceFilePath, string targetFilePath);

        public static string GetProjectName()
        {
            // Null when the process has no managed entry assembly. That null flows through
            // GetAppName and makes CreateDataDirectoryPath return null.
            return Assembly.GetEntryAssembly()?.GetName().Name;
        }

        /// <summary>
        /// Returns project name without .exe if there is one
        /// </summary>
        public static string GetAppName()
        {
            return Path.GetFileNameWithoutExtension(GetProjectName());
        }
        
        public static string CreateDataDirectoryPath(string overwriteName = null)
        {
            // A non-empty override replaces the app name, e.g. 'Reports' gives a Reports folder
            // under the data root. The folder is created on demand, including the root.
            var name = overwriteName.IsNotNullOrEmtpy() ? overwriteName : GetAppName();

            if (name == null)
            {
                return null;
            }
            
            var dataDir = Path.Combine(@"C:\OBDAVIAToolsData", name);

            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }

            return dataDir;
        }

        public static string CreateTempDirectoryPath()
        {
            // Path.Combine with a single argument returns it unchanged, and CreateDirectory also
            // creates any missing parent folders.
            var tempPath = Path.Combine(@"C:\OBDAVIAToolsData\_Temp");

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            return tempPath;
        }

        public static void ValidateDirectoryExists(string path)
        {
            // Null or empty paths are ignored rather than rejected.
            if (!String.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static bool IsPathADirectory(string path)
        {
            // Missing paths report false instead of letting GetAttributes throw.
            if (path.IsNullOrEmtpy() || (!File.Exists(path) && !Directory.Exists(path)))
            {
                return false;
            }

            return (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        public static void DeleteDirectory(string targetDir)
        {
            if (!Directory.Exists(targetDir))
                return;

            // Attributes are reset to Normal because File.Delete cannot remove a read-only file.
            // The order matters: the non-recursive Directory.Delete at the end only succeeds once
            // all files and subfolders are gone.
            File.SetAttributes(targetDir, FileAttributes.Normal);

            string[] files = Directory.GetFiles(targetDir);
            string[] dirs = Directory.GetDirectories(targetDir);

            foreach (string file in files)
            {
                if (File.Exists(file))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
            }

            foreach (string dir in dirs)
            {
                if (Directory.Exists(dir))
                {
                    DeleteDirectory(dir);
                }
            }

            Directory.Delete(targetDir, false);
        }

        public static long GetSize(string path)
        {
            // A missing path is not a directory, so it falls through to GetFileSize and yields 0.
            // The -1 from GetDirectorySize never reaches callers of GetSize.
            if (IsPathADirectory(path))
            {
                return GetDirectorySize(path, "*", SearchOption.AllDirectories);
            }
            else
            {
                return GetFileSize(path);
            }
        }

        public static long GetDirectorySize(string path, string searchPattern = "*", SearchOption searchOption = SearchOption.AllDirectories)
        {
            if (!Directory.Exists(path))
            {
                return -1;
            }

            // Only file lengths are summed; folder entries add nothing.
            var files = Directory.GetFiles(path, searchPattern, searchOption);
            long result = 0;

            foreach (var file in files)
            {
                var fileInfo = new FileInfo(file);
                result += fileInfo.Length;
            }

            return result;
        }

        public static long GetFileSize(string path)
        {
            if (!File.Exists(path))
            {
                return 0;
            }

            FileInfo fileInfo = new FileInfo(path);
            return fileInfo.Length;
        }

        public static string GetFilePath(string rootPath, string searchPattern)
        {
            // Returns the first match in the order GetFiles yields, or null. A missing rootPath
            // throws DirectoryNotFoundException.
            var allFiles = Directory.GetFiles(rootPath, searchPattern, SearchOption.AllDirectories);
            foreach (var buildPath in allFiles)
            {
                return buildPath;
            }

            return null;
        }

        public static string GetFormattedBuildSize(long fileSize)
        {
            if (fileSize <= 0)
            {
                return "? MB";
            }

            // Integer division truncates: 1,572,864 bytes gives '1 MB', and anything below 1 MiB
            // gives '0 MB'. 'n0' adds the current culture's group separators, e.g. '2,048 MB'.
            long result = fileSize / 1024 / 1024;
            return result.ToString("n0") + " MB";
        }

        public static bool IsFileLocked(string fileName, bool logException = true)
        {
            bool isLocked = false;

            try
            {
                // The exclusive open probes for a lock. OpenOrCreate creates an empty file when
                // the path does not exist, and that file is then reported as unlocked. Only
                // IOException counts as locked; other exceptions, such as denied access,
                // propagate.
                File.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
            }
            catch (IOException exception)
            {
                if (logException)
                {
                    Log.Exception(exception);
                }

                isLocked = true;
            }

            return isLocked;
        }

        public static bool DirectoryContainsDirectory(string rootDirectory, string subDirectory)
        {
            if (!Directory.Exists(rootDirectory))
            {
                return false;
            }

            var subDirectories = Directory.GetDirectories(rootDirectory);
            foreach (var dir in subDirectories)
            {
                var dirName = Path.GetFileName(dir);
                // Only direct children are compared, and only by their folder name.
                if (dirName.CustomCompare(subDirectory))
                {
                    return true;
                }
            }

            return false;
        }

        public static void ConnectToNetDrive(string driveLetter, string netDrivePath, string username, string password)
        {
            // With drive letter 'Z' the arguments start 'use Z: '. net.exe output is forwarded to
            // OnCmdOutputReceived, and since no timeout is given the call waits until net.exe
            // exits.
            var arguments = $"use {driveLetter}: {netDrivePath} /user:{username} {password}";

            CommandLineHelper.ExecutableWithArguments("net.exe", arguments, (output, error) => CommandLineHelper.OnCmdOutputReceived?.Invoke(output, error));
        }

        public static void CopyDirectory(string sourceDir, string destinationDir, bool recursive, bool logCopiedFiles = false, ShouldCopyFile shouldCopyFileCallback = null)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDir);

            if (!dir.Exists)
            {
                Log.Error("Source directory not found: " + dir.FullName);
                return;
            }

            // Subfolders are listed before the destination is created, so a destination inside the
            // source is not copied into itself.
            DirectoryInfo[] subDirs = dir.GetDirectories();

            Directory.CreateDirectory(destinationDir);

            // Copy all files
            FileInfo[] files = dir.GetFiles();

            foreach (FileInfo file in files)
            {
                string sourceFilePath = file.FullName;
                string targetFilePath = Path.Combine(destinationDir, file.Name);

                // desired file shouldn't be copied
                if (shouldCopyFileCallback != null && !shouldCopyFileCallback(sourceFilePath, targetFilePath))
                {
                    if (logCopiedFiles)
                    {
                        Log.Info($"Skipped copying file from '{sourceFilePath}' to '{targetFilePath}'");
                    }
                    continue;
                }

                file.CopyTo(targetFilePath, true);

                if (logCopiedFiles)
                {
                    Log.Info($"Copied file from '{sourceFilePath}' to '{targetFilePath}'");
                }
            }

            // Recursively copy directories
            if (recursive)
            {
                foreach (DirectoryInfo subDir in subDirs)
                {
                    string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true, logCopiedFiles, shouldCopyFileCallback);
                }
            }
        }
    }
}
