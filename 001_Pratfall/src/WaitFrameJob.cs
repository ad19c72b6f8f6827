/*
 * Job that completes after a given number of process frames. The count starts from
 * Engine.GetProcessFrames at creation. Wait compares frame numbers instead of counting its own
 * calls.
 */
using Godot;


public class WaitFrameJob : Job
{
	private ulong _startFrame;
	private ulong _frameCount;

	private static readonly ObjectPool<WaitFrameJob> JobPool = new(16);


	public static new JobHandle Create( JobComplete onComplete, ulong frameCount = 1, JobCancel cancel = null)
	{
		WaitFrameJob job = JobPool.Get();
		job.JobCompleteCallback = onComplete;
		job._frameCount = frameCount;
		job.JobCancelCallback = cancel;
		job.JobUpdateCallback = job.Wait;
		job._startFrame = Engine.GetProcessFrames();
		return job.AddJob();
	}

	private void Wait(JobHandle job, double delta)
	{
		ulong currentFrame = Engine.GetProcessFrames();
		// For example, a start of 100 with frameCount 1 completes once the counter reads 101. A
		// frameCount of 0 completes on the first update.
		if (currentFrame - _startFrame >= _frameCount)
		{
			Complete();
		}
	}

	protected override void ResetJob()
	{
		base.ResetJob();
		_startFrame = 0;
		_frameCount = 0;
	}

	public override void OnRemovedFromQueue()
	{
		JobPool.Return(this);
	}

	public override string ToString()
	{
		return $"{GetType()} - Id: {Handle.Id} - In Queue: {IsInQueue} - Wait Count: {_frameCount} - Owner: {GetOwnerName()}";
	}


	#region Static

	public static ObjectPool<WaitFrameJob> GetWaitFrameJobPool() => JobPool;

	#endregion
}
