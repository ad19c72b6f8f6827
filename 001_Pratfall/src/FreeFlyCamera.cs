/*
 * Debug free-fly camera. On the peer with network authority it captures the mouse, switches the
 * viewport to unshaded drawing and flies under the movement actions, freezing the local player
 * every frame. On other peers OnReady frees the camera instead. OnDestroy turns debug drawing off,
 * fires OnDestroyed and hands the camera's position and rotation back to the local player, then
 * unfreezes it.
 */
using Godot;
using System;

/// <summary>
/// Godot FreeFlyCamera Component.
/// </summary>
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class FreeFlyCamera : Node3D, IEntity, ILifecycleHandler
{
	// EXPORTED FIELDS

	/// <summary>
	/// Camera3D, typically a child of this node.
	/// </summary>
	[Export] public Camera3D Camera = null;
	[Export] public float MouseSensitivity = 0.5f;
	[Export] public float Speed = 6;
	[Export] public float SprintSpeed = 15;

	// FIELDS
	public static FreeFlyCamera Instance = null;
	/// <summary>
	/// Pitch (X) and yaw (Y) in degrees; OnDestroy converts them to radians for the player.
	/// </summary>
	public Vector2 CurrentRotation = Vector2.Zero;
	public Action OnDestroyed = default;

	// INIT

	public void OnReady()
	{
		Instance = this;

		if (NetworkComponent.HasAuthority())
		{
			Input.MouseMode = Input.MouseModeEnum.Captured;
			GetViewport().DebugDraw = Viewport.DebugDrawEnum.Unshaded;
			Camera.Current = true;
			RotationDegrees = new Vector3(CurrentRotation.X, CurrentRotation.Y, 0);
		}
		else
		{
			Camera.QueueFree();
			// Leaving Camera null keeps the validity check in OnDestroy from handing control back
			// on this peer.
			Camera = null;
		}
	}

	public void OnDestroy()
	{
		// Destroy() can run even if OnReady() wasn't run (e.g. dead VoxelField destroyed immediately on spawn), and we
		// don't want an unintended release of mouse capture, debug print, or setting the first-person camera.
		if (!GodotExtensions.IsValid(Camera)) return;

		GetViewport().DebugDraw = Viewport.DebugDrawEnum.Disabled;
		OnDestroyed?.Invoke();

		Vector3 newPlayerPosition = GlobalPosition;
		Player.LocalPlayer.GlobalPosition = newPlayerPosition;
		// Degrees become radians here because FirstPersonMovementComponent receives radians.
		Player.LocalPlayer.FirstPersonMovementComponent.SetRotation(new Vector2(Mathf.DegToRad(CurrentRotation.X), Mathf.DegToRad(CurrentRotation.Y)));
		Player.LocalPlayer.Freeze = false;
	}

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	public override void _Process(double delta)
	{
		if (!NetworkComponent.HasAuthority()) return;

		// Set on every frame, so the player stays frozen for as long as the camera exists.
		Player.LocalPlayer.Freeze = true;
		UpdateCameraPosition(delta);
	}

	public override void _Input(InputEvent inputEvent)
	{
		if (!NetworkComponent.HasAuthority()) return;

		if (inputEvent is InputEventMouseMotion mouseMotion)
		{
			CurrentRotation.X += mouseMotion.ScreenRelative.Y * MouseSensitivity;
			CurrentRotation.Y -= mouseMotion.ScreenRelative.X * MouseSensitivity;
			// Pitch is kept within ±89 degrees, so the view cannot tip past straight up or down.
			CurrentRotation.X = Mathf.Clamp(CurrentRotation.X, -89, 89);

			RotationDegrees = new Vector3(CurrentRotation.X, CurrentRotation.Y, 0);
		}

		if (inputEvent.IsActionPressed(InputActions.DebugToggleFreeflycam))
		{
			WaitFrameJob.Create(_ => QueueFree());
		}
	}

	private void UpdateCameraPosition(double delta)
	{
		Vector3 motion = Vector3.Zero;

		if (Input.IsActionPressed(InputActions.MoveForward)) motion += Vector3.Back;
		if (Input.IsActionPressed(InputActions.MoveBackward)) motion += Vector3.Forward;
		if (Input.IsActionPressed(InputActions.MoveLeft)) motion += Vector3.Right;
		if (Input.IsActionPressed(InputActions.MoveRight)) motion += Vector3.Left;
		if (Input.IsActionPressed(InputActions.Jump)) motion += Vector3.Up;
		if (Input.IsActionPressed(InputActions.Catch)) motion += Vector3.Down;

		// Keeps diagonals from being faster: forward plus right has length √2 and becomes 1.
		motion = motion.Normalized();

		float speed = Speed;
		if (Input.IsActionPressed(InputActions.Sprint)) speed = SprintSpeed;

		// Translate moves along local axes, so flight follows the view; at 6 units per second and
		// delta 0.016, one step is 0.096.
		Translate(motion * speed * (float)delta);
	}
}
