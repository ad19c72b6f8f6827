/*
 * A Godot node that runs Steamworks callbacks every frame. When the achievements code has flagged
 * changes, it stores stats and keeps the flag set until StoreStats succeeds, so a failed store is
 * retried on the next frame. Exceptions within a frame are ignored.
 */
using Godot;
using Steamworks;

public partial class SteamUpdater : Node
{
    /// <summary>
    /// Holds the most recent SteamUpdater to become ready.
    /// </summary>
    public static SteamUpdater Instance;

    private bool _hasChanges;

    public override void _Ready()
    {
        base._Ready();
        Instance = this;
    }

    public override void _Process(double delta)
    {
        try
        {
            if (!SteamClient.IsValid)
            {
                return;
            }

            SteamClient.RunCallbacks();

            if (_hasChanges)
            {
                if (SteamUserStats.StoreStats())
                {
                    _hasChanges = false;
                }
            }
        }
        catch
        {
            // ignored
        }
    }

    public void SetHasChangesFlag()
    {
        _hasChanges = true;
    }
}
