/// <summary>
/// Names one run of a pooled <see cref="Job"/>. Jobs are reused, so the handle keeps the Id the
/// manager gave that run: once the job is back in its pool (its Handle reset) or reused under a new
/// Id, the handle is no longer valid. The default value is <see cref="Invalid"/>.
/// </summary>
public readonly struct JobHandle
{
	public static readonly JobHandle Invalid = default;

	/// <summary>
	/// Ids start at 1; 0 is the invalid handle.
	/// </summary>
	public readonly ulong Id;

	internal readonly Job Job;

	internal JobHandle(ulong id, Job job)
	{
		Id = id;
		Job = job;
	}

	/// <summary>
	/// True while the job still carries this handle, that is until the manager has removed it from
	/// the queue and it went back to its pool.
	/// </summary>
	public bool IsValid()
	{
		return Id != 0 && Job != null && Job.Handle.Id == Id;
	}

	/// <summary>
	/// True while the job is still run each frame: not completed and not cancelled.
	/// </summary>
	public bool IsInQueue()
	{
		return IsValid() && Job.IsInQueue;
	}
}
