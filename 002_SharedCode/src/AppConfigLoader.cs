/*
 * Loads and saves JSON settings objects in a per-application folder under the tools configs
 * directory. Reading and writing both build their path through GetConfigDirectoryPath, which
 * creates the folder when it is missing. Both also use JsonHelper's shared serializer options, so
 * a saved file reads back the same way. Loading falls back to a new default instance when the file
 * is missing or any step throws. By default it writes the result back, so a missing file gets
 * created with default values.
 */
using System;
using System.IO;
using System.Text.Json;

namespace SharedCode
{
    public static class AppConfigLoader
    {
        #region Variables

        /// <summary>
        /// Set once, when the class is first used; every config path is built beneath it.
        /// </summary>
        private static readonly string RootDirectoryPath = Workspace.GetToolsConfigsDirectory();

        #endregion
        #region Read/Write

        /// <summary>
        /// Never throws, and returns a default-constructed T on failure. With forceWriteToDisk the
        /// loaded or default object is serialized again, so properties absent from the file get
        /// written with their current values.
        /// </summary>
        public static T LoadConfigFromJson<T>(string configName, bool forceWriteToDisk = true, bool logException = false) where T : new()
        {
            T result;
            try
            {
                string jsonData;

                string filePath = Path.Combine(GetConfigDirectoryPath(), configName);
                if (File.Exists(filePath))
                {
                    jsonData = File.ReadAllText(filePath);

                    // Read with the same shared options it is written with.
                    result = JsonSerializer.Deserialize<T>(jsonData, JsonHelper.DefaultJsonSerializerOptions);
                }
                else
                {
                    result = new T();
                }

                if (forceWriteToDisk)
                {
                    jsonData = JsonSerializer.Serialize(result, JsonHelper.DefaultJsonSerializerOptions);
                    File.WriteAllText(filePath, jsonData);
                }
            }
            catch (Exception exception)
            {
                if(logException)
                {
                    Log.Exception(exception);
                }
                // Any failure, such as bad JSON, a null directory path rejected by Path.Combine,
                // or a failed write-back, drops a partly loaded value and yields a new default.
                result = new T();
            }

            return result;
        }
        
        /// <summary>
        /// Errors are swallowed, so the caller gets no signal that the write failed unless
        /// logException is set.
        /// </summary>
        public static void WriteToJson<T>(T config, string configName, bool logException = false) where T : new()
        {
            try
            {
                // Get directory and create in case it not exits
                string filePath = Path.Combine(GetConfigDirectoryPath(), configName);

                // Write json data
                string jsonData = JsonSerializer.Serialize(config, JsonHelper.DefaultJsonSerializerOptions);
                File.WriteAllText(filePath, jsonData);
            }
            catch (Exception exception)
            {
                if(logException)
                {
                    Log.Exception(exception);
                }
            }

        }

        #endregion



        #region Utils

        private static string GetConfigDirectoryPath()
        {
            // Main directory
            string appDirectoryName = FileHelper.GetAppName();
            // A null return here makes Path.Combine throw in both callers, which sends them into
            // their catch blocks.
            if (appDirectoryName == null)
            {
                return null;
            }
            
            string directoryPath = Path.Combine(RootDirectoryPath, appDirectoryName);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            return directoryPath;
        }

        #endregion
    }
}
