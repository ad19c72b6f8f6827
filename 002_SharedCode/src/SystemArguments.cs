/*
 * Reads command-line options in two styles. One is a lookup of the value that follows an exact
 * argument, or of a bare flag, in the process's own arguments. The other is a bulk parse of '--key
 * value' pairs into a case-insensitive map.
 */
using System;
using System.Collections.Generic;

namespace SharedCode
{
    public static class SystemArguments
    {
        public static string GetArgFor(string argument, string defaultValue = null)
        {
            // Scans all arguments and keeps the last match, so 'app --env prod --env dev' yields
            // 'dev'. A matching argument at the end with no value leaves the earlier result or the
            // default.
            var enumerator = Environment.GetCommandLineArgs().GetEnumerator();
            string tempValue = defaultValue;
            
            while (enumerator.MoveNext())
            {
                var foundCommand = enumerator.Current as string;
                if (foundCommand == argument && enumerator.MoveNext())
                {
                    var foundValue = enumerator.Current as string;
                    tempValue = foundValue;
                }
            }

            return tempValue;
        }

        public static bool HasFlag(string flag)
        {
            var args = Environment.GetCommandLineArgs();
            foreach (var arg in args)
            {
                // Comparison is exact and case-sensitive, and it also matches an argument that is
                // really another option's value.
                if (arg == flag)
                {
                    return true;
                }
            }

            return false;
        }

        public static Dictionary<string, string> Parse(string[] args)
        {
            // Expects the program path at index 0, as GetCommandLineArgs returns it. With 'app
            // --Mode fast --verbose' the result is mode=fast and verbose=true; a later duplicate
            // key overwrites an earlier one.
            var dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Start at i=1 to skip the program call itself
            for (var i = 1; i < args.Length; i++)
            {
                var arg = args[i];

                // Tokens that are neither keys nor values already consumed by a key are skipped.
                if (!arg.StartsWith("--"))
                {
                    continue;
                }

                // Get the key without "--" and convert to lowercase
                var key = arg.Substring(2).ToLowerInvariant();

                // Next argument as value if exists and doesn't start with "--"
                if (i + 1 < args.Length && !args[i + 1].StartsWith("--"))
                {
                    dict[key] = args[++i];
                }
                else
                {
                    dict[key] = "true";
                }
            }
            
            return dict;
        }
    }
}
