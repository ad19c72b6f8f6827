/*
 * Formats byte counts as readable strings using 1024-based units, and converts raw byte counts to
 * fractional KB through PB. Each conversion is a plain division by the matching power of 1024.
 */
using System;
using System.Globalization;

public static class BytesConverter
{
	private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

	private const double Step = 1024;

	public static string BytesToHuman(long bytes, int decimals = 2)
	{
		if (bytes == 0) return "0 B";

		var negative = bytes < 0;
		double value = Math.Abs((double)bytes);

		int unitIndex = 0;
		while (value >= Step && unitIndex < Units.Length - 1)
		{
			value /= Step;
			unitIndex++;
		}

		// Plain bytes never get decimals, so 512 prints as "512 B".
		int d = unitIndex == 0 ? 0 : Math.Max(0, decimals);

		// 1536 bytes becomes 1.5 after one division, rounds to 1.5 and prints as "1.5 KB", because
		// the pattern drops trailing zeros.
		string valueStr = Math.Round(value, d).ToString(d == 0 ? "0" : "0.##", CultureInfo.InvariantCulture);

		return (negative ? "-" : "") + valueStr + " " + Units[unitIndex];
	}

	public static double ConvertBytesToKb(long bytes)
	{
		return bytes / 1024.0;
	}

	public static double ConvertBytesToMb(long bytes)
	{
		return bytes / (1024.0 * 1024.0);
	}

	public static double ConvertBytesToGb(long bytes)
	{
		return bytes / (1024.0 * 1024.0 * 1024.0);
	}

	public static double ConvertBytesToTb(long bytes)
	{
		return bytes / (1024.0 * 1024.0 * 1024.0 * 1024.0);
	}

	public static double ConvertBytesToPb(long bytes)
	{
		return bytes / (1024.0 * 1024.0 * 1024.0 * 1024.0 * 1024.0);
	}
}
