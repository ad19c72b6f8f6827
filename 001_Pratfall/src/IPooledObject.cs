/// <summary>
/// Pool member with an IsInPool flag and an OnReturn hook.
/// </summary>
public interface IPooledObject
{
	bool IsInPool { get; set; }

	void OnReturn();
}
