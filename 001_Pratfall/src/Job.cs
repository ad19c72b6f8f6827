/*
 * Unit of work driven by JobManager and recycled through a static ObjectPool. Create takes a Job
 * from the pool, stores the callbacks and enqueues it, returning the handle. Completion and
 * cancellation are requested through JobManager. OnRemovedFromQueue gives the object back to its
 * pool, and OnReturn clears every field so the object can be reused.
 */
using Godot;


public class Job : IPooledObject
{
	public delegate void JobCancel(JobHandle job);

	public delegate void JobComplete(JobHandle job);

	public delegate void JobUpdate(JobHandle job, double delta);

	private static readonly ObjectPool<Job> JobPool = new(16);

	public JobHandle Handle;

	public JobUpdate JobUpdateCallback;

	public JobComplete JobCompleteCallback;

	public JobCancel JobCancelCallback;

	public bool IsInQueue;

	public static JobHandle Create(JobUpdate update, JobComplete complete = null, JobCancel cancel = null)
	{
		Job job = JobPool.Get();
		job.JobUpdateCallback = update;
		job.JobCompleteCallback = complete;
		job.JobCancelCallback = cancel;

		return job.AddJob();
	}

	protected JobHandle AddJob()
	{
		return JobManager.Instance.AddJob(this);
	}

	protected void Complete()
	{
		JobManager.Instance.CompleteJob(this);
	}

	protected void Cancel()
	{
		JobManager.Instance.CancelJob(this);
	}

	/// <summary>
	/// Subclasses override this to go back into their own typed pool instead of this base pool.
	/// </summary>
	public virtual void OnRemovedFromQueue()
	{
		JobPool.Return(this);
	}

	protected virtual void ResetJob()
	{
		Handle = JobHandle.Invalid;
		JobUpdateCallback = null;
		JobCompleteCallback = null;
		JobCancelCallback = null;
		IsInQueue = false;
	}

	public override string ToString()
	{
		return $"{GetType()} - Id: {Handle.Id} - In Queue: {IsInQueue} - Owner: {GetOwnerName()}";
	}

	/// <summary>
	/// Tries the update, complete and cancel callbacks in that order and uses the first target that
	/// names an owner, or returns null.
	/// </summary>
	protected string GetOwnerName()
	{
		if (JobUpdateCallback != null && GetTargetName(JobUpdateCallback.Target, out string targetName))
			return targetName;
		if (JobCompleteCallback != null && GetTargetName(JobCompleteCallback.Target, out targetName))
			return targetName;
		if (JobCancelCallback != null && GetTargetName(JobCancelCallback.Target, out targetName))
			return targetName;
		
		return null;
	}

	private bool GetTargetName(object target, out string name)
	{
		name = null;
		// A callback bound to the Job itself, such as a subclass's own Wait method, says nothing
		// about the owner, so it is skipped.
		if (target == null || target is Job)
			return false;
		// A freed Godot object is skipped so ToString is never called on it.
		if (target is GodotObject godotObject && !godotObject.IsValid())
			return false;
		
		name = target.ToString();
		return true;
	}


	#region Static

	public static void Complete(ref JobHandle handle)
	{
		JobManager.Instance.CompleteJob(ref handle);
	}

	public static void Cancel(ref JobHandle handle)
	{
		JobManager.Instance.CancelJob(ref handle);
	}
	
	
	public static ObjectPool<Job> GetJobPool() => JobPool;

	#endregion

	public bool IsInPool { get; set; }

	public void OnReturn()
	{
		ResetJob();
	}
}
