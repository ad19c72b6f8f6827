/*
 * Godot node that hands each engine notification code to LifecycleHelper along with itself. Its
 * lifecycle hook methods all do nothing, and GetUpdateType reports All.
 */
using Godot;
using System.Runtime.CompilerServices;

public partial class TestNode : Godot.Node, ILifecycleHandler
{
    #region MyRegion
	public override void _Notification(int what) => ProcessNotification(what);
	#endregion MyRegion

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
		public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.All;

	public void OnEnterTree() { }
	public void OnStart() { }
	public void OnReady() { }

	public void OnUpdate(double delta) { }

	public void OnPhysicsUpdate(double delta) { }

	public void OnExitTree() { }
	public void OnDestroy() { }

	/// <summary>
	/// This is passed twice, once as the Godot node and once as the lifecycle handler.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
