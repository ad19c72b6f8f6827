/*
 * Records nested timing samples into per-frame call trees for code that wraps its methods in
 * BeginSample and EndSample using integer ids. Setup loads the id names and the ignore list from
 * the temp folder, and adds a node that calls StartFrame on every frame. Start resets all state.
 * Stop turns the buffered samples into ProfilerSample trees stored in Data, and each frame's
 * merged view is built lazily and cached.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Godot;
using Environment = System.Environment;

public static class Profiler
{
	private const int InitialQueueCapacity = 1024 * 1024;

	/// <summary>
	/// Maps a frame index to its top-level samples; StartFrame creates each list, and the lists are
	/// filled only when Stop runs ProcessSampleData.
	/// </summary>
	public static Dictionary<int, List<ProfilerSample>> Data { get; } = new();
	public static bool OnlyTrackMainThread = true;
	/// <summary>
	/// Nested samples shorter than this many ticks are dropped in EndSample; top-level samples are
	/// kept regardless of duration.
	/// </summary>
	public static long MinTicks = 500;

	private static bool _isSetup;
	private static bool _isActive;
	private static long _allocatedBytes;
	private static int _mainThreadId;
	private static Dictionary<int, string> _methodIds = null!;

	[ThreadStatic] private static Stack<ProfilerSampleData>? _stack;
	[ThreadStatic] private static Stack<ProfilerSampleData>? _allSamples;

	/// <summary>
	/// Index of the latest started frame; it is -1 before the first StartFrame after a reset.
	/// </summary>
	private static int _frameCount = -1;
	private static readonly HashSet<int> IgnoredIds = new();
	private static readonly Dictionary<int, ProfilerSample> MergedFrameData = new();

	private static readonly ConcurrentDictionary<int, WeakReference<Stack<ProfilerSampleData>>>
		AllStacks = new();

	private static readonly ConcurrentDictionary<int, WeakReference<Stack<ProfilerSampleData>>> AllSamples = new();

	public static void Setup()
	{
		if (_isSetup) return;
		_isSetup = true;

		_mainThreadId = Environment.CurrentManagedThreadId;

		var markerNode = new ProfilerFrameMarker();
		markerNode.Name = "ProfilerFrameMarker";
		Game.RootNode.AddChild(markerNode);

		var assemblyName = Assembly.GetExecutingAssembly().GetName().Name!;

		// Each line of the method list names one method id, so line i names id i.
		var methodListPath = Path.Combine(Path.GetTempPath(), assemblyName + "-quad-head-profiler-methods.txt");
		if (File.Exists(methodListPath))
		{
			var methods = File.ReadAllLines(methodListPath);
			_methodIds = new Dictionary<int, string>(methods.Length);
			for (var i = 0; i < methods.Length; i++)
			{
				_methodIds[i] = methods[i];
			}
		}
		else
		{
			_methodIds = new Dictionary<int, string>();
			Log.Error("Method list not found at path:\n" + methodListPath);
		}

		var ignoreListPath = Path.Combine(Path.GetTempPath(), assemblyName + "-quad-head-profiler-ignore-list.txt");
		if (File.Exists(ignoreListPath))
		{
			var ignoredMethods = File.ReadAllLines(ignoreListPath);
			for (var i = 0; i < ignoredMethods.Length; i++)
			{
				// A line equal to True marks the id with that line index as ignored; any other
				// line is skipped.
				if (ignoredMethods[i] == bool.TrueString)
				{
					IgnoredIds.Add(i);
				}
			}
		}
	}

	public static void Start()
	{
		if (_isActive) return;
		Reset();

		_isActive = true;
	}

	public static void Stop()
	{
		if (!_isActive) return;

		_isActive = false;

		ProcessSampleData();
	}

	public static bool IsActive() => _isActive;

	public static long GetTotalAllocatedBytes() => _allocatedBytes;

	public static ProfilerSample? GetSamplesForFrame(int currentFrame)
	{
		// The latest started frame is excluded; after three StartFrame calls _frameCount is 2, so
		// only frames 0 and 1 return data.
		if (currentFrame < 0 || currentFrame >= _frameCount) return null;

		// Merging runs once per frame and the result is cached; Reset clears the cache, so a new
		// session never reuses old merges.
		if (!MergedFrameData.TryGetValue(currentFrame, out var frameData))
		{
			if (Data.TryGetValue(currentFrame, out var frameList))
			{
				frameData = ProfilerSample.MergeCallstacks(frameList);
				MergedFrameData[currentFrame] = frameData;
			}
		}

		return frameData;
	}

	public static void StartFrame()
	{
		if (!_isActive) return;

		_frameCount++;

		Data[_frameCount] = new List<ProfilerSample>();
	}

	public static void BeginSample(int methodId)
	{
		if (!_isActive) return;

		_stack ??= GetStack();

		var stack = _stack;

		// Depth is the number of samples still open on this thread, so a top-level call gets 0.
		var depth = (ushort)stack.Count;

		var sampleData = new ProfilerSampleData
		{
			FrameCount = _frameCount,
			MethodId = methodId,
			Depth = depth
		};

		sampleData.Start();

		stack.Push(sampleData);
	}

	public static void EndSample()
	{
		if (!_isActive) return;

		var stack = _stack;
		// There is nothing to close when this thread recorded no matching BeginSample, for example
		// one made before Start.
		if (stack == null || stack.Count == 0) return;

		var sampleData = stack.Pop();
		sampleData.Complete();

		// Ignore methods called from methods (depth > 0) unless they reach the minimum time.
		if (sampleData.Depth > 0 && sampleData.Time < MinTicks)
		{
			return;
		}

		// Completed samples go onto a per-thread stack, so children, which finish first, lie below
		// their parent.
		_allSamples ??= GetAllSamplesStack();

		_allSamples.Push(sampleData);
	}

	private static void Reset()
	{
		_frameCount = -1;
		_allocatedBytes = 0;
		Data.Clear();
		MergedFrameData.Clear();
		ClearAllStacks();

		// Clear fragmentation from memory before tracking allocated memory
		GC.Collect();
	}

	private static Stack<ProfilerSampleData> GetStack()
	{
		var newStack = _stack;

		if (newStack != null) return newStack;

		newStack = new Stack<ProfilerSampleData>(1024);
		_stack = newStack;

		var threadId = Thread.CurrentThread.ManagedThreadId;

		AllStacks[threadId] = new WeakReference<Stack<ProfilerSampleData>>(newStack);

		return newStack;
	}

	private static void ClearAllStacks()
	{
		foreach (var pair in AllStacks)
		{
			if (pair.Value.TryGetTarget(out var stack))
			{
				stack.Clear();
			}
			else
			{
				AllStacks.TryRemove(pair.Key, out _);
			}
		}
	}

	private static Stack<ProfilerSampleData> GetAllSamplesStack()
	{
		var allSamples = _allSamples;
		if (allSamples != null) return allSamples;

		allSamples = new Stack<ProfilerSampleData>(InitialQueueCapacity);
		_allSamples = allSamples;

		var threadId = Environment.CurrentManagedThreadId;

		AllSamples[threadId] = new WeakReference<Stack<ProfilerSampleData>>(allSamples);

		return allSamples;
	}

	private static void ProcessSampleData()
	{
		var sampleByDepthPerThread = new Dictionary<int, ProfilerSample>(64);

		foreach (var pair in AllSamples)
		{
			var threadId = pair.Key;
			var isMainThread = threadId == _mainThreadId;

			// Samples from other threads are discarded so they do not build up.
			if (OnlyTrackMainThread && !isMainThread)
			{
				if (pair.Value != null && pair.Value.TryGetTarget(out var allSamples))
				{
					allSamples.Clear();
				}

				continue;
			}

			if (pair.Value == null || !pair.Value.TryGetTarget(out var queue)) continue;

			sampleByDepthPerThread.Clear();

			// Popping reverses completion order, so a parent comes out before its children: when A
			// calls B and B calls C, completion pushes C, B, A and popping yields A, B, C.
			while (queue.Count > 0)
			{
				var sampleData = queue.Pop();

				var sample = new ProfilerSample
				{
					Name = _methodIds.GetValueOrDefault(sampleData.MethodId, sampleData.MethodId.ToString()),
					IsMainThread = isMainThread
				};

				sample.SetTotalDuration(sampleData.Time);
				sample.SetTotalMemory(sampleData.Memory);

				var isIgnoredId = IgnoredIds.Contains(sampleData.MethodId);

				// A depth-0 sample starts a new tree, so the depth slots left by the previous tree
				// are cleared.
				if (sampleData.Depth == 0)
				{
					sampleByDepthPerThread.Clear();
					sampleByDepthPerThread[sampleData.Depth] = sample;

					if (Data.TryGetValue(sampleData.FrameCount, out var data) && !isIgnoredId)
					{
						data.Add(sample);
					}
				}
				else
				{
					sampleByDepthPerThread[sampleData.Depth] = sample;

					// A child attaches to the last popped sample one level up; an ignored sample
					// is still stored as a parent but is never attached, so its whole subtree is
					// left out.
					if (sampleByDepthPerThread.TryGetValue(sampleData.Depth - 1,
						    out var parentSample) && !isIgnoredId)
					{
						parentSample.AddSample(sample);
					}
				}
			}
		}
	}
}
