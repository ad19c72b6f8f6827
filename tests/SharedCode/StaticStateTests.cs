using System;
using System.IO;
using Xunit;

namespace Tests.SharedCode
{
    // Imported inside the namespace so the library's types win over the game's global types of
    // the same name (BuildHelper, SystemArguments).
    using global::SharedCode;

    /// <summary>
    /// Tests that touch process-wide state (console input, Log.WriteToFile, files under the
    /// current directory) run in this collection, one at a time and apart from all others.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class StaticStateCollection
    {
        public const string Name = "SharedCode static state";
    }

    [Collection(StaticStateCollection.Name)]
    public class StaticStateTests
    {
        private class ToolConfig : IConfig
        {
            public string FileName { get; set; }
            public string Target { get; set; }
            public BuildConfiguration Configuration { get; set; }
        }

        private class AppSettings
        {
            public string Name { get; set; } = "default";
            public int Retries { get; set; } = 1;
            public PlatformName Platform { get; set; } = PlatformName.Win64;
        }

        /// <summary>
        /// Runs the action with the given console input and returns its result and console output.
        /// </summary>
        private static (T Result, string Output) WithConsole<T>(string input, Func<T> action)
        {
            TextReader originalIn = Console.In;
            TextWriter originalOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                return (action(), output.ToString());
            }
            finally
            {
                Console.SetIn(originalIn);
                Console.SetOut(originalOut);
            }
        }

        // The test host's own arguments carry no "-f" or "-b", so the loaders take their
        // interactive branch and read the choice from console input.

        [Fact]
        public void GetConfigsFromArguments_LoadsChosenConfigs_AfterRejectingBadInput()
        {
            using var temp = new TempDirectory();
            temp.WriteFile("nightly.json", "{ \"Target\": \"game\", \"Configuration\": \"Release\", \"FileName\": \"other\" }");

            // Empty line, out of range, a line with one bad entry, then a valid line.
            var (configs, _) = WithConsole("\n2\n1 x\n1 1\n", () => ConfigLoader.GetConfigsFromArguments<ToolConfig>(temp.Path));

            Assert.Equal(2, configs.Length);
            Assert.Equal("nightly", configs[0].FileName);
            Assert.Equal("game", configs[1].Target);
            Assert.Equal(BuildConfiguration.Release, configs[1].Configuration);
        }

        [Fact]
        public void GetConfigsFromArguments_NoFolderOrNoJson_ReturnsNull()
        {
            using var temp = new TempDirectory();
            temp.WriteFile("notes.txt", "not a config");

            Assert.Null(ConfigLoader.GetConfigsFromArguments<ToolConfig>(temp.Combine("missing")));
            Assert.Null(ConfigLoader.GetConfigsFromArguments<ToolConfig>(temp.Path));
        }

        [Fact]
        public void GetBuild_OffersOnlyRealExecutables()
        {
            using var temp = new TempDirectory();
            string game = temp.WriteFile(Path.Combine("Win64", "Game.exe"), "");
            temp.WriteFile(Path.Combine("Win64", "crashpad_handler.exe"), "");
            temp.WriteFile(Path.Combine("Win64", "tools", "createdump.exe"), "");

            // "2" is out of range once the helpers are skipped, so the loader asks again.
            var (build, output) = WithConsole("2\n1\n", () => BuildLoader.GetBuild(temp.Path));

            Assert.Equal(game, build);
            Assert.DoesNotContain("crashpad_handler", output);
            Assert.DoesNotContain("createdump", output);
        }

        [Fact]
        public void GetBuild_OnlyHelperExecutables_ReturnsNull()
        {
            using var temp = new TempDirectory();
            temp.WriteFile("crashpad_handler.exe", "");

            // Input is given so that a loader offering the helper returns it instead of waiting.
            Assert.Null(WithConsole("1\n", () => BuildLoader.GetBuild(temp.Path)).Result);
        }

        [Fact]
        public void AppConfigLoader_CreatesDefaults_ThenRoundTripsWrittenConfig()
        {
            string configName = "test_" + Guid.NewGuid().ToString("N") + ".json";
            string configsRoot = Workspace.GetToolsConfigsDirectory();
            bool rootExisted = Directory.Exists(configsRoot);
            string filePath = Path.Combine(configsRoot, FileHelper.GetAppName(), configName);
            try
            {
                var defaults = AppConfigLoader.LoadConfigFromJson<AppSettings>(configName);
                Assert.Equal("default", defaults.Name);
                Assert.True(File.Exists(filePath));

                AppConfigLoader.WriteToJson(new AppSettings { Name = "nightly", Retries = 3, Platform = PlatformName.Linux64 }, configName);
                var loaded = AppConfigLoader.LoadConfigFromJson<AppSettings>(configName, forceWriteToDisk: false);
                Assert.Equal("nightly", loaded.Name);
                Assert.Equal(3, loaded.Retries);
                Assert.Equal(PlatformName.Linux64, loaded.Platform);

                File.WriteAllText(filePath, "{ not json");
                var fallback = AppConfigLoader.LoadConfigFromJson<AppSettings>(configName);
                Assert.Equal(1, fallback.Retries);
            }
            finally
            {
                File.Delete(filePath);
                if (!rootExisted && Directory.Exists(configsRoot))
                {
                    Directory.Delete(configsRoot, true);
                }
            }
        }

        [Fact]
        public void Log_WriteToFile_AppendsPrefixedMessagesToCurrentLog()
        {
            string logsRoot = Path.Combine(Directory.GetCurrentDirectory(), "Logs");
            bool rootExisted = Directory.Exists(logsRoot);
            string logFile = Path.Combine(logsRoot, Log.GetDefaultProjectName(), "Current.log");
            string marker = Guid.NewGuid().ToString("N");
            try
            {
                Log.WriteToFile = true;
                Log.Warn("warn " + marker);
                Log.Clean("clean " + marker);
                Log.WriteToFile = false;

                string[] lines = File.ReadAllLines(logFile);
                Assert.Contains(lines, line => line.StartsWith("[") && line.EndsWith("[Warning] warn " + marker));
                Assert.Contains("clean " + marker, lines);
            }
            finally
            {
                Log.WriteToFile = false;
                if (!rootExisted && Directory.Exists(logsRoot))
                {
                    Directory.Delete(logsRoot, true);
                }
            }
        }
    }
}
