using System.IO;

namespace SharedCode
{
    /// <summary>
    /// The folder the tools are run from; their configs live in its "Configs" folder.
    /// </summary>
    public static class Workspace
    {
        public static string GetToolsConfigsDirectory()
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "Configs");
        }
    }
}
