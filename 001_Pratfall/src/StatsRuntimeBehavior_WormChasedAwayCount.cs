/*
 * Keeps a count tied to the savegame's TotalWormsChasedAway. The count is loaded into _accumulated
 * on start and reset, and new values are added back to the savegame, with savegame access limited
 * to the authority.
 */
using Godot;

[GlobalClass, Tool, ScriptPath("res://scripts/stats/StatsRuntimeBehavior_WormChasedAwayCount.cs")]
public partial class StatsRuntimeBehavior_WormChasedAwayCount : StatsRuntimeBehavior_BoolAccumulation
{
	protected override bool SaveInIntervals => true;

	protected override void OnStart()
	{
		// The base start runs first, so the loaded total replaces any value the base set.
		base.OnStart();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalWormsChasedAway;
		}
	}

	protected override void OnReset()
	{
		base.OnReset();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalWormsChasedAway;
		}
	}

	protected override void OnValueAdded(int value)
	{
		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			SavegameManager.CurrentSavegame.TotalWormsChasedAway += value;
		}

		base.OnValueAdded(value);
	}

}
