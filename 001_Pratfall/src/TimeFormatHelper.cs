using System;
using System.Buffers;

public static class TimeFormatHelper {
	/// <summary>
	/// Convert the total recording time (as milliseconds) to an hour-min-second-millisecond format.
	/// </summary>
	/// <param name="totalMilliseconds">The total recorded timestamp (as milliseconds) to convert.</param>
	/// <returns>The timestamp formatted as a string (i.e. "00:00:00.000")</returns>
	public static string FormatMilliseconds(ulong totalMilliseconds) {
		// Example: 3,723,004 ms gives 1 h, 2 min, 3 s, 4 ms, so "01:02:03.004".
		ulong hour = totalMilliseconds / 3_600_000ul;
		ulong minute = totalMilliseconds % 3_600_000ul / 60_000ul;
		ulong sec = totalMilliseconds % 60_000ul / 1_000ul;
		ulong ms = totalMilliseconds % 1_000ul;
		// Fixed 12 characters. Hours are written as two digits, so 100 h or more keeps only the
		// last two.
		return string.Create(12, (hour, minute, sec, ms), (Span<char> span, (ulong hour, ulong minute, ulong sec, ulong ms) state) => {
			span[0] = (char)('0' + ((state.hour / 10ul) % 10ul));
			span[1] = (char)('0' + (state.hour % 10ul));
			span[2] = ':';
			span[3] = (char)('0' + ((state.minute / 10ul) % 10ul));
			span[4] = (char)('0' + (state.minute % 10ul));
			span[5] = ':';
			span[6] = (char)('0' + ((state.sec / 10ul) % 10ul));
			span[7] = (char)('0' + (state.sec % 10ul));
			span[8] = '.';
			// ms is below 1000, so this digit needs no modulo.
			span[9] = (char)('0' + ((state.ms / 100ul)));
			span[10] = (char)('0' + ((state.ms / 10ul) % 10ul));
			span[11] = (char)('0' + (state.ms % 10ul));
		});
	}

	/// <summary>
	/// Convert the total recording time (as seconds) to an hour-min-second-millisecond format.
	/// </summary>
	/// <param name="totalSeconds">The total recorded timestamp (as seconds) to convert.</param>
	/// <returns>The timestamp formatted as a string (i.e. "00:00:00")</returns>
	public static string FormatSeconds(ulong totalSeconds) {
		// Example: 3,725 s gives "01:02:05".
		ulong hour = totalSeconds / 3600ul;
		ulong min = totalSeconds % 3600ul / 60ul;
		ulong sec = totalSeconds % 60ul;
		// Fixed 8 characters. Hours above 99 keep only their last two digits.
		return string.Create(8, (hour, min, sec), (Span<char> span, (ulong hour, ulong min, ulong sec) state) => {
			span[0] = (char)('0' + ((state.hour / 10ul) % 10ul));
			span[1] = (char)('0' + (state.hour % 10ul));
			span[2] = ':';
			span[3] = (char)('0' + ((state.min / 10ul) % 10ul));
			span[4] = (char)('0' + (state.min % 10ul));
			span[5] = ':';
			span[6] = (char)('0' + ((state.sec / 10ul) % 10ul));
			span[7] = (char)('0' + (state.sec % 10ul));
		});
	}
}
