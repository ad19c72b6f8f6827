/*
 * Picks one or more JSON config files, loads each as T and stamps it with its file name. An "-f"
 * argument followed by a path takes priority and skips any prompt. Otherwise the *.json files in
 * configFolder are listed, and the user picks them by number in a console loop. Configs come back
 * in the order chosen, and a missing folder or one with no JSON files yields null instead of an
 * array.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SharedCode
{
    public static class ConfigLoader
    {
        #region Config load

        /// <summary>
        /// The -f value is used as the path exactly as given, so a relative path resolves against
        /// the current directory.
        /// </summary>
        public static T[] GetConfigsFromArguments<T>(string configFolder) where T : class, IConfig
        {
            string[] args = System.Environment.GetCommandLineArgs();
            List<string> chosenConfigs = new List<string>();

            // Parse arguments for the "-f" flag
            // this is used to specify a config file
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] == "-f" && i + 1 < args.Length)
                {
                    // { "-f", "file" }
                    chosenConfigs.Add(args[i + 1]);

                    // Only the first -f counts; any later ones are ignored.
                    break;  // We found the flag, no need to keep looking for "-f"
                }
            }

            // If no config string was specified
            // Then it will ask for user input for selection
            if (chosenConfigs.Count == 0)
            {
                // Fetch and display all available config json files
                string toolsConfig = Path.Combine(configFolder);
                if (!Directory.Exists(toolsConfig))
                {
                    Log.Info($"Config folder does not exist!");
                    return null;
                }

                // These are file paths despite the name, and their order fixes the numbers shown
                // to the user.
                string[] directories = Directory.GetFiles(toolsConfig, "*.json");
                if (directories.Length == 0)
                {
                    Log.Info($"No config files found!");
                    return null;
                }
                Console.WriteLine("Select a config file:");

                for (int i = 0; i < directories.Length; ++i)
                {
                    Console.WriteLine($"{i + 1}. {Path.GetFileName(directories[i])}");
                }

                while (true)
                {
                    Console.Write("Enter numbers separated by spaces: ");
                    // String split to array
                    string[] inputValues = Console.ReadLine()?.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    // ReadLine gives null once input has ended, and this is handled the same as an
                    // empty line.
                    if (inputValues == null || inputValues.Length == 0)
                    {
                        Console.WriteLine("Invalid choice, try again.");
                        continue;
                    }

                    bool valid = true;
                    for (int i = 0; i < inputValues.Length; ++i)
                    {
                        // The whole line is rejected if any token is not a number from 1 to the
                        // file count. With 3 files, "1 3" is accepted and "1 4" is not. Duplicate
                        // numbers are kept and load the same file twice.
                        if (!int.TryParse(inputValues[i], out int choice) || choice < 1 || choice > directories.Length)
                        {
                            valid = false;
                            break;
                        }

                        chosenConfigs.Add(directories[choice - 1]);
                    }

                    if (valid)
                    {
                        break;
                    }

                    // Drops the picks collected before the bad token, so the retry starts empty.
                    chosenConfigs.Clear();
                    Console.WriteLine("Invalid choice, try again.");
                }
            }

            // Load the selected config file(s)
            List<T> configs = new(chosenConfigs.Count);
            for (int i = 0; i < chosenConfigs.Count; ++i)
            {
                // Gets the filename without the path and extension
                string configName = Path.GetFileNameWithoutExtension(chosenConfigs[i]);
                // A file that fails to read or parse throws out of this method, and configs loaded
                // before it are not returned.
                T config = JsonHelper.LoadJson<T>(File.ReadAllText(chosenConfigs[i]));
                // The file name has no folder or extension here, so "configs/build.json" becomes
                // "build".
                config.FileName = configName;

                Log.Info($"Loaded config: {configName}");
                configs.Add(config);
            }

            return configs.ToArray();
        }

        #endregion
    }
}
