/*
 * Decides whether a game mode or difficulty is open to the player. It checks the matching exported
 * StatsConfig against the entity's StatsRuntimeComponent. Standard mode needs no check, and
 * neither do Easy, Peaceful or Normal difficulty.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerProgressionComponent : Node, IComponent
{
    [Export]
    public StatsConfig ChallengeModeStatsConfig;
    [Export]
    public StatsConfig CustomModeStatsConfig;
    [Export]
    public StatsConfig ProgressionModeStatsConfig;
    /// <summary>
    /// Holds one entry per stat-gated difficulty, in enum order, starting at the level whose
    /// numeric value is 3.
    /// </summary>
    [Export]
    public StatsConfig[] ProgressionStatsConfig;

	//================================
	// LOGIC
	//================================

    public bool IsModeUnlocked(ProgressionMode mode)
    {
        // Standard mode needs no stat and is always available.
        if (mode == ProgressionMode.Standard)
        {
            return true;
        }
        else if (mode == ProgressionMode.Challenge)
        {
            // Challenge and Custom modes each test their own config.
            return Entity.StatsRuntimeComponent.IsUnlocked(ChallengeModeStatsConfig);
        }
        else if (mode == ProgressionMode.Custom)
        {
            return Entity.StatsRuntimeComponent.IsUnlocked(CustomModeStatsConfig);
        }
        // Progression mode is tested against its config. Any other mode value returns false.
        return mode == ProgressionMode.Progression && 
            Entity.StatsRuntimeComponent.IsUnlocked(ProgressionModeStatsConfig);
    }

    public bool IsDifficultyUnlocked(DifficultyLevel level)
    {
        // Easy, Peaceful and Normal are always unlocked without checking stats.
        if (level == DifficultyLevel.Easy)
        {
            return true;
        }
        else if (level == DifficultyLevel.Peaceful)
        {
            return true;
        }
        else if (level == DifficultyLevel.Normal)
        {
            return true;
        }

	    // A level's numeric value minus 3 selects its config. For example, a level with value 4
	    // reads element 1.
	    int index = (int)level - 3;
        return Entity.StatsRuntimeComponent.IsUnlocked(ProgressionStatsConfig[index]);
    }
}
