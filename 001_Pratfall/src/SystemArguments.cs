/*
 * Reads the process's command-line arguments, either as the value that follows a named argument or
 * as a check for whether a flag appears.
 */
using System;

public static class SystemArguments {
	public static string GetArgFor(string argument, string defaultValue = null) {
		var it = Environment.GetCommandLineArgs().GetEnumerator();
		var ff = defaultValue;
		// The last occurrence wins, so for "--x a --x b" this returns "b"; a trailing name with no
		// value keeps any earlier value.
		while (it.MoveNext()) {
			if ((it.Current as string) == argument) {
				if (!it.MoveNext()) break;
				ff = it.Current as string;
			}
		}
		return ff;
	}

	public static bool HasFlag(string flag) {
		var enu = Environment.GetCommandLineArgs();
		foreach (var x in enu) {
			if (x == flag) return true;
		}
		return false;
	}
}
