/*
 * Reads the process command line directly, so callers can check flags without passing args around.
 */
using System.Linq;

namespace SharedCode
{
    public static class ArgHelper
    {
        // -h argument
        public static bool IsHeadless()
        {
            return System.Environment.GetCommandLineArgs().Contains("-h") || System.Environment.GetCommandLineArgs().Contains("--headless");
        }
        
        // Function for printing all arguments to log
        public static void WriteAllArgsToLog()
        {
            // The executable path comes first in this array, so it also appears in the logged
            // list.
            string[] args = System.Environment.GetCommandLineArgs();
            Log.Info("Command line arguments: " + string.Join(", ", args));
        }
    }
}
