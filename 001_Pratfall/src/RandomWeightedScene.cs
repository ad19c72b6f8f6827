/*
 * Describes one weighted drop-pool entry. It reports a weight that falls to zero when the current
 * game state rules the entry out, and otherwise depends on the drop type.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class RandomWeightedScene : Resource
{
    [Export()]
    public PackedScene Scene;

    [Export()]
    public int Weight = 100;

    [Export()]
    public int WeightAdvantage = 100;

    [Export()]
    public int WeightDisadvantage = 100;

    [Export()]
    public bool CanDropSingleplayer = true;

    /// <summary>
    /// A value of zero or below turns the depth check off.
    /// </summary>
    [Export()]
    public int OnlyDropAboveDepth = -1;

    [Export()]
    public bool OnlyInStandardAndProgression = false;

    [Export()]
    public CustomGameSettings SettingsType = CustomGameSettings.None;

    public int GetWeight(DropType type = DropType.Normal)
    {
        if (PlayerManager.Instance.IsValid() && PlayerManager.Instance.GetAllPlayer().Count == 1 && CanDropSingleplayer == false)
        {
            return 0;
        }
        // Y is negated here. With a limit of 50, a lowest living player at Y -60 has depth 60, so
        // the entry is excluded.
        if (OnlyDropAboveDepth > 0 && PlayerDropAdvantageComponent.GetLowestNonDeadPlayerY() * -1 > OnlyDropAboveDepth)
        {
            return 0;
        }
        // The entry's setting type is read as a bool, and false excludes the entry.
        if (CustomGameManager.GetGameSettings<bool>(SettingsType) == false)
        {
            return 0;
        }
        if (OnlyInStandardAndProgression == true && GameModeManager.Instance.IsValid())
        {
            GameModeBaseConfig gameMode = GameModeManager.Instance.GetCurrentMode();
            // Only Default and Progression modes keep the entry, and without a valid mode this
            // check is skipped.
            if (gameMode.IsValid() && gameMode.ModeType != GameModeType.Default && gameMode.ModeType != GameModeType.Progression)
            {
                return 0;
            }
        }

        if (type == DropType.Normal)
        {
            return Weight;
        }
        else if (type == DropType.Advantage)
        {
            return WeightAdvantage;
        }
        else if (type == DropType.Disadvantage)
        {
            return WeightDisadvantage;
        }

        // Any drop type other than these three yields zero.
        return 0;
    }
}
