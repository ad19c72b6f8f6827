/// <summary>
/// Marker for the payload structs sent through GameEventBus; listeners cast it to the GameEvent
/// type they expect.
/// </summary>
public interface IGameEvent
{
}
