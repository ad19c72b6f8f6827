/*
 * Finds the Steam API library by searching below the folder above the working directory, then
 * loads it into the process with the Win32 LoadLibrary call. Failures are only logged, so the
 * caller continues either way.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SharedCode;

public static class SteamDllLoader
{
    #region Variables

    private const string SteamDllName = "steam_api64.dll";

    /// <summary>
    /// This import works only on Windows; SetLastError lets GetLastWin32Error report why loading
    /// failed.
    /// </summary>
    [DllImport("kernel32", SetLastError = true)]
    private static extern nint LoadLibrary(string lpFileName);

    #endregion
    #region Loading DLL

    public static void LoadDll()
    {
        string steamApiPath = GetDllPath();
        if (string.IsNullOrEmpty(steamApiPath) || !File.Exists(steamApiPath))
        {
            Log.Error($"Steam library does not exist at path:\n{steamApiPath}", consoleColor: ConsoleColor.Red);
            return;
        }

        nint loadLibrary = LoadLibrary(steamApiPath);
        if (loadLibrary == IntPtr.Zero)
        {
            int error = Marshal.GetLastWin32Error();
            Log.Error($"Failed to load Steam library from path:\n{steamApiPath} (error {error})", consoleColor: ConsoleColor.Red);
        }
    }

    /// <summary>
    /// Searches every subfolder of the working directory's parent and takes the first match in
    /// file-system order. It returns null at a drive root or when nothing matches.
    /// </summary>
    static string GetDllPath()
    {
        // get root folder, because build is made from root folder
        DirectoryInfo directoryInfo = new(Directory.GetCurrentDirectory());
        if (directoryInfo.Parent != null)
        {
            string[] path = Directory.GetFiles(directoryInfo.Parent.FullName, SteamDllName, SearchOption.AllDirectories);
            if (path.Length == 0)
            {
                return null;
            }

            return path[0];
        }

        return null;
    }

    #endregion
}
