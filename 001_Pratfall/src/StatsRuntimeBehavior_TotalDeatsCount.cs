/*
 * Keeps a death count tied to the savegame's TotalDeaths. The authority loads the stored total
 * into _accumulated on start and reset, and it adds each new value to the savegame before the base
 * processes that value.
 */
using Godot;

[GlobalClass, Tool, ScriptPath("res://scripts/stats/StatsRuntimeBehavior_TotalDeatsCount.cs")]
public partial class StatsRuntimeBehavior_TotalDeatsCount : StatsRuntimeBehavior_BoolAccumulation
{
	protected override bool SaveInIntervals => true;
	protected override bool SaveAlways => true;

	protected override void OnStart()
	{
		base.OnStart();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalDeaths;
		}
	}

	protected override void OnReset()
	{
		base.OnReset();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalDeaths;
		}
	}

	protected override void OnValueAdded(int value)
	{
		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			// Non-authority peers leave the savegame alone and only pass the value on to the base.
			SavegameManager.CurrentSavegame.TotalDeaths += value;
		}

		base.OnValueAdded(value);
	}
}
