/*
 * Keeps a count of deaths by explosion tied to the current savegame. On start and on reset, the
 * authoritative peer loads the saved count into the accumulator. Each added value is written to
 * the savegame before the base class handles it.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class StatsRuntimeBehavior_DieByExplosionCount : StatsRuntimeBehavior_BoolAccumulation
{
    protected override bool SaveInIntervals => true;

    protected override bool SaveAlways => true;

    protected override void OnStart()
    {
        base.OnStart();
        // Non-authoritative peers keep whatever value the base start left in the accumulator.
        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
            _accumulated.Value = SavegameManager.CurrentSavegame.DeathByExplosionCount;
    }

    protected override void OnReset()
    {
        base.OnReset();
        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
            _accumulated.Value = SavegameManager.CurrentSavegame.DeathByExplosionCount;
    }

    protected override void OnValueAdded(int value)
    {
        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
            SavegameManager.CurrentSavegame.DeathByExplosionCount += value;
        base.OnValueAdded(value);
    }
}
