/*
 * Builds a tree of named timing and memory samples and merges several such trees into one. Each
 * sample records elapsed stopwatch ticks between Start and Complete, or takes totals from
 * SetTotalDuration and SetTotalMemory. It holds child samples added with AddSample. Self values
 * are derived on demand as the sample's total minus its children's totals, and each value is
 * turned into a display string once and kept. MergeCallstacks folds call trees under a new root,
 * combining same-named siblings at every level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Godot;

public class ProfilerSample
{
	public string Name;
	public bool IsMainThread;
	/// <summary>
	/// Starts at one so a freshly recorded sample counts as one call; merging sums these counts, so
	/// two merged samples of the same name show 2.
	/// </summary>
	private int _callCount = 1; // Initial Value needed!
	
	/// <summary>
	/// Stays null until a child is added, while the nodes built by merging always get a list, even
	/// an empty one.
	/// </summary>
	private List<ProfilerSample> _subSamples;
	public List<ProfilerSample> SubSamples => _subSamples;

	private TimeSpan _totalDuration;
	public TimeSpan TotalDuration => _totalDuration;

	private TimeSpan _selfDuration;

	private long _totalMemory;
	public long TotalMemory => _totalMemory;

	private long _selfMemory;

	/// <summary>
	/// Raw Stopwatch timestamp set by Start and read only by Complete.
	/// </summary>
	private long _timeStart;

	// result caching
	private string _cachedCallCount;
	/// <summary>
	/// Each cache is filled on first request and reused afterwards; only the two self caches are
	/// ever cleared, and only by merging, so totals should be set before any string is requested.
	/// </summary>
	private string _cachedIsMainThread;
	private string _cachedTotalDuration;
	private string _cachedSelfDuration;
	private string _cachedTotalMemory;
	private string _cachedSelfMemory;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void AddSample(ProfilerSample sample)
	{
		if (_subSamples == null)
		{
			_subSamples = new List<ProfilerSample>();
		}
		_subSamples.Add(sample);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Start()
	{
		_timeStart = Stopwatch.GetTimestamp();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Complete()
	{
		long timeStop = Stopwatch.GetTimestamp();
		// Requires Start to have run first; the timestamp difference is stored directly as the
		// TimeSpan's tick count.
		_totalDuration = new TimeSpan(timeStop - _timeStart);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void SetTotalDuration(long ticks)
	{
		_totalDuration = TimeSpan.FromTicks(ticks);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void SetTotalMemory(long value)
	{
		_totalMemory = value;
	}

	#region Get Values
	/// <summary>
	/// Self values are the total minus the summed totals of direct children, so a 10 ms sample with
	/// children of 3 ms and 4 ms gets 3 ms of self time. This overwrites any self values that were
	/// summed during merging.
	/// </summary>
	private void CalculateSelfValues()
	{
		if (_subSamples != null)
		{
			_selfDuration = new TimeSpan(_totalDuration.Ticks - GetSubSampleTicks());
			_selfMemory = _totalMemory - GetSubSampleMemory();
		}
		else
		{
			_selfDuration = _totalDuration;
			_selfMemory = _totalMemory;
		}
	}

	/// <summary>
	/// Only called when _subSamples is non-null; an empty list sums to zero, so self then equals
	/// total.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private long GetSubSampleTicks()
	{
		long ticks = 0;
		foreach (ProfilerSample sample in _subSamples)
		{
			ticks += sample._totalDuration.Ticks;
		}
		return ticks;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private long GetSubSampleMemory()
	{
		long memory = 0;
		foreach (ProfilerSample sample in _subSamples)
		{
			memory += sample._totalMemory;
		}
		return memory;
	}
	#endregion

	#region GetString
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetCallCountString()
	{
		if (_cachedCallCount == null)
		{
			_cachedCallCount = _callCount.ToString();
		}
		return _cachedCallCount;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetIsMainThreadString()
	{
		if (_cachedIsMainThread == null)
		{
			_cachedIsMainThread = IsMainThread.ToString();
		}
		return _cachedIsMainThread;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetTotalDurationString()
	{
		if (_cachedTotalDuration == null)
		{
			// Formats milliseconds with two decimals, so 1.5 ms becomes "1.50".
			_cachedTotalDuration = _totalDuration.TotalMilliseconds.ToString("F2");
		}
		return _cachedTotalDuration;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetSelfDurationString()
	{
		if (_cachedSelfDuration == null)
		{
			// Self values are computed lazily here, so they reflect the children present at the
			// first call.
			CalculateSelfValues();
			_cachedSelfDuration = _selfDuration.TotalMilliseconds.ToString("F2");
		}
		return _cachedSelfDuration;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetTotalMemoryString()
	{
		if (_cachedTotalMemory == null)
		{
			_cachedTotalMemory = _totalMemory.ToString();
		}
		return _cachedTotalMemory;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetSelfMemoryString()
	{
		if (_cachedSelfMemory == null)
		{
			CalculateSelfValues();
			_cachedSelfMemory = _selfMemory.ToString();
		}
		return _cachedSelfMemory;
	}
	#endregion


	/// <summary>
	/// The input trees are only read. The result is a new tree whose Root keeps zero totals and a
	/// call count of one, with each callstack merged in as one of its children.
	/// </summary>
	public static ProfilerSample MergeCallstacks(IEnumerable<ProfilerSample> callstacks)
	{
		ProfilerSample mergedSample = new ProfilerSample { Name = "Root" };
		
		foreach (var callstack in callstacks)
		{
			AddOrMerge(mergedSample, callstack);
		}
		
		return mergedSample;
	}

	private static void AddOrMerge(ProfilerSample parent, ProfilerSample child)
	{
		if (parent._subSamples == null)
		{
			parent._subSamples = new List<ProfilerSample>();
		}

		// Siblings are matched by Name only, so same-named calls under the same parent combine
		// into one node regardless of IsMainThread.
		ProfilerSample existingSample = GetSample(parent, child.Name);
		if (existingSample != null)
		{
			// Merge the child information into the existing sample
			existingSample._callCount += child._callCount;
			existingSample._totalDuration += child._totalDuration;
			existingSample._selfDuration += child._selfDuration;
			existingSample._totalMemory += child._totalMemory;
			existingSample._selfMemory += child._selfMemory;
			// Only the self caches are cleared; total strings already cached for this node keep
			// their old values.
			existingSample._cachedSelfDuration = null;
			existingSample._cachedSelfMemory = null;

			// Continue merging sub-samples recursively
			if (child._subSamples != null)
			{
				foreach (var subSample in child._subSamples)
				{
					AddOrMerge(existingSample, subSample);
				}
			}
		}
		else
		{
			// Create a new sample and add it to the parent
			ProfilerSample newSample = new ProfilerSample
			{
				Name = child.Name,
				IsMainThread = child.IsMainThread,
				_callCount = child._callCount,
				_totalDuration = child._totalDuration,
				_selfDuration = child._selfDuration,
				_totalMemory = child._totalMemory,
				_selfMemory = child._selfMemory,
				_subSamples = new List<ProfilerSample>()
			};

			// Add sub-samples recursively
			if (child._subSamples != null)
			{
				// Children are merged into the new node rather than copied, so duplicate names
				// among the child's own sub-samples also collapse into one.
				foreach (var subSample in child._subSamples)
				{
					AddOrMerge(newSample, subSample);
				}
			}

			// Appended after its subtree is built, so siblings keep the order in which their names
			// first appear.
			parent._subSamples.Add(newSample);
		}
	}

	/// <summary>
	/// Linear search that returns the first match or null; parent._subSamples must be non-null,
	/// which AddOrMerge ensures.
	/// </summary>
	private static ProfilerSample GetSample(ProfilerSample parent, string name)
	{
		foreach (ProfilerSample sample in parent._subSamples)
		{
			if (sample.Name == name)
			{
				return sample;
			}
		}
		return null;
	}
}
