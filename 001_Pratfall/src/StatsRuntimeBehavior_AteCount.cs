/*
 * Mirrors the savegame's AteCount in this accumulated stat: the peer with network authority loads
 * the saved count on start and reset, and writes each added value back to the save.
 */
using Godot;

[GlobalClass, Tool]
public partial class StatsRuntimeBehavior_AteCount : StatsRuntimeBehavior_BoolAccumulation
{
    protected override void OnStart()
    {
        base.OnStart();

        // Runs after base.OnStart, so the saved count replaces whatever the base set.
        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
        {
            _accumulated.Value = SavegameManager.CurrentSavegame.AteCount;
        }
    }

    protected override void OnReset()
    {
        base.OnReset();

        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
        {
            _accumulated.Value = SavegameManager.CurrentSavegame.AteCount;
        }
    }

    protected override void OnValueAdded(int value)
    {
        if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
        {
            // The save is updated before base.OnValueAdded runs.
            SavegameManager.CurrentSavegame.AteCount += value;
        }
        
        base.OnValueAdded(value);
    }
}
