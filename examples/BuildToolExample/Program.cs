/*
 * Reads build configs, then for each one finds its platform's row in a CSV file, writes a build
 * report to a temporary folder and prints the report read back from disk. The first failure ends
 * the run with exit code 1, after earlier configs' reports have already been written.
 */
using System;
using System.IO;
using SharedCode;

namespace BuildToolExample
{
    /// <summary>
    /// Build settings read from a JSON file; enum values are given by name.
    /// </summary>
    public class BuildToolConfig : IConfig
    {
        public string FileName { get; set; }
        public string ProjectName { get; set; }
        public string Configuration { get; set; }
        public string BuildNumber { get; set; }
        public PlatformName Platform { get; set; }
        // Relative to the folder of the config file.
        public string CsvFile { get; set; }
    }

    public static class Program
    {
        // Usage: BuildToolExample -f <config.json>
        // Without "-f" the tool lists the configs in its sample folder and asks which to use.
        public static int Main()
        {
            string sampleFolder = Path.Combine(AppContext.BaseDirectory, "sample");
            BuildToolConfig[] configs = ConfigLoader.GetConfigsFromArguments<BuildToolConfig>(sampleFolder);
            if (configs == null || configs.Length == 0)
            {
                Log.Error("No config loaded.");
                return 1;
            }

            string configPath = SystemArguments.GetArgFor("-f");
            // A relative -f path is first made absolute against the current directory, so CsvFile
            // is resolved next to the config file itself.
            string configFolder = configPath != null ? Path.GetDirectoryName(Path.GetFullPath(configPath)) : sampleFolder;

            foreach (BuildToolConfig config in configs)
            {
                // The parsed table is keyed by column name, each giving that column's cells in row
                // order, so one index picks the same row from every column.
                var builds = CSVParser.ParseFromFile(Path.Combine(configFolder, config.CsvFile));
                if (builds == null)
                {
                    Log.Error($"Could not read '{config.CsvFile}'.");
                    return 1;
                }

                // The enum name must match a Platform cell exactly, for example PS5; with
                // duplicate rows the first one wins.
                int row = Array.IndexOf(builds["Platform"], config.Platform.ToString());
                if (row < 0)
                {
                    Log.Error($"No build listed for {config.Platform}.");
                    return 1;
                }

                BuildConfiguration configuration = BuildHelper.ParseBuildConfiguration(config.Configuration);
                // Configs with the same FileName share this folder; CreateDirectory leaves an
                // existing folder as it is.
                string outputFolder = Path.Combine(Path.GetTempPath(), "BuildToolExample", config.FileName);
                Directory.CreateDirectory(outputFolder);

                // A SizeBytes cell that is not a whole number makes long.Parse throw rather than
                // return 1.
                var report = new BuildReport
                {
                    Date = DateTime.Now,
                    Configuration = configuration,
                    Platform = config.Platform,
                    ProjectName = config.ProjectName,
                    BuildNumber = BuildHelper.GenerateBuildNumber(config.BuildNumber, configuration.ToString()),
                    Commit = builds["Commit"][row],
                    DirectorySize = long.Parse(builds["SizeBytes"][row]),
                    Path = Path.Combine(outputFolder, config.ProjectName + BuildHelper.GetBuildFileExtension(config.Platform)),
                };
                report.WriteToFile(outputFolder);

                BuildReport loaded = BuildReport.LoadFromPath(Path.Combine(outputFolder, BuildReport.FileName));
                Console.WriteLine($"Config '{config.FileName}': {builds.Count} CSV columns, {builds["Platform"].Length} builds listed");
                Console.WriteLine($"Report read back from {outputFolder} ({loaded.GetFormattedBuildSize()}):");
                Console.Write(loaded.GetFormatted());
            }

            return 0;
        }
    }
}
