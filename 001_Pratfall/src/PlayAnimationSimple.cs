/*
 * Plays the exported Animation on the exported AnimationPlayer when OnStart is called.
 */
using System.Runtime.CompilerServices;
using Godot;


[GlobalClass]
public partial class PlayAnimationSimple : Node
{
	[Export]
	public AnimationPlayer AnimationPlayer;
	[Export]
	public StringName Animation;

	public void OnStart()
	{
		AnimationPlayer.Play(Animation);
	}
}

public partial class PlayAnimationSimple : ILifecycleHandler
{
	/// <summary>
	/// None means no per-frame updates are requested.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	/// <summary>
	/// Godot notifications go to LifecycleHelper, with this node passed as the handler.
	/// </summary>
	public override void _Notification(int what) => ProcessNotification(what);
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
