/*
 * Job that reports normalized progress over a fixed duration. Create sets the update callback to
 * the private Wait method. Each frame, Wait adds that frame's delta and passes elapsed time
 * divided by duration, clamped to 0..1, to the caller's action. It then completes the job once the
 * duration is reached.
 */
using Godot;


public class LerpJob : Job
{
	private double _duration;
	private double _currentTime;
	private System.Action<LerpJob, float> _update;

	private static readonly ObjectPool<LerpJob> JobPool = new(16);


	public static new JobHandle Create(System.Action<LerpJob, float> update, JobComplete complete, double duration, JobCancel cancel = null)
	{
		LerpJob job = JobPool.Get();
		job.JobCompleteCallback = complete;
		job._duration = duration;
		job._currentTime = 0;
		job._update = update;
		job.JobCancelCallback = cancel;
		job.JobUpdateCallback = job.Wait;

		return job.AddJob();
	}

	private void Wait(JobHandle job, double delta)
	{
		_currentTime += delta;
		_update.Invoke(this, Mathf.Clamp((float)(_currentTime / _duration), 0, 1));

		// When the duration is reached, the action gets a final call with exactly 1 before the job
		// completes. For example, a duration of 0.5 with deltas of 0.3 gives calls with 0.6, then
		// 1, then 1.
		if (_currentTime >= _duration)
		{
			_update.Invoke(this,1);
			Complete();
		}
	}

	protected override void ResetJob()
	{
		base.ResetJob();
		_duration = 0;
		_currentTime = 0;
		_update = null;
	}

	public override void OnRemovedFromQueue()
	{
		JobPool.Return(this);
	}

	public override string ToString()
	{
		return $"{GetType()} - Id: {Handle.Id} - In Queue: {IsInQueue} - Duration: {_duration} - Current Time: {_currentTime} - Owner: {GetOwnerName()}";
	}


	#region Static

	public static ObjectPool<LerpJob> GetLerpJobPool() => JobPool;

	#endregion
}
