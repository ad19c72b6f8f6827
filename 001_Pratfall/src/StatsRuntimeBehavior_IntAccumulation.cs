using Godot;

/// <summary>
/// Adds up the number each valid event carries (gold collected, metres descended, damage...)
/// instead of counting the events; events without a number count once.
/// </summary>
[GlobalClass, Tool]
public partial class StatsRuntimeBehavior_IntAccumulation : StatsRuntimeBehavior_BoolAccumulation
{
	protected override int GetEventValue(IGameEvent eventData) => eventData switch
	{
		GameEvent<IEntity, int> e => e.Value2,
		GameEvent<IEntity, float> e => (int)e.Value2,
		GameEvent<IEntity, float, MaterialConfig> e => (int)e.Value2,
		_ => base.GetEventValue(eventData),
	};
}
