/*
 * Keeps a win count tied to the savegame's TotalWins. The authority loads the stored total into
 * _accumulated on start and reset, and it adds each new value to the savegame.
 */
using Godot;

[GlobalClass, Tool, ScriptPath("res://scripts/stats/StatsRuntimeBehavior_TotalWins.cs")]
public partial class StatsRuntimeBehavior_TotalWins : StatsRuntimeBehavior_BoolAccumulation
{
	protected override bool SaveInIntervals => true;
	protected override bool SaveAlways => true;

	protected override void OnStart()
	{
		base.OnStart();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalWins;
		}
	}

	protected override void OnReset()
	{
		// The total is loaded after the base reset, so the stored total is the value that remains.
		base.OnReset();

		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = SavegameManager.CurrentSavegame.TotalWins;
		}
	}

	protected override void OnValueAdded(int value)
	{
		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			SavegameManager.CurrentSavegame.TotalWins += value;
		}

		base.OnValueAdded(value);
	}

}
