/*
 * Checks FileHelper's size, copy and delete helpers against real files in a TempDirectory, and the
 * way a byte count is formatted as megabytes. Each test builds a small folder tree, runs one
 * helper, and then inspects the disk.
 */
using System.IO;
using Xunit;

namespace Tests.SharedCode
{
    // Imported inside the namespace so the library's types win over the game's global types of
    // the same name (BuildHelper, SystemArguments).
    using global::SharedCode;

    public class FileHelperTests
    {
        [Fact]
        public void GetSize_SumsFolderRecursively_AndMissingPathsHaveMarkers()
        {
            using var temp = new TempDirectory();
            string file = temp.WriteFile("a.bin", new string('x', 10));
            temp.WriteFile(Path.Combine("sub", "b.bin"), new string('x', 5));

            // Each 'x' takes one byte, so 10 at the top plus 5 in "sub" gives 15. The folder size
            // therefore includes subfolders.
            Assert.Equal(15, FileHelper.GetSize(temp.Path));
            Assert.Equal(10, FileHelper.GetSize(file));
            // A missing file gives 0 from GetSize, while a missing folder gives -1 from
            // GetDirectorySize.
            Assert.Equal(0, FileHelper.GetSize(temp.Combine("missing.bin")));
            Assert.Equal(-1, FileHelper.GetDirectorySize(temp.Combine("missing")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CopyDirectory_CopiesFilesTheCallbackAccepts(bool recursive)
        {
            using var temp = new TempDirectory();
            temp.WriteFile(Path.Combine("src", "a.txt"), "a");
            temp.WriteFile(Path.Combine("src", "skip.txt"), "s");
            temp.WriteFile(Path.Combine("src", "sub", "b.txt"), "b");
            temp.WriteFile(Path.Combine("src", "sub", "skip.txt"), "s");
            string destination = temp.Combine("dst");

            // The callback receives the source and target paths and returns false for any file
            // named "skip.txt", at either level.
            FileHelper.CopyDirectory(temp.Combine("src"), destination, recursive, shouldCopyFileCallback: (source, target) => Path.GetFileName(source) != "skip.txt");

            Assert.Equal("a", File.ReadAllText(Path.Combine(destination, "a.txt")));
            Assert.False(File.Exists(Path.Combine(destination, "skip.txt")));
            // "sub/b.txt" should exist only when the copy is recursive.
            Assert.Equal(recursive, File.Exists(Path.Combine(destination, "sub", "b.txt")));
            Assert.False(File.Exists(Path.Combine(destination, "sub", "skip.txt")));
        }

        [Fact]
        public void CopyDirectory_MissingSource_CreatesNothing()
        {
            using var temp = new TempDirectory();
            string destination = temp.Combine("dst");

            // A missing source must not leave an empty destination folder behind.
            FileHelper.CopyDirectory(temp.Combine("missing"), destination, true);

            Assert.False(Directory.Exists(destination));
        }

        [Fact]
        public void DeleteDirectory_RemovesNestedAndReadOnlyFiles()
        {
            using var temp = new TempDirectory();
            string root = temp.Combine("root");
            temp.WriteFile(Path.Combine("root", "a.txt"), "a");
            string readOnly = temp.WriteFile(Path.Combine("root", "sub", "locked.txt"), "b");
            // The read-only file sits one folder down, so DeleteDirectory has to handle it inside
            // nested folders too.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);

            FileHelper.DeleteDirectory(root);
            // The second call runs on a folder that is already gone and must not throw.
            FileHelper.DeleteDirectory(root);

            Assert.False(Directory.Exists(root));
        }

        /// <summary>
        /// 0 bytes gives "? MB". 1572864 bytes is 1.5 * 1048576, which truncates to "1 MB".
        /// </summary>
        [Theory]
        [InlineData(0, "? MB")]
        [InlineData(1572864, "1 MB")]
        public void GetFormattedBuildSize_TruncatesToWholeMegabytes(long bytes, string expected)
        {
            Assert.Equal(expected, FileHelper.GetFormattedBuildSize(bytes));
        }
    }
}
