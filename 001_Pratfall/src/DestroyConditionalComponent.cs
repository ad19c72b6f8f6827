/*
 * Frees the exported Target node during OnReady when any enabled flag's condition holds: running
 * outside the editor, a non-debug build, the Steam flag alone, or the lobby manager's multiplayer
 * support matching the offline or online flag. Several conditions can match, so DestroyTarget may
 * be reached more than once. _Notification hands every engine notification to ProcessNotification.
 */
using Godot;

[GlobalClass]
public partial class DestroyConditionalComponent : Node, ILifecycleHandler
{
    [Export] public Node Target;

    [ExportGroup("Build")]
    [Export] public bool DestroyInBuild;

    [Export] public bool DestroyInEditor;
    [Export] public bool DestroyInDemo;
    [Export] public bool DestroyInPlaytest;
    [Export] public bool DestroyInDebug;
    [Export] public bool DestroyInRelease;
    [Export] public bool DestroyInSteam;
    [Export] public bool DestroyInNonSteam;

    [ExportGroup("Network")]
    [Export] public bool DestroyInOfflineMode;

    [Export] public bool DestroyInOnline;

    public void OnReady()
    {
        base._Ready();

        // The "editor" feature is present only when running inside the Godot editor, so this
        // branch fires in exported builds.
        if (DestroyInBuild && !OS.HasFeature("editor"))
        {
            DestroyTarget();
        }

        if (DestroyInRelease && !OS.IsDebugBuild())
        {
            DestroyTarget();
        }

        if (DestroyInSteam)
        {
            DestroyTarget();
        }

        // These two checks are opposites, so setting both flags destroys the target whatever the
        // multiplayer support.
        if (DestroyInOfflineMode && !Network.LobbyManager.IsSupportingMultiplayer())
        {
            DestroyTarget();
        }

        if (DestroyInOnline && Network.LobbyManager.IsSupportingMultiplayer())
        {
            DestroyTarget();
        }
    }

    public override void _Notification(int what)
        => ProcessNotification(what);

    private void DestroyTarget()
    {
        if (GodotExtensions.IsValid(Target))
        {
            // QueueFree defers deletion until the end of the current frame.
            Target.QueueFree();
        }
    }
}
