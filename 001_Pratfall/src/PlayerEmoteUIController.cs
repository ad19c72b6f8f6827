/*
 * A radial emote picker. Each update, pressing the emote action opens it, but only while the
 * cursor is hidden and the local player is valid and conscious. Opening fades the control in and
 * requests the cursor, and while open the button under the mouse or gamepad stick is highlighted.
 * Releasing the emote action, pressing accept or any mouse button event closes it through
 * HideEmoteView. One task queue holds the fades and is cleared before each new one, so opening and
 * closing never run together.
 */
using Godot;

public partial class PlayerEmoteUIController : Control, ILifecycleHandler
{
	public static PlayerEmoteUIController Instance;

	[Export]
	public EmoteButton[] EmoteButtons;

	[Export]
	public float MaxDistance;

	[Export]
	public float MinDistance;

	private bool _isActive = false;
	private EmoteButton _lastHoveredButton;
	private readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Job);

	public void OnReady()
	{
		Instance = this;
	}
	
	public override void _Input(InputEvent @event)
	{
		base._Input(@event);
		
		if (@event is InputEventMouseButton && _isActive)
		{
			HideEmoteView();
		}
	}

	public void OnUpdate(double delta)
	{
		if (Input.IsActionJustPressed(InputActions.Emote) &&
			!InputManager.IsCursorVisible &&
			Player.LocalPlayer.IsValid() &&
			!Player.LocalPlayer.PlayerUnconsciousComponent.IsUnconscious)
		{
			_isActive = true;
			SetLastHoveredButton(null);
			// Clearing drops a pending fade-out and its queued hide step, so reopening during a
			// close does not end invisible.
			_tasks.Clear();
			Visible = true;
			_tasks.Add(CommonTasks.FadeIn(this, 0.25));
			InputManager.Instance.RequestShowCursor(this);
		}

		// Handle closing with Accept action (in case mouse input is somehow not registered)
		if (Input.IsActionJustPressed(InputActions.UiAccept) && _isActive)
		{
			HideEmoteView();
		}

		// Handle hiding emote view if it's open and the emote key is released
		if (Input.IsActionJustReleased(InputActions.Emote) && _isActive)
		{
			HideEmoteView();
			// Returning skips the hover update, so the cleared hover is not set again on the frame
			// the view closes.
			return;
		}

		// If the emote view is active, highlight the button the mouse is hovering over
		if (_isActive)
		{
			SetLastHoveredButton(GetEmoteButtonAtMousePosition());
		}
	}

	private void SetLastHoveredButton(EmoteButton button)
	{
		if (_lastHoveredButton == button)
		{
			return;
		}

		if (_lastHoveredButton.IsValid())
		{
			_lastHoveredButton.SetHovered(false);
		}

		_lastHoveredButton = button;

		if (_lastHoveredButton.IsValid())
		{
			_lastHoveredButton.SetHovered(true);
		}
	}

	public void HideEmoteView()
	{
		_isActive = false;
		bool emoteSelected = false;

		if (_lastHoveredButton.IsValid())
		{
			_lastHoveredButton.TriggerPressed();
			emoteSelected = true;
		}

		// Play the none emote if we didn't select one
		if (!emoteSelected && Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerEmoteComponent.IsValid())
		{
			Player.LocalPlayer.PlayerEmoteComponent.PlayEmote(AnimationStateEmoteType.None);
		}

		_tasks.Clear();
		_tasks.Add(CommonTasks.FadeOut(this, 0.25));
		// The hide step is queued after the fade-out.
		_tasks.Add(CommonTasks.Execute(() => Visible = false));
		InputManager.Instance.ReleaseShowCursor(this);
		SetLastHoveredButton(null);
	}

	public EmoteButton GetEmoteButtonAtMousePosition()
	{
		var mousePosition = GetLocalMousePosition();
		var center = Size / 2;
		var diff = mousePosition - center;

		if (InputManager.LastInputType == InputType.Gamepad)
		{
			// On gamepad, the movement stick vector replaces the mouse offset, with 0.5 as the
			// dead zone.
			diff = Input.GetVector(InputActions.MoveLeft, InputActions.MoveRight, InputActions.MoveForward, InputActions.MoveBackward);

			if (diff.Length() < 0.5f)
			{
				return null;
			}
		}
		else if (diff.Length() > MaxDistance || diff.Length() < MinDistance)
		{
			return null; // Too far or too close, don't hover any button
		}

		// This shifts the angle so each 45-degree sector is centred on a button. Straight up
		// (0,-1) gives -90+112.5 = 22.5, which is index 0. Right (1,0) gives 112.5, which is index
		// 2. Indices rise clockwise, since screen Y points down.
		var angle = (Mathf.RadToDeg(Mathf.Atan2(diff.Y, diff.X)) + 112.5f + 360) % 360;

		var buttonIndex = (int)(angle / 45.0f);

		// Make sure the index is valid
		buttonIndex = Mathf.Clamp(buttonIndex, 0, EmoteButtons.Length - 1);

		return EmoteButtons[buttonIndex];
	}

	public override void _Notification(int what) => this.ProcessNotification(what);

	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
