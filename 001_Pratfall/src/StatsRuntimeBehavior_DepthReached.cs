using Godot;

/// <summary>
/// Unlocks when a depth event (entity, depth in metres) reports at least Depth.
/// </summary>
[GlobalClass, Tool]
public partial class StatsRuntimeBehavior_DepthReached : StatsRuntimeBehavior_Bool
{
	[Export] public float Depth;

	protected override void OnGameEvent(IGameEvent eventData)
	{
		if (eventData is GameEvent<IEntity, float> depthReached && depthReached.Value2 >= Depth)
		{
			base.OnGameEvent(eventData);
		}
	}
}
