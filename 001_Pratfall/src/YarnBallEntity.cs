/*
 * Exposes the most recently readied yarn ball entity globally through the static Instance field.
 */
using Godot;

[GlobalClass]
public partial class YarnBallEntity : StaticBody3DEntity, ILifecycleHandler
{
	public static YarnBallEntity Instance;
	public void OnReady()
	{
		Instance = this;
	}
	#region Godot Lifecycle
	public override void _Notification(int what) => this.ProcessNotification(what);
	#endregion
}
