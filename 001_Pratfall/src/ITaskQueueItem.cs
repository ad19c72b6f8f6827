/// <summary>
/// Declares a unit of work that starts with a read-only TaskHandle reference and can be cancelled.
/// </summary>
public interface ITaskQueueItem
{
    void Start(in TaskHandle handle);
    void Cancel();
}
