using Godot;

/// <summary>
/// A stat that unlocks on the first valid event with its tag.
/// </summary>
[GlobalClass, Tool]
public partial class StatsRuntimeBehavior_Bool : StatsRuntimeBehavior
{
	protected override void OnGameEvent(IGameEvent eventData)
	{
		TryUnlock();
	}

	protected override bool CanUnlock() => true;
}
