/*
 * Keeps a depth total tied to the savegame's DepthDescendedAmount. The authority loads it into
 * _accumulated on start and reset, and it writes added values back only when AppliesToSavegame is
 * set.
 */
using Godot;

[GlobalClass, Tool, ScriptPath("res://scripts/stats/StatsRuntimeBehavior_TotalDepthProgress.cs")]
public partial class StatsRuntimeBehavior_TotalDepthProgress : StatsRuntimeBehavior_IntAccumulation
{

	[Export] public bool AppliesToSavegame;

	protected override bool SaveInIntervals => true;

	protected override void OnStart()
	{
		base.OnStart();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.DepthDescendedAmount;
		}
	}

	protected override void OnReset()
	{
		base.OnReset();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.DepthDescendedAmount;
		}
	}

	protected override void OnValueAdded(int value)
	{
		// If AppliesToSavegame is false, the base still receives the value, but a later reset
		// reloads the unchanged stored amount.
		if (AppliesToSavegame && StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			SavegameManager.CurrentSavegame.DepthDescendedAmount += value;
		}

		base.OnValueAdded(value);
	}

}
