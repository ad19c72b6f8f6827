using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace SharedCode
{
    public  static class BuildLoader
    {
        #region Variables

        /// <summary>
        /// Helper executables shipped beside games that must not be offered as the build.
        /// </summary>
        private static readonly string[] IgnoreExecutableList = new[]
        {
            "crashpad_handler.exe", // Crashpad is used to collect and upload data that's required to track and diagnose crashes within production Chromium (Chrome/Edge/..) builds.
            "createdump.exe", // Creates crash dumps
        };
        
        #endregion
        #region Get build

        // Get build from build folder or arguments
        // Using " -b" to get the build from the arguments
        public static string GetBuild(string buildsDirectory)
        {
            string buildPath = null;

            //If launched with arguments, look for the executable with the specified name
            string[] args = System.Environment.GetCommandLineArgs();
            // Stops one short so the value after "-b" always exists; a trailing "-b" is ignored.
            for (int i = 0; i < args.Length - 1; ++i)
            {
                if (args[i] == "-b")
                {
                    buildPath = args[i + 1];
                    break;
                }
            }
            
            // If no build path is specified, get the build from the build folder
            if (string.IsNullOrEmpty(buildPath))
            {
                // Search all executables in the builds directory
                string[] buildPaths = Directory.GetFiles(buildsDirectory, "*.exe", SearchOption.AllDirectories);
                List<string> validBuildPaths = new(buildPaths.Length);
                for (int i = 0; i < buildPaths.Length; i++)
                {
                    string filename = Path.GetFileName(buildPaths[i]);
                    if(IgnoreExecutableList.Contains(filename))
                        continue;
                    
                    validBuildPaths.Add(buildPaths[i]);
                }

                if (validBuildPaths.Count == 0)
                {
                    Log.Info("No builds found!");
                    return null;
                }
            
                // Prompt the user to select a build.
                Console.WriteLine("Select a build:");
                for (int i = 0; i < validBuildPaths.Count; i++)
                {
                    Console.WriteLine($"{i + 1}. {validBuildPaths[i]}");
                }

                // Loops until a valid 1-based choice; blocks forever without console input, even
                // headless.
                while (true)
                {
                    Console.Write("Enter number: ");
                    if (int.TryParse(Console.ReadLine(), out int choice) && choice >= 1 && choice <= validBuildPaths.Count)
                    {
                        buildPath = validBuildPaths[choice - 1];
                        break;
                    }

                    Console.WriteLine("Invalid choice, try again.");
                }
            }

            Log.Info($"Using build: {buildPath}");
            return buildPath;
        }
        
        #endregion
    }
}
