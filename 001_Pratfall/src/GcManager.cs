/*
 * Holds off garbage collection while any requester asks it to, keyed by the requester object. The
 * first request tries to start a no-GC region and falls back to sustained low latency mode if that
 * fails. Removing the last request undoes whichever of those modes is active. About every five
 * seconds, _Process sweeps for requests held past their own time limit, drops them and
 * re-evaluates. Instance is set only in _Ready, and Collect does nothing while blocked.
 */
#define INCLUDE_LOGGING
using System;
using System.Runtime;
using System.Collections.Generic;
using Godot;

public partial class GcManager : Node
{
	public static GcManager Instance;

	/// <summary>
	/// Holds one entry per requester; asking again replaces that entry and restarts its timer.
	/// </summary>
	private readonly Dictionary<object, BlockDetails> _blockRequests = new(8);

	private readonly List<object> _expiredBlocks = new(8);

	private GCLatencyMode _lastGcLatencyMode;
	/// <summary>
	/// Size in bytes for TryStartNoGCRegion, starting at 1 GiB; any smaller size that succeeds is
	/// kept for later attempts.
	/// </summary>
	private int _maxGcSize = 1_073_741_824;

	private double _passedTime;

	public bool IsBlocked { get; private set; }

	public int BlockedCount
	{
		get { return _blockRequests.Count; }
	}

	public override void _Ready()
	{
		base._Ready();
		Instance = this;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);

		_passedTime += delta;
		if (_passedTime < 5)
		{
			return;
		}

		_passedTime = 0;

		RemoveExpiredBlockRequests();
	}

	private void RemoveExpiredBlockRequests()
	{
		if (_blockRequests.Count == 0)
		{
			return;
		}

		var timestamp = Time.GetTicksMsec();
		foreach (var kvp in _blockRequests)
		{
			// Both values are in milliseconds, so a request made at 10000 with the default 30000
			// expires at the first sweep after 40000.
			if (timestamp - kvp.Value.Timestamp > kvp.Value.MaxBlockTime)
			{
				_expiredBlocks.Add(kvp.Key);
				Log.Always($"GC block request expired with tag: {kvp.Value.Tag}");
			}
		}

		if (_expiredBlocks.Count == 0)
		{
			return;
		}

		foreach (var expiredBlock in _expiredBlocks)
		{
			_blockRequests.Remove(expiredBlock);
		}

		Log.Error($"GC block requests expired:\n{_expiredBlocks.Count}");
		_expiredBlocks.Clear();
		UpdateBlockRequests();
	}

	[DebugAction("Garbage Collector")]
	public void Collect()
	{
		if (IsBlocked)
		{
			return;
		}

		GC.Collect();
	}

	public void RequestCollectBlock(object requester, byte tag, ulong maxBlockTime = 30000)
	{
		_blockRequests[requester] = new BlockDetails(tag, maxBlockTime);
		UpdateBlockRequests();
	}

	public void ReleaseCollectBlock(object requester)
	{
		if (!_blockRequests.Remove(requester))
		{
			return;
		}

		UpdateBlockRequests();
	}

	private void UpdateBlockRequests()
	{
		if (_blockRequests.Count > 0)
		{
			// Only the first request changes the GC mode; later ones made while blocked leave it
			// untouched.
			if (!IsBlocked)
			{
				if (GCSettings.LatencyMode != GCLatencyMode.NoGCRegion)
				{
					bool success = false;
					try
					{
						success = TryStartNoGcRegion(_maxGcSize);
					}
					catch (Exception e)
					{
						Log.Error("Failed to call GC.TryStartNoGCRegion");
					}

					if (!success)
					{
						// If we couldn't start a no GC region, enter sustained low latency mode instead
						if (GCSettings.LatencyMode != GCLatencyMode.SustainedLowLatency)
						{
							_lastGcLatencyMode = GCSettings.LatencyMode;
							GCSettings.LatencyMode = GCLatencyMode.SustainedLowLatency;
						}
					}
				}

				IsBlocked = true;
				return;
			}
		}
		else if (IsBlocked)
		{
			try
			{
				if (GCSettings.LatencyMode == GCLatencyMode.SustainedLowLatency)
				{
					// Restores the mode that was saved when the fallback was entered.
					GCSettings.LatencyMode = _lastGcLatencyMode;
				}
				else if (GCSettings.LatencyMode == GCLatencyMode.NoGCRegion)
				{
					GC.EndNoGCRegion();
				}
			}
			catch (Exception ex)
			{
				Log.Error("Failed to call GC.EndNoGCRegion");
			}

			IsBlocked = false;
		}
	}

	private bool TryStartNoGcRegion(int value, int tryCount = 0)
	{
		try
		{
			// The second argument disallows a full blocking collection to make room for the
			// region.
			if (GC.TryStartNoGCRegion(value, true))
			{
				_maxGcSize = value;
				return true;
			}

			return false;
		}
		catch (ArgumentException e)
		{
			if (tryCount < 5 && value > 1)
			{
				// Halves the size and retries, going from 1 GiB down to 32 MiB over six attempts
				// in all before giving up.
				return TryStartNoGcRegion(value / 2, tryCount + 1);
			}

			return false;
		}
		catch (Exception e)
		{
			Log.Error("Failed to call GC.TryStartNoGCRegion");
			return false;
		}
	}

	private struct BlockDetails
	{
		public readonly ulong Timestamp;
		public readonly byte Tag;

		public ulong MaxBlockTime;

		public BlockDetails(byte tag, ulong maxBlockTime)
		{
			Timestamp = Time.GetTicksMsec();
			Tag = tag;
			MaxBlockTime = maxBlockTime;
		}
	}
}
