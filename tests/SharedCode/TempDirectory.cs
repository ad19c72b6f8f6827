/*
 * A per-test scratch folder: the constructor creates it, Combine and WriteFile build paths and
 * files inside it, and Dispose removes the whole tree.
 */
using System;
using System.IO;

namespace Tests.SharedCode
{
    /// <summary>
    /// A unique folder under the system temp path, deleted with everything in it on dispose.
    /// </summary>
    public sealed class TempDirectory : IDisposable
    {
        /// <summary>
        /// Guid format "N" gives 32 hex digits without dashes, so each instance gets its own folder
        /// name.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SharedCodeTests_" + Guid.NewGuid().ToString("N"));

        public TempDirectory()
        {
            Directory.CreateDirectory(Path);
        }

        public string Combine(params string[] parts)
        {
            return System.IO.Path.Combine(Path, System.IO.Path.Combine(parts));
        }

        public string WriteFile(string relativePath, string content)
        {
            string filePath = Combine(relativePath);
            // Parent folders are created first, so relative paths such as "sub/b.bin" work without
            // any setup.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, content);
            return filePath;
        }

        public void Dispose()
        {
            if (Directory.Exists(Path))
            {
                foreach (string file in Directory.GetFiles(Path, "*", SearchOption.AllDirectories))
                {
                    // Read-only flags are cleared first because Directory.Delete can fail on
                    // read-only files, such as the one the DeleteDirectory test creates.
                    File.SetAttributes(file, FileAttributes.Normal);
                }

                Directory.Delete(Path, true);
            }
        }
    }
}
