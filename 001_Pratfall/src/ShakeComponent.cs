/*
 * Jitters a chosen 3D node around the position it had at start while Enabled is set. OnStart must
 * run first to record that base, and each OnUpdate then sets the position to the base plus a new
 * random offset, so offsets never accumulate.
 */
using Godot;
using System.Diagnostics.CodeAnalysis;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class ShakeComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public Vector3 AxisMultiplier = new Vector3(1f, 1f, 1f);
	[Export] public float ShakeStrength = 1.0f;
	[Export] public bool Enabled;
	[Export] public Node3D NodeToShake;

	private Vector3 _initialPosition;

	public void OnStart()
	{
		_initialPosition = NodeToShake.Position;
	}

	public void OnUpdate(double delta)
	{
		if (!Enabled) return;

		var shakeOffset = new Vector3(
			(float)GD.RandRange(-ShakeStrength, ShakeStrength) * AxisMultiplier.X,
			(float)GD.RandRange(-ShakeStrength, ShakeStrength) * AxisMultiplier.Y,
			(float)GD.RandRange(-ShakeStrength, ShakeStrength) * AxisMultiplier.Z
		);

		NodeToShake.Position = _initialPosition + shakeOffset;
	}
	#region Generated Content
	public override void _Notification(int what) => ProcessNotification(what);
	#endregion
}
