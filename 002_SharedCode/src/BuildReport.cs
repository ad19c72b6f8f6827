/*
 * Records the outcome and metadata of one build with init-only properties, and moves it to and
 * from a BuildReport.json file. WriteToFile serializes the whole object through JsonHelper into a
 * given directory. LoadFromPath takes the full file path and deserializes with the shared options.
 * GetFormatted lists every public property by reflection, so new properties show up there without
 * further changes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SharedCode
{
    public class BuildReport
    {
        public const string FileName = "BuildReport.json";

        /// <summary>
        /// Each new report gets a new GUID; when loading from JSON, a stored Id replaces it.
        /// </summary>
        public string Id { get; init; } = Guid.NewGuid().ToString();

        // Time
        public DateTime Date { get; init; }

        // Info
        public BuildResult Result { get; init; }
        public BuildConfiguration Configuration { get; init; }
        public string Path { get; init; }
        public string BuildNumber { get; init; }
        public string Commit { get; init; }
        public string Engine { get; init; }
        public string ExportPreset { get; init; }
        public PlatformName Platform { get; init; }
        public string ProjectName { get; init; }
        public long DirectorySize { get; init; }

        public string CustomInformation { get; init; }


        public string GetFormattedBuildSize()
        {
            return FileHelper.GetFormattedBuildSize(DirectorySize);
        }

        /// <summary>
        /// Values print with their default ToString, so DirectorySize shows raw bytes here, not the
        /// GetFormattedBuildSize text.
        /// </summary>
        public string GetFormatted()
        {
            // Set capacity to a reasonable value to reduce allocations
            StringBuilder stringBuilder = new(2048);
            PropertyInfo[] properties = GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(this, null);
                stringBuilder.AppendLine($"\t{property.Name}: {value}");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// path is a directory, and the fixed FileName is appended to it. Failures are logged and
        /// not rethrown.
        /// </summary>
        public void WriteToFile(string path)
        {
            try
            {
                // Format file path nicer
                string filePath = System.IO.Path.Combine(path, FileName);

                // If the file exists, it will overwrite the existing one
                JsonHelper.CreateJsonFile(filePath, this);
                Log.Info($"Created build report '{filePath}'");
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
            }
        }

        /// <summary>
        /// Unlike WriteToFile, this takes the file path itself. It returns null for an empty or
        /// missing path, but read or parse errors are not caught and reach the caller.
        /// </summary>
        public static BuildReport LoadFromPath(string path)
        {
            if (path.IsNullOrEmtpy() || !File.Exists(path))
            {
                return null;
            }

            string json = File.ReadAllText(path);
            return JsonSerializer.Deserialize<BuildReport>(json, JsonHelper.DefaultJsonSerializerOptions);
        }
    }
}
