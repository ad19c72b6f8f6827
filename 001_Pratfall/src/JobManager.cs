using Godot;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs every queued <see cref="Job"/> once per frame. A job leaves the queue when it is completed
/// or cancelled; it is then removed at the end of the frame's update and handed back through
/// <see cref="Job.OnRemovedFromQueue"/>, which returns it to its pool.
/// </summary>
[GlobalClass]
public partial class JobManager : Node
{
	#region Fields

	public static JobManager Instance;

	private readonly List<Job> _jobs = new(64);
	/// <summary>
	/// Jobs added since the last update; they join the queue at the start of the next update, so a
	/// job created from inside a callback is first run on the following frame.
	/// </summary>
	private readonly List<Job> _addedJobs = new(16);
	/// <summary>
	/// Jobs are also created from worker threads (FrameBudgetTaskRunner), so adding is locked.
	/// </summary>
	private readonly object _addLock = new();
	private ulong _lastId;

	#endregion

	#region Godot Methods

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);
		UpdateJobs(delta);
	}

	#endregion

	#region Public Methods

	public JobHandle AddJob(Job job)
	{
		lock (_addLock)
		{
			job.Handle = new JobHandle(++_lastId, job);
			job.IsInQueue = true;
			_addedJobs.Add(job);
		}

		return job.Handle;
	}

	/// <summary>
	/// Takes the job out of the queue and runs its complete callback; a job no longer in the queue
	/// is left alone, so the callback runs at most once.
	/// </summary>
	public void CompleteJob(Job job)
	{
		if (!job.IsInQueue)
			return;

		job.IsInQueue = false;
		job.JobCompleteCallback?.Invoke(job.Handle);
	}

	/// <summary>
	/// Takes the job out of the queue and runs its cancel callback; the complete callback never
	/// runs for it.
	/// </summary>
	public void CancelJob(Job job)
	{
		if (!job.IsInQueue)
			return;

		job.IsInQueue = false;
		job.JobCancelCallback?.Invoke(job.Handle);
	}

	/// <summary>
	/// Completes the job the handle names, if it still runs, and sets the caller's handle to
	/// Invalid.
	/// </summary>
	public void CompleteJob(ref JobHandle handle)
	{
		if (handle.IsInQueue())
			CompleteJob(handle.Job);

		handle = JobHandle.Invalid;
	}

	public void CancelJob(ref JobHandle handle)
	{
		if (handle.IsInQueue())
			CancelJob(handle.Job);

		handle = JobHandle.Invalid;
	}

	/// <summary>
	/// Runs the update callback of every job in the queue with the frame's delta, then removes the
	/// jobs that were completed or cancelled.
	/// </summary>
	public void UpdateJobs(double delta)
	{
		lock (_addLock)
		{
			_jobs.AddRange(_addedJobs);
			_addedJobs.Clear();
		}

		for (var i = 0; i < _jobs.Count; i++)
		{
			var job = _jobs[i];
			// A job completed or cancelled earlier in this frame is not run again. A callback that
			// throws is logged, so the jobs after it still run and finished ones reach their pools.
			if (job.IsInQueue)
			{
				try
				{
					job.JobUpdateCallback(job.Handle, delta);
				}
				catch (Exception e)
				{
					Log.Exception(e);
				}
			}
		}

		// Walks backwards so RemoveAt does not shift jobs still to be visited.
		for (var i = _jobs.Count - 1; i >= 0; i--)
		{
			var job = _jobs[i];
			if (!job.IsInQueue)
			{
				_jobs.RemoveAt(i);
				job.OnRemovedFromQueue();
			}
		}
	}

	#endregion
}
