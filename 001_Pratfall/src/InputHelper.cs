/*
 * Answers movement, look and button queries by reading named input actions from Godot's Input
 * singleton, and reads look sensitivity from the current settings.
 */
using Godot;

public static class InputHelper
{
	public static Vector2 GetMovementInput()
	{
		// GetVector takes negative X, positive X, negative Y, positive Y, so forward gives +Y and
		// the length never exceeds 1.
		return Input.GetVector(InputActions.MoveLeft, InputActions.MoveRight, InputActions.MoveBackward, InputActions.MoveForward);
	}

	public static Vector2 GetLookInput()
	{
		// LookUp is the negative Y action here, so pushing up gives -Y.
		return Input.GetVector(InputActions.LookLeft, InputActions.LookRight, InputActions.LookUp, InputActions.LookDown);
	}

	public static float GetLookSensitivity()
	{
		return SettingsManager.Current.Input.GamepadCameraSensitivity;
	}

	public static bool IsJumpActionPressed()
	{
		return Input.IsActionJustPressed(InputActions.Jump);
	}

	/// <summary>
	/// Held queries like this and Interact stay true every frame while down, unlike the
	/// just-pressed ones.
	/// </summary>
	public static bool IsUsePickaxeActionPressed()
	{
		return Input.IsActionPressed(InputActions.UsePickaxe);
	}

	public static bool IsThrowFlareActionPressed()
	{
		return Input.IsActionJustPressed(InputActions.ThrowFlare);
	}

	public static bool IsInteractActionPressed()
	{
		return Input.IsActionPressed(InputActions.Interact);
	}

	/// <summary>
	/// True only on the frame the toggle is pressed; holding it does not keep this true.
	/// </summary>
	public static bool IsSprintToggleActive()
	{
		return Input.IsActionJustPressed(InputActions.SprintToggle);
	}

	public static bool IsPauseActionPressed()
	{
		return Input.IsActionJustPressed(InputActions.TogglePauseMenu);
	}
}
