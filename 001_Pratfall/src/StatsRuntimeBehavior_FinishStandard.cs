using Godot;
using Steamworks;
using System;
using System.Linq;

[Tool]
[GlobalClass]
public partial class StatsRuntimeBehavior_FinishStandard : StatsRuntimeBehavior_Bool
{
    protected override void OnSetUnlocked(bool unlocked)
    {
        base.OnSetUnlocked(unlocked);

        // we only show the rescue ui for the normal wrench award, because this award also triggers on the other difficuty levels
        if ((!SavegameManager.CurrentSavegame.UnlockedStatConfigs.Contains(StatsConfig.PersistentId)))
        {
            RescueVictoryUIViewController.Instance.ShowOnNextPartForDifficultyLevel(DifficultyLevel.Normal);
        }
    }
}
