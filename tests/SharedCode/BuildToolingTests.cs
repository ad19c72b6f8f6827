/*
 * Checks the SharedCode build helpers: configuration parsing, build numbering, per-platform file
 * extensions and packaging flags, and saving and loading a BuildReport. Report tests write into a
 * TempDirectory, which the using declaration deletes when each test ends, so no files are left
 * behind.
 */
using System;
using System.IO;
using System.Text.Json;
using Xunit;

namespace Tests.SharedCode
{
    // Imported inside the namespace so the library's types win over the game's global types of
    // the same name (BuildHelper, SystemArguments).
    using global::SharedCode;

    public class BuildToolingTests
    {
        /// <summary>
        /// Cases: "Release" matches exactly, "SHIPPING" still matches when upper-case, "master"
        /// maps to Shipping, and the unknown "nightly" falls back to Debug.
        /// </summary>
        [Theory]
        [InlineData("Release", BuildConfiguration.Release)]
        [InlineData("SHIPPING", BuildConfiguration.Shipping)]
        [InlineData("master", BuildConfiguration.Shipping)]
        [InlineData("nightly", BuildConfiguration.Debug)]
        public void ParseBuildConfiguration_IgnoresCaseAndFallsBackToDebug(string text, BuildConfiguration expected)
        {
            Assert.Equal(expected, BuildHelper.ParseBuildConfiguration(text));
        }

        [Fact]
        public void GenerateBuildNumber_PrefixesConfigurationInitial()
        {
            // "Release" contributes its initial "R" in front of the number "42", giving "R42".
            Assert.Equal("R42", BuildHelper.GenerateBuildNumber("42", "Release"));
        }

        /// <summary>
        /// Android expects a null extension but is still a packaged build; XSX and Switch are
        /// packaged as well, and PS5, Win64 and Linux64 are not.
        /// </summary>
        [Theory]
        [InlineData(PlatformName.XSX, ".xvc", true)]
        [InlineData(PlatformName.Switch, ".nsp", true)]
        [InlineData(PlatformName.PS5, ".pkg", false)]
        [InlineData(PlatformName.Win64, ".exe", false)]
        [InlineData(PlatformName.Linux64, ".x86_64", false)]
        [InlineData(PlatformName.Android, null, true)]
        public void Platform_HasBuildExtensionAndPackaging(PlatformName platform, string extension, bool packaged)
        {
            Assert.Equal(extension, BuildHelper.GetBuildFileExtension(platform));
            Assert.Equal(packaged, BuildHelper.IsPackagedBuild(platform));
        }

        [Fact]
        public void BuildReport_WrittenToFolder_LoadsBackEqual()
        {
            using var temp = new TempDirectory();
            // DirectorySize is 3 * 1024 * 1024 = 3145728 bytes, which should format as "3 MB"
            // after loading.
            var report = new BuildReport
            {
                Date = new DateTime(2024, 5, 6, 7, 8, 9),
                Configuration = BuildConfiguration.Release,
                Platform = PlatformName.Linux64,
                BuildNumber = "R42",
                ProjectName = "Game",
                DirectorySize = 3 * 1024 * 1024,
            };

            report.WriteToFile(temp.Path);
            // WriteToFile takes a folder, and the file inside it is named BuildReport.FileName, so
            // loading combines the two.
            var loaded = BuildReport.LoadFromPath(temp.Combine(BuildReport.FileName));

            // Id is not set here, so this compares whatever Id the new report already had with the
            // Id read back.
            Assert.Equal(report.Id, loaded.Id);
            Assert.Equal(report.Date, loaded.Date);
            Assert.Equal(BuildConfiguration.Release, loaded.Configuration);
            Assert.Equal(PlatformName.Linux64, loaded.Platform);
            Assert.Equal("R42", loaded.BuildNumber);
            Assert.Equal("Game", loaded.ProjectName);
            Assert.Equal("3 MB", loaded.GetFormattedBuildSize());
        }

        [Fact]
        public void BuildReport_ErrorPaths()
        {
            using var temp = new TempDirectory();
            string missingFolder = temp.Combine("missing");

            // Writing into a missing folder is logged, not thrown.
            new BuildReport().WriteToFile(missingFolder);

            // A failed write must not create the folder as a side effect.
            Assert.False(Directory.Exists(missingFolder));
            // An empty path and a missing file both give null, but a file that exists and holds
            // invalid JSON throws a JsonException or a subtype of it.
            Assert.Null(BuildReport.LoadFromPath(""));
            Assert.Null(BuildReport.LoadFromPath(Path.Combine(missingFolder, BuildReport.FileName)));
            string broken = temp.WriteFile(BuildReport.FileName, "{ not json");
            Assert.ThrowsAny<JsonException>(() => BuildReport.LoadFromPath(broken));
        }
    }
}
