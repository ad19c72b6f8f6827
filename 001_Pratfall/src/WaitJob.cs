/*
 * Job that counts a wait time down by each update's delta and completes when it reaches zero or
 * below.
 */
using Godot;


public class WaitJob : Job
{
	private double _waitTime;

	private static readonly ObjectPool<WaitJob> JobPool = new(32);


	public static new JobHandle Create( JobComplete complete, double waitTime = 0, JobCancel cancel = null)
	{
		WaitJob job = JobPool.Get();
		job.JobCompleteCallback = complete;
		job._waitTime = waitTime;
		job.JobCancelCallback = cancel;
		job.JobUpdateCallback = job.Wait;

		return job.AddJob();
	}

	private void Wait(JobHandle job, double delta)
	{
		// The field itself is reduced, so ToString shows the remaining time. For example, 1.0 with
		// deltas of 0.6 completes on the second update at -0.2.
		_waitTime -= delta;
		if (_waitTime <= 0)
		{
			Complete();
		}
	}

	protected override void ResetJob()
	{
		base.ResetJob();
		_waitTime = 0;
	}

	public override void OnRemovedFromQueue()
	{
		JobPool.Return(this);
	}

	public override string ToString()
	{
		return $"{GetType()} - Id: {Handle.Id} - In Queue: {IsInQueue} - Wait Time: {_waitTime:F2} - Owner: {GetOwnerName()}";
	}


	#region Static

	public static ObjectPool<WaitJob> GetWaitJobPool() => JobPool;

	#endregion
}
