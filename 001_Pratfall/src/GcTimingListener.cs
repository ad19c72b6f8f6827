/*
 * Measures how long each garbage collection takes by listening to the .NET runtime's GC events. A
 * GCStart stores a Stopwatch timestamp in _gcStartTicks under the collection's index. The matching
 * GCEnd removes that entry, turns the tick difference into seconds and raises OnGcTiming. Both
 * events pass through the IncludeGen filter on the same Depth value, so a skipped start has no end
 * waiting for it.
 */
using System;
using System.Diagnostics.Tracing;
using System.Collections.Concurrent;

public class GcTimingListener : EventListener {
	public readonly record struct GcTiming(long Index, int Generation, double DurationSeconds);

	public event Action<GcTiming> OnGcTiming;
	/// <summary>
	/// Start timestamps are keyed by GC index, or by -1 when the event carries no index, and each
	/// entry is removed when its end arrives.
	/// </summary>
	private readonly ConcurrentDictionary<long, long> _gcStartTicks = new();
	public bool IncludeGen0 { get; set; } = true;
	public bool IncludeGen1 { get; set; } = true;
	public bool IncludeGen2 { get; set; } = true;
	protected override void OnEventSourceCreated(EventSource eventSource) {
		// .NET runtime provider (works on Windows via ETW, Linux/macOS via EventPipe)
		if (eventSource.Name == "Microsoft-Windows-DotNETRuntime" ||
			eventSource.Name == "System.Runtime") {
			EnableEvents(eventSource,
				EventLevel.Informational,
				(EventKeywords)0x1); // GC keyword = 1
		}
	}
	protected override void OnEventWritten(EventWrittenEventArgs e) {
		// Event names we care about:
		// "GCStart" and "GCEnd"
		var name = e.EventName ?? string.Empty;
		if (name.Contains("GCStart", StringComparison.Ordinal)) {
			// The pairing key is Count, else GCIndex, else -1.
			var count = GetPayloadInt64(e, "Count") ?? GetPayloadInt64(e, "GCIndex") ?? -1;
			// A missing Depth gives -1, which IsGenIncluded always lets through.
			var depth = (int)(GetPayloadInt64(e, "Depth") ?? -1);
			if (!IsGenIncluded(depth))
				return;
			var now = System.Diagnostics.Stopwatch.GetTimestamp();
			if (count >= 0) {
				_gcStartTicks[count] = now;
			} else {
				// Some runtimes don't give a clean Count; use a fallback key
				// Rare—fallback to last-in wins; better if Count exists in your runtime version.
				_gcStartTicks[-1] = now;
			}
			return;
		}
		if (name.Contains("GCEnd", StringComparison.Ordinal)) {
			var count = GetPayloadInt64(e, "Count") ?? GetPayloadInt64(e, "GCIndex") ?? -1;
			var depth = (int)(GetPayloadInt64(e, "Depth") ?? -1);
			if (!IsGenIncluded(depth))
				return;
			var end = System.Diagnostics.Stopwatch.GetTimestamp();
			long start;
			// If no start is stored under this index, the -1 fallback entry is tried instead; with
			// neither, the end is dropped and nothing is emitted.
			if (count >= 0 && _gcStartTicks.TryRemove(count, out start)) {
				Emit(count, depth, start, end);
			} else if (_gcStartTicks.TryRemove(-1, out start)) {
				Emit(-1, depth, start, end);
			}
		}
	}
	private void Emit(long gcIndex, int gen, long t0, long t1) {
		// Example: a tick difference of 25,000 with a Frequency of 10,000,000 gives 0.0025
		// seconds.
		var sec = (double)(t1 - t0) / (double)System.Diagnostics.Stopwatch.Frequency;
		OnGcTiming?.Invoke(new GcTiming(gcIndex, gen, sec));
	}
	private bool IsGenIncluded(int gen) {
		return gen switch {
			0 => IncludeGen0,
			1 => IncludeGen1,
			2 => IncludeGen2,
			_ => true
		};
	}
	private static long? GetPayloadInt64(EventWrittenEventArgs e, string key) {
		if (e.PayloadNames == null || e.Payload == null)
			return null;
		for (var i = 0; i < e.PayloadNames.Count; i++) {
			// Only the first matching name is used; a null value, or one that Convert.ToInt64
			// rejects, gives null.
			if (!string.Equals(e.PayloadNames[i], key, StringComparison.Ordinal))
				continue;
			var v = e.Payload[i];
			if (v == null)
				return null;
			// Runtime may pass int/long/uint/ulong; convert safely.
			try {
				return Convert.ToInt64(v);
			} catch {
				return null;
			}
		}
		return null;
	}
}
