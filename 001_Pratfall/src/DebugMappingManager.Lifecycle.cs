/*
 * Routes every Godot notification this node receives to LifecycleHelper.ProcessNotification,
 * passing the node both as itself and as its lifecycle handler, and reports an update type of
 * None.
 */
using Godot;
using System.Runtime.CompilerServices;

partial class DebugMappingManager
{
    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
                return LifecycleUpdateType.None;
    }
    /// <summary>
    /// Process matching notification. Pass notification code here.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
}
