/*
 * Queues stats the event bus reports unlocked for the local player; UpdateUI frees the entries it
 * last built, adds one entry per queued stat flagged for a toast, then empties the queue. OnReady
 * subscribes to the bus and OnDestroy unsubscribes.
 */
using Godot;
using System.Collections.Generic;

[GlobalClass]
public partial class AchievementSummaryUIController : Control, ILifecycleHandler
{
    public static AchievementSummaryUIController Instance;

    [Export] public Control List;
    [Export] public PackedScene EntryScene;

    private List<StatsConfig> _currentUnlockedStats = new();
    /// <summary>
    /// Entries from the last UpdateUI, kept so the next call can free them.
    /// </summary>
    private List<Control> _spawnedEntries = new();
    public void OnReady()
    {
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
    }

    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Stats_Unlocked)
        {
            // Any other payload type under this tag throws InvalidCastException.
            var receivedData = (GameEvent<StatsConfig, StatsRuntimeComponent>)eventData;

            if (receivedData.Value2.Entity == Player.LocalPlayer)
            {
                _currentUnlockedStats.Add(receivedData.Value1);
            }
        }
    }

    public void UpdateUI()
    {
        foreach (var entry in _spawnedEntries)
        {
            entry.QueueFree();
        }

        _spawnedEntries.Clear();

        foreach (var stat in _currentUnlockedStats)
        {
            if (stat.ShowToastOnUnlock == false)
            {
                continue;
            }

            AchievementSummaryEntryControl entry = (AchievementSummaryEntryControl)EntryScene.Instantiate();
            entry.Icon.Texture = stat.Icon;
            entry.Title.Text = stat.Name;
            List.AddChild(entry);

            _spawnedEntries.Add(entry);
        }

        // Clearing drops skipped stats too, so a stat without a toast never appears in a later
        // summary.
        _currentUnlockedStats.Clear();
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
