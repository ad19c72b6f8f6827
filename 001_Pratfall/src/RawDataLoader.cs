public static class RawDataLoader
{
    public static string? LoadTextFileFromAppDirectory(string path)
    {
        // Bails out before touching the file system.
        if (!Game.Platform.IsSupportingDirectFileAccess())
            return null;

        // Resolves from the executable's own location rather than the working directory, so
        // lookups don't depend on how the game was launched.
        var processPath = System.Diagnostics.Process.GetCurrentProcess().MainModule!.FileName;
        var executableDirectoryPath = System.IO.Path.GetDirectoryName(processPath);
        var filePath = System.IO.Path.Combine(executableDirectoryPath!, "data", path);

        return System.IO.File.Exists(filePath) ? System.IO.File.ReadAllText(filePath) : null;
    }
    
    public static string? LoadTextFileFromUserDataDirectory(string path)
    {
        if (!Game.Platform.IsSupportingDirectFileAccess())
            return null;

        var userDataDirectory = Game.Platform.GetUserDataPath();
        var filePath = System.IO.Path.Combine(userDataDirectory, path);

        return System.IO.File.Exists(filePath) ? System.IO.File.ReadAllText(filePath) : null;
    }
}
