/// <summary>
/// Handed to ITaskQueueItem.Start. Nothing in the game reads a member of it, so it carries none.
/// </summary>
public readonly struct TaskHandle
{
}
